/*
 * Runs the character-selection screen. Start loads the characters from SQLQuery into characterDict
 * and caches the buttons and the InAppPuchase component from the StartMenuController object.
 * showBuyButton runs as a coroutine with a name and info array. It decides whether the buy button,
 * play button and special-ability text show, and stores the shown character in tempChar and
 * currentCharacterName. Update turns a tap on the front character into buyCharacter, which passes
 * tempChar's name to the purchase script. Many private methods have no caller here, so they are
 * reached by name through SendMessage or StartCoroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class CharacterController : MonoBehaviour {

	/// <summary>
	/// Read from PlayerPrefs "CurrentPlayer" with default 1, and later overwritten by
	/// setButtonNumber.
	/// </summary>
	private int currentButtonNO=1;
	public GameObject MainCanvas;
	public GameObject CharUICanvas;
	public GameObject CharObjCanvas;
	public GameObject characterBg;
	public GameObject MainCamera;
	public Camera CharacterSelectionCamera;
	public GameObject buyButton;
	public List<Sprite> deactivatedSpriteList;

	public GameObject playButton;
	public GameObject shareButton;

	public GameObject specialAbilityText;
	public GameObject specialInfoPanel;

	private string currentCharacterName;
	private Character tempChar;
	private SQLQuery sqlQueryObj;
	/// <summary>
	/// Set only by initializeStartMenuController from Fade.BeginFade(1), so it is 0 until that
	/// coroutine has run.
	/// </summary>
	private float fadeTime;
	private GameObject buyButtonText;
	private Text textObj;

	private Button playButtonComponent;
	private Button shareButtonComponent;


	//---------------------
	// congratulation menu
	//
	public GameObject congratsMenu;
	public Text congratsText;
	public Image ImageToDisplay;
	/// <summary>
	/// Index 0 is the image for coin rewards; the other entries are matched by sprite name to a
	/// character name.
	/// </summary>
	public List<Sprite> characterList;
	public GameObject UICollissionObj;
	
	private bool istouched;					//Determine whether touch is still touching.
	private bool isSwipe;					//Determines whether the gesture is swipe gesture or not.
	private Vector2 startPosition;			//x and y position of the touch begin.
	private Vector2 fingerStartPos = Vector2.zero;	
	private float originalBeganTime;		//for the calculation of total time.
	private float fingerStartTime;	

	
	/// <summary>
	/// Pre-configured(recommendation, if you want you can set your own distance).
	/// </summary>
	float minSwipeDist = 30f;		//Adjusting the distance for android and ios mobile devices.
	/// <summary>
	/// Pre-configured(recommendation, if you want you can set your own time).
	/// </summary>
	float maxSwipeTime = 0.8f;		//Adjusting the duration for swipe that we want to react to.

	private LocalizationManager LM;
	private GameObject starmenuController;
	private InAppPuchase script;

	
	void Start () {
		LM = GetComponent<LocalizationManager>();
		starmenuController = GameObject.Find("StartMenuController");
		script = starmenuController.GetComponent<InAppPuchase>();
		sqlQueryObj = new SQLQuery();
		// This empty dictionary is replaced at once by the one returnCharacterList returns.
		characterDict = new Dictionary<string, Character>();
		characterDict = sqlQueryObj.returnCharacterList();
		currentButtonNO = PlayerPrefs.GetInt("CurrentPlayer",1);
		buyButtonText = buyButton.transform.FindChild("Text").gameObject;
		textObj = buyButtonText.GetComponent<Text>();

		playButtonComponent = playButton.GetComponent<Button>();
		shareButtonComponent = shareButton.GetComponent<Button>();

		//initiate this so this wouldn't have an error
		tempChar = new Character(string.Empty,0,string.Empty,0);
	}

	/// <summary>
	/// Waits one second before looking up Fade, then keeps BeginFade's return value as the delay
	/// for loadPlayScene.
	/// </summary>
	IEnumerator initializeStartMenuController() {
		yield return new WaitForSeconds(1f);
		fadeTime = GameObject.Find("StartMenuController").GetComponent<Fade>().BeginFade(1);
		
	}


	void Update () {

		// Only touch 0 is read, and only while the character UI canvas is active.
		if (Input.touchCount > 0 && CharUICanvas.activeSelf)
		{
			
			if( Input.GetTouch(0).phase == TouchPhase.Began){
				istouched = false;
				startPosition = Input.GetTouch(0).position;  //initialize startPosition to the touch position
				isSwipe = true;
				originalBeganTime = Time.time;
				fingerStartTime = Time.time;
				fingerStartPos = Input.GetTouch(0).position;
			}
			
			if( Input.GetTouch(0).phase == TouchPhase.Canceled){
				isSwipe = false;
			}
			
			// The origin and clock stay those of Began, so the whole drag counts as the swipe.
			if ( Input.GetTouch(0).phase == TouchPhase.Moved){ //when a finger is moving on the device.
				
				istouched = false;
				startPosition = Input.GetTouch(0).position;
				
				isSwipe = true; //make a true
				
			}
			
			if( Input.GetTouch(0).phase == TouchPhase.Stationary){
				istouched = true;  //means if finger is touching but will not move on the device
			}
			
			if (Input.GetTouch(0).phase == TouchPhase.Ended){

				float totalTime = Time.time - fingerStartTime;
				float totalDistance = ( Input.GetTouch(0).position - fingerStartPos ).magnitude;
				
				// Swipes are ignored so the selection can scroll; anything slower, shorter or
				// cancelled is handled as a tap.
				if( isSwipe && totalTime < maxSwipeTime && totalDistance > minSwipeDist)  //here is the default values for swipe, set it as you want.
				{
					//do nothing
				}else{

					//raycast for vectro 3 coordinates
					Ray ray = CharacterSelectionCamera.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit hit;
					hit = new RaycastHit();
					
					if (Physics.Raycast(ray, out hit) && hit.collider != null) {
						// The hit collider must have a child, or GetChild(0) throws; that child is
						// the character model.
						GameObject characterObj = hit.collider.transform.GetChild(0).gameObject;
						// Only the model at local z -200 or lower, the one at the front, reacts,
						// and only while the buy button is showing.
						if(characterObj.transform.localPosition.z <= -200f)
						{
							print(hit.collider.transform.GetChild(0).name);
							if(buyButton.activeSelf)
							{
								buyCharacter(); //this will auto replicate tap
							}

						}
					}
				}
			}
			
			
		}
	}
	/// <summary>
	/// parms[0] is a character or coin-pack name and parms[1] the special info string; the UI
	/// changes 0.3 s after the start.
	/// </summary>
	IEnumerator showBuyButton(object[] parms)
	{
		string charName = (string)parms[0];
		string specialInfo = (string)parms[1];
		yield return new WaitForSeconds(0.3f);

		// Each of the three coin packs gets a euro label and a placeholder Character whose name
		// buyCharacter later sends; any other "Coins" name leaves tempChar unchanged.
		if(charName.Contains("Coins"))
		{
			playButtonComponent.interactable = false;
			buyButton.SetActive(true);
			specialAbilityText.SetActive(false);

			if(charName.Equals("500 Coins"))
			{
				LM.SendMessage("TapToGetWithMoney","(€ 5)");
				
				tempChar = new Character("Euro 5",0,string.Empty,0);
			}
			else if(charName.Equals("1000 Coins"))
			{
				LM.SendMessage("TapToGetWithMoney","(€ 10)");
				tempChar = new Character("Euro 10",0,string.Empty,0);
			}
			else if(charName.Equals("2500 Coins"))
			{
				LM.SendMessage("TapToGetWithMoney","(€ 25)");
				tempChar = new Character("Euro 25",0,string.Empty,0);
			}
		}
		else
		{
			// Any non-coin name must be a key in characterDict, or the indexer throws
			// KeyNotFoundException.
			tempChar = characterDict[charName];
			int cost = tempChar.getCharacterCost();

			// "Y" hides buy and enables play. "N" shows buy only when isOpenIabReadyToUse is set
			// and leaves play disabled, because both assignments hit the same Button and the
			// second wins.
			if(tempChar.getIsCharacterActive().Equals("Y"))
			{
				buyButton.SetActive(false);
				playButtonComponent.interactable = true;
				specialInfoPanel.SetActive(false);
			}
			else if(tempChar.getIsCharacterActive().Equals("N"))
			{
				if(script.isOpenIabReadyToUse)
				{
					buyButton.SetActive(true);
				}
				playButtonComponent.interactable = true;
				playButton.GetComponent<Button>().interactable = false;


				// Costs are in cents, e.g. 89 becomes "(€ 0.89)"; a cost outside these four sends
				// no label.
				if(tempChar.getCharacterCost() == 89)
				{
					
					LM.SendMessage("TapToGetWithMoney","(€ 0.89)");
				}
				else if(tempChar.getCharacterCost() == 179)
				{
					LM.SendMessage("TapToGetWithMoney","(€ 1.79)");
				}
				else if(tempChar.getCharacterCost() == 269)
				{
					LM.SendMessage("TapToGetWithMoney","(€ 2.69)");
				}
				else if(tempChar.getCharacterCost() == 359)
				{
					LM.SendMessage("TapToGetWithMoney","(€ 3.59)");
				}

				
				specialInfoPanel.SetActive(false);
				// Only "Cash Cow" shows the special info panel.
				if(tempChar.getCharacterName().Equals("Cash Cow"))
				{
					specialInfoPanel.SetActive(true);
				}
			}
		
			if(tempChar.getSpecialPower() == 1)
			{
				specialAbilityText.SetActive(true);
			}
			else
			{
				specialAbilityText.SetActive(false);
			}
			
			// Set only for characters, so after a coin pack it still holds the last character
			// shown; goToPlayScene saves it.
			currentCharacterName = tempChar.getCharacterName();
			
		}
	}

	/// <summary>
	/// Reloads characterDict from SQLQuery. For a character name it then hides buy and enables
	/// play; a coin name only gets the reload.
	/// </summary>
	private void showBuyButtonFromInApp(string charName)
	{

		characterDict.Clear();
		characterDict = sqlQueryObj.returnCharacterList();
		if(charName.Contains("Coins"))
		{
		}
		else
		{
			tempChar = characterDict[charName];
			int cost = tempChar.getCharacterCost();

			buyButton.SetActive(false);
			playButtonComponent.interactable = true;
		}
		
	}

	private void setSpecialPowerInfo()
	{

	}

	private void hideBuyButton()
	{
		buyButton.SetActive(false);
	}

	private void setButtonNumber(string btnNo)
	{
		// int.Parse throws FormatException on text that is not a whole number.
		currentButtonNO = int.Parse(btnNo);
	}

	private void backToMainMenu()
	{
		// Disabling the CharacterController on StartMenuController stops its Update from handling
		// touches.
		starmenuController.GetComponent<CharacterController>().enabled=false;
		MainCanvas.GetComponent<CPanel>().SetActive(true);
		StartCoroutine("HideCharacterCanvas");
		MainCamera.SetActive(true);
		CharacterSelectionCamera.GetComponent<CPanel>().SetActive(false);
		characterBg.GetComponent<CPanel>().SetActive(false);
	}

	/// <summary>
	/// The UI canvas hides at once and the object canvas 0.4 s later.
	/// </summary>
	private IEnumerator HideCharacterCanvas()
	{
		
		CharUICanvas.SetActive(false);
		yield return new WaitForSeconds(0.4f);
		CharObjCanvas.SetActive(false);
	}

	private void goToPlayScene()
	{

		// The chosen name and IsLoadMenu 0 are passed through PlayerPrefs to the PreLoader scene.
		PlayerPrefs.SetString("CurrentCharacterName",currentCharacterName);
		PlayerPrefs.SetInt("IsLoadMenu",0);

		Application.LoadLevel("PreLoader");
	}

	private void directPlayScene()
	{
		
		StartCoroutine("loadPlayScene");
	}
	
	/// <summary>
	/// Waits fadeTime first, which is 0 if initializeStartMenuController never ran.
	/// </summary>
	private IEnumerator loadPlayScene() {
		yield return new WaitForSeconds(fadeTime);
		PlayerPrefs.SetInt("IsLoadMenu",0);
		Application.LoadLevelAsync("PreLoader");
	}

	private void buyCharacter()
	{
		// For a coin pack this sends the placeholder name, e.g. "Euro 5".
		script.SendMessage("buyCharacterInApp",tempChar.getCharacterName());
	}

	public Dictionary<string, Character> characterDict;
	
	/// <summary>
	/// Returns the first sprite whose name contains the given name, or null when none does. "Baby"
	/// instead needs the exact name "Baby_deactiveted".
	/// </summary>
	public Sprite returnDeactivatedSprite(string name)
	{

		Sprite sprite = null;
		
		
		foreach(Sprite spr in deactivatedSpriteList){

			if(name == "Baby")
			{
				if(spr.name == "Baby_deactiveted")
				{
					sprite = spr;
					break;
				}
			}
			else if(spr.name.Contains(name))
			{
				sprite = spr;
				break;
			}
		}
		
		return sprite;
	}

	private void showCongratsMenuForCoins(string coinNumber)
	{
		UICollissionObj.GetComponent<UICollision>().SendMessage("hideButton");
		// The text is made from LM's localized strings around the coin count, e.g. "... 500 ...".
		congratsText.text = LM.CongratsYouHaveGot + " " + coinNumber + " " + LM.Coins;
		ImageToDisplay.sprite = characterList[0];
		showCongratsMenu();
		starmenuController.GetComponent<StartUpMenuController>().setHighScoreTotalCoinsLabel();
	}

	private void showCongratsMenuForCharacter(string charName)
	{

		UICollissionObj.GetComponent<UICollision>().SendMessage("changeSprite");
		congratsText.text = LM.CongratsYouHaveGot + " " + LM.getCharacterName(charName);

		// The first sprite named exactly charName is shown; with no match the previous image
		// stays.
		foreach(Sprite spr in characterList)
		{
			if(spr.name.Equals(charName))
			{
				ImageToDisplay.sprite = spr;
				break;
			}
		}
		
		// Text and image are set anyway, but the panel opens only while the character UI canvas is
		// active.
		if(CharUICanvas.activeSelf)
		{
			showCongratsMenu();
		}
	}

	private void showCongratsMenu()
	{
		UICollissionObj.GetComponent<UICollision>().SendMessage("hideButton");
		congratsMenu.SetActive(true);
	}

	/// <summary>
	/// Pairs with showCongratsMenu: UICollision gets "showButton" back after the earlier
	/// "hideButton".
	/// </summary>
	private void HideCongratsMenu()
	{
		congratsMenu.SetActive(false);
		UICollissionObj.GetComponent<UICollision>().SendMessage("showButton");
	}
}
