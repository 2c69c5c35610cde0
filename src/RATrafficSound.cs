using UnityEngine;

public class RATrafficSound : MonoBehaviour {

	public AudioClip soundClip;
	public float repeatInterval;
	
	internal Transform thisTransform;
	internal AudioSource audioSrc;

	private int soundButtonState; //Will get the value saved in player prefab

	// Use this for initialization
	void Start () {

		thisTransform = transform; //get this transform.
		audioSrc = thisTransform.GetComponent<AudioSource>(); //get an audiosource component and store in this var.
		// A missing key defaults to 1 (sound on). The setting is read only once, so a later change
		// does not reach this object.
		soundButtonState = PlayerPrefs.GetInt("sound",1); //get the value from player prefs if 1 then on off then 0.

		// First play comes after 1 second, then every repeatInterval seconds.
		InvokeRepeating("playSoundAtInterval",1,repeatInterval); //initialize sound play repeatedly.
	}
	
	void playSoundAtInterval () {
			if(audioSrc != null && soundButtonState == 1) //if sound button is on.
			{		
				audioSrc.PlayOneShot(soundClip); 
			}
	}
}
