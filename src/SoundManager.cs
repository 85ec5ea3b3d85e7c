/*
 * A plain class, not a component, that loads three clips into a shared static array, starts the
 * background music object and plays one-shot effects. init must run before the other methods: it
 * fills the array, finds "main_bgm", keeps it across scene loads, and applies the stored
 * preferences through UpdateMusic.
 */
using UnityEngine;

public class SoundManager {
	public enum SoundType{
		TITLE,
		INGAME,
		CLEAR,
		MAX
	};

	public static AudioClip[] sound = new AudioClip[(int)SoundType.MAX];

	public GameObject bgm;

	public float sound_vol;


	public void init(){
		sound[(int)SoundType.TITLE] = Resources.Load("_bgm/title") as AudioClip;
		sound[(int)SoundType.INGAME] = Resources.Load("_bgm/main") as AudioClip;
		sound[(int)SoundType.CLEAR] = Resources.Load("_sound/clear") as AudioClip;

		bgm = GameObject.Find("main_bgm");
		bgm.GetComponent<AudioSource>().clip = sound[(int)SoundType.INGAME];
		bgm.GetComponent<AudioSource>().Play();
		Object.DontDestroyOnLoad(bgm);

		UpdateMusic(3);
	}

	private AudioClip getSound(SoundManager.SoundType sound_type){
		return sound[(int)sound_type];
	}

	public AudioSource playAudioClip(SoundManager.SoundType sound_type, Vector3 position, float volume){
		return playAudioClip(getSound(sound_type), position, volume);
	}

	/// <summary>
	/// Each call creates its own object, which survives scene loads and is destroyed after
	/// clip.length seconds. For example, a 2.5-second clip's object is removed 2.5 s later. Volume
	/// comes only from the caller.
	/// </summary>
	public AudioSource playAudioClip(AudioClip clip, Vector3 position, float volume){
		GameObject go = new GameObject("One shot audio");
		Object.DontDestroyOnLoad(go);
		go.transform.position = position;

		AudioSource source = go.AddComponent<AudioSource>() as AudioSource;
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Object.Destroy(go, clip.length);		
		
		return source;
	}

	/// <summary>
	/// Mode 1 applies only the music preference and mode 2 only the effect volume (0.6 when on, 0
	/// when off). Any other value applies both. Missing keys count as enabled.
	/// </summary>
	public void UpdateMusic(int mode){
		if(mode == 1){
			if(PlayerPrefs.GetInt("enable_bgm",1) == 1){
				bgm.audio.Play();
			}else{
				bgm.audio.Stop();
			}
		}else if(mode == 2){
			if(PlayerPrefs.GetInt("enable_sound",1) == 1){
				sound_vol = 0.6f;
			}else{
				sound_vol = 0.0f;
			}
		}else{	//both
			if(PlayerPrefs.GetInt("enable_bgm",1) == 1){
				bgm.audio.Play();
			}else{
				bgm.audio.Stop();
			}
			if(PlayerPrefs.GetInt("enable_sound",1) == 1){
				sound_vol = 0.6f;
			}else{
				sound_vol = 0.0f;
			}
		}
	}
}
