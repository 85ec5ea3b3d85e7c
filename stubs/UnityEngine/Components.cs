// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: the built-in components
// and assets the scripts use. Nothing is drawn or played; they only keep their state.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>An orthographic camera of size 5 on the 720x1280 screen.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach(Camera c in Engine.cameras) {
					if(c.enabled && c.go.live && c.go.tag == "MainCamera") {
						return c;
					}
				}
				return null;
			}
		}

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 cam = transform.position;
			return new Vector3(cam.x + (position.x - Screen.width / 2f) * unitsPerPixel, cam.y + (position.y - Screen.height / 2f) * unitsPerPixel, cam.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 cam = transform.position;
			return new Vector3((position.x - cam.x) / unitsPerPixel + Screen.width / 2f, (position.y - cam.y) / unitsPerPixel + Screen.height / 2f, position.z - cam.z);
		}
	}

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		/// <summary>Nothing is drawn, so nothing is read.</summary>
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }

		/// <summary>Host: a blank sprite named after what it stands for.</summary>
		public Sprite(string name, int width = 100, int height = 100) {
			this.name = name;
			texture = new Texture2D(width, height);
			texture.name = name;
		}
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		Material material_;

		public Material material {
			get { return material_ ?? (material_ = new Material()); }
			set { material_ = value; }
		}

		internal override void Cloned() {
			if(material_ != null) {
				material_ = new Material { mainTexture = material_.mainTexture };
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class LineRenderer : Renderer {
		/// <summary>Host: the two points, for the text view.</summary>
		public Vector3[] positions = new Vector3[2];

		/// <summary>Nothing is drawn, so the width is not kept.</summary>
		public void SetWidth(float start, float end) {
		}

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}

		internal override void Cloned() {
			base.Cloned();
			positions = (Vector3[])positions.Clone();
		}
	}

	public class AudioClip : Object {
		public float length = 1f;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			ints[name] = value;
		}

		public int GetInteger(string name) {
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}

		internal override void Cloned() {
			ints = new Dictionary<string, int>(ints);
		}
	}

	public class AnimationState {
		public float speed = 1f;
	}

	public class Animation : Behaviour {
		/// <summary>Host: the clip names this animation holds.</summary>
		public List<string> clips = new List<string>();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				if(!clips.Contains(name)) {
					return null;
				}
				if(!states.ContainsKey(name)) {
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}

		internal override void Cloned() {
			clips = new List<string>(clips);
			states = new Dictionary<string, AnimationState>();
		}
	}

	public sealed class WaitForEndOfFrame {
	}

	/// <summary>No Android here: every call gives the default value.</summary>
	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) {
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return default(T);
		}

		public T GetStatic<T>(string fieldName) {
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
