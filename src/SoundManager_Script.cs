using UnityEngine;

/// <summary>
/// The game's one sound manager, kept across scene loads: the gameplay music, the button click and
/// the level fail or complete sound, each on its own AudioSource.
/// </summary>
public class SoundManager_Script : MonoBehaviour {
	public static SoundManager_Script _instance;
	public AudioClip gpSound, levelFail, levelComplete, buttonClick;
	public AudioSource musicSource, clickSource, levelEndSource;

	void Awake(){
		_instance = this;
		DontDestroyOnLoad (gameObject);
		musicSource = gameObject.AddComponent<AudioSource> ();
		musicSource.loop = true;
		clickSource = gameObject.AddComponent<AudioSource> ();
		levelEndSource = gameObject.AddComponent<AudioSource> ();
	}

	public void playMusic_Sound(AudioClip clip){
		musicSource.clip = clip;
		musicSource.Play ();
	}

	public void buttonClickSound(){
		clickSource.clip = buttonClick;
		clickSource.Play ();
	}

	public void gp_Sound_Stop(){
		musicSource.Pause ();
	}

	public void gp_Sound_Resume(){
		musicSource.UnPause ();
	}

	public void levelFail_Or_CompleteSound(AudioClip clip){
		levelEndSource.clip = clip;
		levelEndSource.Play ();
	}

	public bool levelFailed_OR_Completed(){
		return levelEndSource.isPlaying;
	}

	public void levelFail_Or_CompleteSound_Stop(){
		levelEndSource.Stop ();
	}
}
