// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: objects, components and
// the scene graph, with only the members the game's scripts call and the few the host needs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string name_ = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return name_; }
			set { name_ = value; }
		}

		public static Object Instantiate(Object original) {
			return Engine.Instantiate(original);
		}

		public static void Destroy(Object obj) {
			Engine.Destroy(obj, -1f);
		}

		public static void Destroy(Object obj, float t) {
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			Engine.RootOf(go).keep = true;
		}

		/// <summary>
		/// This stub gives only the name. Unity also adds the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() {
			return name;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		internal bool sceneRoot;
		public string tag = "Untagged";
		readonly Transform transform_;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform_ = new Transform();
			transform_.go = this;
			components.Add(transform_);
			if(inScene) {
				Engine.AddRoot(this);
			}
		}

		public Transform transform { get { return transform_; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Active, not destroyed, and in the scene (not a Resources asset).</summary>
		internal bool live {
			get { return !destroyed && activeInHierarchy && Engine.RootOf(this).sceneRoot; }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value) {
			if(active == value) {
				return;
			}
			active = value;
			if(value) {
				Engine.AwakePending();
			}
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components) {
				if(c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Engine.Attach(this, new T());
		}

		public Component AddComponent(string className) {
			return Engine.Attach(this, (Component)Activator.CreateInstance(Engine.FindType(className)));
		}

		public void SendMessage(string methodName, object value = null) {
			Engine.Send(this, methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null) {
			if(!live) {
				return;
			}
			Engine.Send(this, methodName, value);
			foreach(Transform child in transform_) {
				child.gameObject.BroadcastMessage(methodName, value);
			}
		}

		/// <summary>An active scene object by name at any depth, or by an "a/b" path from a root.</summary>
		public static GameObject Find(string name) {
			if(name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
				foreach(GameObject root in Engine.Roots) {
					if(root.name == parts[0] && root.active) {
						Transform t = root.transform.Find(parts[1]);
						if(t != null && t.gameObject.activeInHierarchy) {
							return t.gameObject;
						}
					}
				}
				return null;
			}
			return Engine.FindActive(go => go.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.FindActive(go => go.tag == tag);
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return go.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			go.SendMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null) {
			go.BroadcastMessage(methodName, value);
		}

		/// <summary>Called on a copy made by Instantiate, after its fields were copied.</summary>
		internal virtual void Cloned() {
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// Here this is a plain field, so changing it calls nothing. In Unity, setting enabled runs
		/// OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(string methodName) {
			Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null));
		}
	}

	/// <summary>Position and scale only (no rotation); setting the parent keeps the world position.</summary>
	public class Transform : Component, IEnumerable {
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		Vector3 lossyScale {
			get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent_ == null ? localPosition : parent_.position + Vector3.Scale(parent_.lossyScale, localPosition); }
			set { localPosition = parent_ == null ? value : Unscale(value - parent_.position, parent_.lossyScale); }
		}

		public Transform parent {
			get { return parent_; }
			set {
				Vector3 pos = position;
				Vector3 scale = lossyScale;
				if(parent_ != null) {
					parent_.children.Remove(this);
				} else {
					Engine.RemoveRoot(go);
				}
				parent_ = value;
				if(value != null) {
					value.children.Add(this);
				} else {
					Engine.AddRoot(go);
				}
				position = pos;
				localScale = value == null ? scale : Unscale(scale, value.lossyScale);
				if(go.live) {
					Engine.AwakePending();
				}
			}
		}

		internal void SetParentRaw(Transform p) {
			parent_ = p;
			p.children.Add(this);
		}

		static Vector3 Unscale(Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0 ? v.x : v.x / s.x, s.y == 0 ? v.y : v.y / s.y, s.z == 0 ? v.z : v.z / s.z);
		}

		public int childCount { get { return children.Count; } }

		/// <summary>A child by name, or by an "a/b" path; active or not.</summary>
		public Transform Find(string name) {
			Transform t = this;
			foreach(string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if(t == null) {
					return null;
				}
			}
			return t;
		}

		public void Translate(Vector3 translation) {
			position = position + translation;
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}
}
