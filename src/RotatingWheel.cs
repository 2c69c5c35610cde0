using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
//Objective of this scipt is for Universal Use of different rotations and has no effect on reverse
//rotation any flat kinds of objects

public class RotatingWheel : MonoBehaviour {

	public GameObject spinningWheel;					//Game Object to which the script needs to be atached
	Transform thisTransform;						//to store transform of the game Object

	private bool startRotation;						//to check for when to start the rotation
	private bool isTouched;							//to check for touch on the screen
	private float rotationValue;						//value to be decreased as the rotating wheel decelrates

	public float decreaseFactor = .5f;					// factor registry
	public float rotationAmount = 5f;					// rotation amount


	List<Sprite> internalSpriteList;
	public List<Sprite> spriteList;					//list of sprites to be put onto the spinwheel
	internal List<Sprite> constantSpriteList;

	GameObject panel1; GameObject panel2; GameObject panel3; GameObject panel4; 
	GameObject panel5; GameObject panel6; GameObject panel7; GameObject panel8;

	//Win canvas and its content GameObjects
	public GameObject winCanvas;						//Main win canvas
	public GameObject promptCanvas;						// to ask for coins
	public GameObject characterImage;					// image that is displayed on the win canvas
	public GameObject characterName;					// name of the character that is displayed on the win canvas
	
	SQLQuery sqlQueryObj;							// To update the Database

	public Transform coinCounter;						// the game object to show the coin count
	public Transform rotateButtonCost;					// the game object to show the coin super spin cost
	public GameObject VideoPanel;
	bool startDeclerating;
	bool isRotating;
	public GameObject tapText;						// GameObject that shows the "tap to rotate"
	public int coinCost = 5;							// coin cost to rotate 

	int globalSoundState;							// variable to hold the game sound for the current session	
	public AudioClip spinningClip;						// sound clip that is played when usr turns on the sound from the main menu
	bool isAudioClipPlaying;							// variable to check for the playing of audioclip

	public Button BackButton;
	public Button SpinButton;

	string previousCharacterName;						// Keep track of character name 

	Dictionary<string, Character> characterDict;		// Dictionary to categories the characters based on the cost						
	AudioSource audio;								// gameobject of Audio Source
	string NEXT_VIDEO_SHOWING_DATE = "nextVideoShowingDate"; // preference key
	private string videoAdDue;						// "true" when the last check let a video ad show, else "false"
	private VideoAdSegmentInSurpriseBox videoScript;	

	// Use this for initialization
	void Start () 
	{
		//assign the value of the previously played character name before changing it
		previousCharacterName = PlayerPrefs.GetString ("CurrentCharacterName", "Adult Seal");

		thisTransform = spinningWheel.transform;
		startRotation = false;
		isTouched = false;
		startDeclerating = false;
		rotationValue = rotationAmount;
		internalSpriteList = new List<Sprite> (10);
		constantSpriteList = new List<Sprite> ();
		sqlQueryObj = new SQLQuery ();
		characterDict = new Dictionary<string, Character> ();
		// The dictionary must be loaded before chooseRandomNumbersFromList, because the weighting
		// reads character costs from it.
		characterDict = sqlQueryObj.returnCharacterList (); // Querying the DB
		chooseRandomNumbersFromList ();

		int storedCoinCount = PlayerPrefs.GetInt ("Coins", 0);
		coinCounter.GetComponent<Text> ().text = storedCoinCount.ToString ();
		rotateButtonCost.GetComponent<Text> ().text = coinCost.ToString ();

		setSoundState ();

		GameObject audioObj = GameObject.Find ("Main Camera").gameObject;
		audio = audioObj.GetComponent<AudioSource> ();

		GameObject gameObj = GameObject.Find ("GameController");
		videoScript = gameObj.GetComponent<VideoAdSegmentInSurpriseBox> (); // Accessing the video Script 
	}

	void Update () {
		//startDeclerating triggers after touching the screen once the wheel is spinning
		if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began && isRotating) || (Input.GetMouseButtonUp(0) && isRotating)) { 
			startDeclerating = true;
			tapText.SetActive (false);

		}
		if (startRotation) {
			// This runs every frame. The isAudioClipPlaying flag makes the clip start only once
			// per spin.
			playSoundClip ();
			thisTransform.Rotate (0, 0, rotationAmount);
			StartCoroutine (changeRotationBool ());
			if (startDeclerating) { //if you need to start the slow-down of the rotating wheel
				
				// rotationAmount is degrees per frame. With the defaults (5 and 0.5), it reaches
				// zero about 10 seconds after the tap.
				rotationAmount -= Time.deltaTime * decreaseFactor;
				if (rotationAmount <= 0) { //stop rotating when the speed reaches 0
					startRotation = false;
					// Restores the starting speed saved in Start, so the next spin begins at full
					// speed.
					rotationAmount = rotationValue;
					checkCollissionWithPanel ();
					BackButton.interactable = true;
				}
			}
		}
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if(promptCanvas.activeSelf)
			{
				hidePromptCanvas();
			}
		else if (!winCanvas.activeSelf) {
				ReturnToMainMenu();
			} else {
				DismissWinCanvas();
			}
			
		}
	}

	// Randomly chooses 8 numbers from the array
	void chooseRandomNumbersFromList()
	{
		foreach (Sprite sprite in spriteList) {
			constantSpriteList.Add (sprite);
		}
				// Removing each pick from constantSpriteList keeps the eight panels distinct, so
				// spriteList needs at least eight eligible sprites.
				for (int i = 0; i < 8; i++) {
						int temp = randomNumberFromList ();
						internalSpriteList.Add (constantSpriteList[temp]);
						constantSpriteList.RemoveAt (temp);
				}
		putspritesOntoSpinningWheel ();
	}

	int randomNumberFromList()
	{
		int tempNumber = UnityEngine.Random.Range (Constants.ZERO, constantSpriteList.Count);
		string characterName = constantSpriteList[tempNumber].name; 
		// Every sprite name must be a key in characterDict, or the lookup throws.
		Character tempCharacter = characterDict[characterName]; // get the character object to access the cost		
		int characterCost = tempCharacter.getCharacterCost();
		// Rejection sampling weights the wheel by price: a cost of 89 is always kept, 179 only
		// when this roll is at least 50 (about half the time), 269 only at 75 or more (about a
		// quarter). Any other cost is never kept. Each retry picks a fresh index, so the pool must
		// hold at least one sprite costing 89, 179 or 269 or this keeps recursing.
		float roll = UnityEngine.Random.Range (Constants.ZERO, Constants.NUMBER_ONE_HUNDRED + 1);
		
		if (characterCost == 89)	
		{
			return tempNumber;	
		}
		else if(characterCost == 179)
		{
			if(roll >= 50f)
			{
				return tempNumber;
			}
		}
		else if(characterCost == 269)
		{
			if(roll >= 75f)
			{
				return tempNumber;
			}
		}
		return randomNumberFromList ();
	}

	void putspritesOntoSpinningWheel()
	{
		thisTransform.gameObject.SetActive(true);
		panel1 = thisTransform.Find ("Plane001").gameObject;
		putSpriteImage (panel1);
		panel2 = thisTransform.Find ("Plane002").gameObject;
		putSpriteImage (panel2);
		panel3 = thisTransform.Find ("Plane003").gameObject;
		putSpriteImage (panel3);
		panel4 = thisTransform.Find ("Plane004").gameObject;
		putSpriteImage (panel4);
		panel5 = thisTransform.Find ("Plane005").gameObject;
		putSpriteImage (panel5);
		panel6 = thisTransform.Find ("Plane006").gameObject;
		putSpriteImage (panel6);
		panel7 = thisTransform.Find ("Plane007").gameObject;
		putSpriteImage (panel7);
		panel8 = thisTransform.Find ("Plane008").gameObject;
		putSpriteImage (panel8);
	}

	void putSpriteImage(GameObject panel)
	{
		GameObject holderImage = panel.transform.Find ("HolderImage").gameObject;	
		char[] tempArray = panel.name.ToCharArray ();
		// The last character of the panel name is a 1-based slot, so "Plane003" fills
		// internalSpriteList[2]. Only a single digit is read, which limits this to nine panels.
		int tempIndexValue = int.Parse (tempArray.GetValue (tempArray.Length - 1).ToString ());
		holderImage.GetComponent<SpriteRenderer> ().sprite = internalSpriteList [tempIndexValue - 1];
	}

	void checkCollissionWithPanel()
	{
		string colliderName = DetectCollision.getColliderName ();
		char[] tempArray = colliderName.ToCharArray ();				// Convert name to Char array
		// The collider name follows the same last-digit, 1-based convention as the panel names.
		int tempValue = int.Parse (tempArray.GetValue (tempArray.Length - 1).ToString ());	// get the last value in that char array

		StartCoroutine (updateWinPage (tempValue));	
	}

	/// <summary>
	/// panelNumber is the 1-based panel slot.
	/// </summary>
	IEnumerator updateWinPage(int panelNumber)
	{
		sqlQueryObj.updateCharacterActiveState (internalSpriteList [panelNumber - 1].name);			//update the state of the character to active in the Database

		PlayerPrefs.SetString ("CurrentCharacterName", internalSpriteList [panelNumber - 1].name);		//Checking for the current character

		yield return new WaitForSeconds (0.5f); 							// Wait for half a second

		winCanvas.GetComponent<CPanel> ().SetActive (true);									//Display the character win canvas
		characterImage.GetComponent<Image> ().sprite = internalSpriteList [panelNumber - 1];
		characterName.GetComponent<Text> ().text = GetComponent<LocalizationManagerInSurpriseBox> ().getCharacterName (internalSpriteList [panelNumber - 1].name); // Set the Character Name

		isTouched = false;
		startDeclerating = false;		//set all the flags to false
		isRotating = false;
		tapText.SetActive (false);
		stopSoundClip ();
		SpinButton.interactable = true;
		BackButton.interactable = true;
	}

	void ReturnToMainMenu()
	{
		// Undoes the CurrentCharacterName written by updateWinPage, so leaving this scene restores
		// the character that was current on entry.
		PlayerPrefs.SetString ("CurrentCharacterName", previousCharacterName);
		
		BackButton.interactable = false;
		PlayerPrefs.SetInt ("IsLoadMenu", 1);
		Application.LoadLevel ("PreLoader");
	}

	void DismissWinCanvas()
	{
		winCanvas.GetComponent<CPanel> ().SetActive (false);	// Hide the win canvas
		// Both lists are replaced before refilling. Otherwise constantSpriteList would hold the
		// leftovers plus a second copy of spriteList.
		internalSpriteList = new List<Sprite> (10); // Clear the list
		constantSpriteList = new List<Sprite> ();
		chooseRandomNumbersFromList ();
                                     
	}

	void goToPlayScene()
	{
		PlayerPrefs.SetInt ("IsLoadMenu", 0);
		Application.LoadLevel ("PreLoader");
	}
	
	void RotateTheWheel()
	{

		// Short-circuit order means coins are never checked or charged while isTouched is set.
		// updateWinPage clears it.
		if (!isTouched && updateCoinCounter ()) {			
		            startRotation = true;
			    isTouched = true;
			    tapText.SetActive (true);
			    SpinButton.interactable = false;
			    BackButton.interactable = false;
	                } else {
                  // isShowingVideoAd is evaluated first. When it returns true, it has already
                  // pushed the next slot 25 minutes ahead, even if no offer was received.
                  if (isShowingVideoAd () && videoScript.onSpBrandEngageReceived) {
			VideoPanel.SetActive (true);
			    } else {
			        showPromptCanvas ();
			    }
			BackButton.interactable = true;
		      }
	}

	bool isShowingVideoAd()
	{
		string nextVideoAdDate = PlayerPrefs.GetString (NEXT_VIDEO_SHOWING_DATE, "0"); 
		// "0" means no time has been stored yet. The stored time is written by DateTime.ToString
		// and read by DateTime.Parse.
		if (nextVideoAdDate.Equals ("0")) { //if it's the first instance then show the video
			DateTime now = DateTime.Now;
			now = now.AddMinutes (25d); 	// Add 25 minutes
			PlayerPrefs.SetString (NEXT_VIDEO_SHOWING_DATE, now.ToString()); //Store it into preference
			videoAdDue = "true";
			return true; //show the video
		} else { //if preference exists
			DateTime now = DateTime.Now;
			DateTime nextAdDate = DateTime.Parse (nextVideoAdDate); //parse the strings to date
			if(nextAdDate <= now){ 
				now = now.AddMinutes (25d); // Add 25 minutes
				PlayerPrefs.SetString (NEXT_VIDEO_SHOWING_DATE, now.ToString()); //Store it into preference
				videoAdDue = "true";
				return true; //show the video
			}
		}
		videoAdDue = "false";
		return false; //else dont
	}

	bool updateCoinCounter ()
	{
		int coins = PlayerPrefs.GetInt ("Coins", Constants.ZERO);
		coins -= coinCost;
		
		// Coins are saved only if the balance stays non-negative. For example, 7 coins with a cost
		// of 5 leaves 2, but 4 coins would give -1, so nothing is saved and false is returned.
		if (coins >= Constants.ZERO) {
			PlayerPrefs.SetInt ("Coins", coins);
			if (coinCounter)				//if coin counter is set
				coinCounter.GetComponent<Text> ().text = coins.ToString (); //show the actual characters spent and value left
			return true;
		}
		return false;
	}
	
	IEnumerator changeRotationBool ()
	{
		yield return new WaitForSeconds (0.3f);
		isRotating = true;
	}
	
	void setSoundState ()
	{
		int storedState = PlayerPrefs.GetInt ("sound", Constants.NUMBER_ONE); //see the current sound state

		if (storedState == Constants.NUMBER_ONE) { //if On
			globalSoundState = Constants.NUMBER_ONE;
		} else { //if off
			globalSoundState = Constants.ZERO;
		}
	}
	
	void playSoundClip ()
	{

		if (globalSoundState == Constants.NUMBER_ONE && !isAudioClipPlaying) { //if sound is on and clip is not playing
			isAudioClipPlaying = true;
			audio.clip = spinningClip;			// load the spinning clip
			audio.loop = true;				// enable looping
			audio.Play ();					//play the sound
		}
	}
	
	void stopSoundClip ()
	{
		isAudioClipPlaying = false;
		audio.Stop ();						//stop the sound
	}
	
	void hidePromptCanvas()
	{
		promptCanvas.GetComponent<CPanel> ().SetActive (false);	// Hide the prompt
	}

	void showPromptCanvas()
	{
		promptCanvas.GetComponent<CPanel> ().SetActive (true);  // Show the prompt
	}

	void OnApplicationQuit() 
	{
		PlayerPrefs.SetInt ("ADMOB_TOTAL_DEATH", Constants.ZERO);
		PlayerPrefs.SetInt ("ShowLogoPageAtStart", -1);
	}
}
