/*
 * Keeps one sound object alive across scenes, with background music and a tada effect. Playback
 * follows the "sound" PlayerPrefs value, where 1 or no value means on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalSoundController : MonoBehaviour 
{

	AudioSource[] audioSourceArray;
	AudioSource bgAudioSource;
	AudioSource otherMusicSource;
	int soundButtonState;
	
	public static GlobalSoundController instance = null;
	public static GlobalSoundController Instance
	{
		get { return instance; }
	}


	void Awake () {

		// A copy loaded with a later scene destroys its whole GameObject and returns before it
		// reads any AudioSource.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;

		} else {

			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
		audioSourceArray = GetComponents<AudioSource> ();
		// Needs at least two AudioSource components on this object: the first plays the background
		// music and the second the tada effect.
		bgAudioSource = audioSourceArray [0];
		otherMusicSource = audioSourceArray [1];
	}

	void loadMusicState()
	{
		soundButtonState = PlayerPrefs.GetInt("sound",1);
		if (soundButtonState == 1) 
		{
			PlayBGSound();
		} 
		else 
		{
			PauseBGSound ();
		}


	}
	public void PlayBGSound()
	{
		bgAudioSource.Play ();
	}

	public void PauseBGSound()
	{
		bgAudioSource.Pause ();
	}


	public void PlayTadaSound()
	{
		// The setting is read again on each call, so a change to it applies to the next tada.
		soundButtonState = PlayerPrefs.GetInt("sound",1);
		if (soundButtonState == 1) 
		{
			otherMusicSource.Play ();

		}

	}


}
