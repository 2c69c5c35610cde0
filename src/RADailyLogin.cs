/*
 * Runs a daily login reward. On start it compares the current time with a time stored in
 * PlayerPrefs; once that time is reached, it shows the reward canvas, restamps the stored times
 * and schedules an Android notification through a static Java class. Button handlers award a
 * random coin prize, play a delayed blast effect and sound, and switch reminders on or off through
 * the "ShowReminder" pref. That pref also decides whether a comeback alarm is set when the app
 * pauses. setSoundState runs in Start and assigns the AudioSource that PlayBlastSound uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class RADailyLogin : MonoBehaviour {

	public GameObject dailyLoginCanvas;
	public GameObject TextToDisplay;
	public GameObject surpriseButton;
	public GameObject MainMenuCavas;
	public AudioClip blastSound;
	public GameObject particleEffect;

	[Header("Reminder Button")]
	public GameObject reminderButton;
	public List<Sprite> reminderBtnSprite;

	private int globalSoundState;
	
	private AudioSource audio;

	private DateTime firstStartingDate;
	private DateTime secondStartingDate;
	private DateTime currentDate;

	private DateTime oldDate;

	private AndroidJavaObject nativeObj;

	private string FIRST_STARTING_DATE_TIME = "firstStartingDateTime";
	private string SECOND_STARTING_DATE_TIME = "secondStartingDateTime";

	private int minute = 1;

	void OnApplicationPause(){
		if (nativeObj == null) {
			nativeObj = new AndroidJavaObject ("com.zenvafen.notification.AlarmReceiver");
		}
		// "ShowReminder" defaults to 1, so reminders stay on until the player turns them off.
		int showReminder = PlayerPrefs.GetInt ("ShowReminder",1);
		if (showReminder == 1) {
			nativeObj.CallStatic("SetPlayerComebackAlarm", 1, "Crossy Slopes Snowy Road","null",21600);
		}
	}
	
	// Use this for initialization
	void Start () {

		nativeObj = new AndroidJavaObject("com.zenvafen.notification.AlarmReceiver");
		setSoundState ();
		setReminderButton ();

		// "0" marks a date that was never stored; if either date is missing, this run is treated
		// as the first.
		string firstStartDate = PlayerPrefs.GetString (FIRST_STARTING_DATE_TIME, "0");
		string secondStartDate = PlayerPrefs.GetString (SECOND_STARTING_DATE_TIME, "0");

		currentDate = DateTime.Now;


		if (firstStartDate.Equals ("0") || secondStartDate.Equals ("0")) {
			firstStartingDate = DateTime.Now;
			secondStartingDate = firstStartingDate.AddDays (1);
			storeDateInPlayerPrefs ();

			//First start: schedules the daily login notification
			if (nativeObj == null) {
				nativeObj = new AndroidJavaObject ("com.zenvafen.notification.AlarmReceiver");
			}
			nativeObj.CallStatic ( "startAlarm",1, string.Empty, "Crossy Slopes Snowy Road","Collect your daily login prize !! ",21600,21600);
		} else {
			startDailyNotification(firstStartDate ,secondStartDate);	
		}
	}
		

	private void startDailyNotification(string firstDateInString, string secondDateInString){
		firstStartingDate = Convert.ToDateTime(firstDateInString);
		secondStartingDate = Convert.ToDateTime(secondDateInString);
		// currentDate is passed through ToString so both sides are parsed the same way and at the
		// same whole-second precision. Example: stamped at 10:00, the stored threshold is 16:00. A
		// launch at 15:59 shows nothing; a launch at 16:00 shows the canvas and restamps. Both
		// strings are parsed with the current culture, and text that cannot be parsed throws.
		if (System.DateTime.Parse(currentDate.ToString()) >= System.DateTime.Parse(secondDateInString)) {
			storeDateInPlayerPrefs();
			dailyLoginCanvas.SetActive(true);

			if (nativeObj == null) {
				nativeObj = new AndroidJavaObject ("com.zenvafen.notification.AlarmReceiver");
			}
			nativeObj.CallStatic ( "startAlarm",1, string.Empty, "Crossy Slopes Snowy Road","Collect your daily login prize !! ",21600,21600);
		}
	}


	private void setReminderButton(){

		int showReminder = PlayerPrefs.GetInt ("ShowReminder" , 1);
		if (showReminder == 0) {
			// Index 1 is the off sprite and index 0 the on sprite, so the list needs at least two
			// entries.
			reminderButton.GetComponent<Image>().sprite = reminderBtnSprite[1];
		} else {
			reminderButton.GetComponent<Image>().sprite = reminderBtnSprite[0];
		}
	}

	private void initiateDailyLogin()
	{
		firstStartingDate = System.DateTime.Now;
		secondStartingDate = firstStartingDate.AddDays (1);
		// The stored dates come from currentDate, which is set in Start, not from the moment this
		// method runs.
		storeDateInPlayerPrefs ();
		
		//Reminders turned back on: schedules the daily login notification again
		if (nativeObj == null) {
			nativeObj = new AndroidJavaObject ("com.zenvafen.notification.AlarmReceiver");
		}
		nativeObj.CallStatic ( "startAlarm",1, string.Empty, "Crossy Slopes Snowy Road","Collect your daily login prize !! ",21600,21600);
	}

	private void stopReminder(){
		
		nativeObj = new AndroidJavaObject ("com.zenvafen.notification.AlarmReceiver");
		
		// Id 1 matches the first argument passed to startAlarm and SetPlayerComebackAlarm.
		nativeObj.CallStatic ("CancelNotification", 1);
	}

	void storeDateInPlayerPrefs(){
		PlayerPrefs.SetString (FIRST_STARTING_DATE_TIME, currentDate.ToString());
		// Only currentDate is written, not the starting-date fields. The second value is six hours
		// later, and that is the threshold startDailyNotification checks.
		PlayerPrefs.SetString (SECOND_STARTING_DATE_TIME, (currentDate.AddHours(6)).ToString());
	}

	void onSurpriseBoxClicked () {
		// An active "Text" child is taken to mean the prize was already given, so the click closes
		// the reward canvas and returns to the main menu.
		if (surpriseButton.transform.Find("Text").gameObject.activeSelf) {
			dailyLoginCanvas.SetActive(false);
			MainMenuCavas.SetActive(true);
		}
		else {
			
			surpriseButton.GetComponent<Animation>().Play("ButtonShake");
			Invoke("PlayBlastSound", 0.4f);
			// The integer overload excludes the upper bound, so the prize is 5 to 39 coins, added
			// to the stored "Coins" total.
			int randomCoin = UnityEngine.Random.Range(5, 40);
			int coins = UnityEngine.PlayerPrefs.GetInt("Coins", 0);
			coins = coins + randomCoin;
			UnityEngine.PlayerPrefs.SetInt("Coins", coins);
			TextToDisplay.SetActive(false);
			LocalizationManager manager = GetComponent<LocalizationManager>();
			manager.SendMessage("DailyLoginMoneyPrize",randomCoin.ToString());
		}
	}


	void onSurpriseBoxClickedInStartMenu () {
		// This follows the same flow as onSurpriseBoxClicked but is keyed on the "Image" child. It
		// also asks StartUpMenuController to refresh the coin label.
		if (surpriseButton.transform.Find("Image").gameObject.activeSelf) {
			dailyLoginCanvas.SetActive(false);
			MainMenuCavas.SetActive(true);
		}
		else {
			
			surpriseButton.GetComponent<Animation>().Play("ButtonShake");
			Invoke("PlayBlastSound", 0.4f);
			int randomCoin = UnityEngine.Random.Range(5, 40);
			int coins = UnityEngine.PlayerPrefs.GetInt("Coins", 0);
			coins = coins + randomCoin;
			UnityEngine.PlayerPrefs.SetInt("Coins", coins);
			TextToDisplay.SetActive(false);
			LocalizationManager manager = GetComponent<LocalizationManager>();
			manager.SendMessage("DailyLoginMoneyPrize",randomCoin.ToString());
			GetComponent<StartUpMenuController>().SendMessage("setHighScoreTotalCoinsLabel");
		}
	}


	private void toggleOnOffReminder(){
		string firstStartDate = PlayerPrefs.GetString (FIRST_STARTING_DATE_TIME,"0");
		string secondStartDate = PlayerPrefs.GetString (SECOND_STARTING_DATE_TIME,"0");
		int showReminder = PlayerPrefs.GetInt ("ShowReminder" , 1);
		// This flips the stored preference and keeps the button sprite in step with it. Turning
		// reminders on restamps the dates and reschedules the notification; turning them off
		// cancels it.
		if (showReminder == 0) {
			//show reminder
			PlayerPrefs.SetInt("ShowReminder", 1);
			initiateDailyLogin();
			reminderButton.GetComponent<Image>().sprite = reminderBtnSprite[0];
		} else {
			//cancel reminder
			PlayerPrefs.SetInt("ShowReminder", 0);
			stopReminder();
			reminderButton.GetComponent<Image>().sprite = reminderBtnSprite[1];
		}
	}
	
	void PlayBlastSound () {
		particleEffect.SetActive(true);
		GameObject yellow = particleEffect.transform.Find("Particle System Yellow").gameObject;
		yellow.GetComponent<ParticleSystem>().Play();
		GameObject red = particleEffect.transform.Find("Particle System Red").gameObject;
		red.GetComponent<ParticleSystem>().Play();
		audio.PlayOneShot(blastSound);
		GlobalSoundController.instance.PlayTadaSound();
	}
	
	void setSoundState () {
		int soundState = PlayerPrefs.GetInt ( "sound", 1 );
		// The AudioSource lives on the "MovementController" child of the "Splash" object, so both
		// objects must exist when Start runs.
		GameObject bg = GameObject.Find("Splash").gameObject;
		GameObject audioController = bg.transform.Find("MovementController").gameObject;
		audio = audioController.GetComponent<AudioSource>();
		if ( soundState == 1 ) {
			globalSoundState = 1;
			audio.mute = false;
		} else {
			globalSoundState = 0;
			audio.mute = true;
		}
	}
		
}
