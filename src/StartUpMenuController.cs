/*
 * Runs the start menu. It switches between the main menu, character selection, settings,
 * leaderboard and exit panels, and keeps the sound button and score labels in step with
 * PlayerPrefs. It also marks a character active in the database and reports that character's cost
 * as revenue. Awake loads the character list from SQLQuery and sets up the panel animators. Start
 * then chooses the first page from the ReturnForCharacter preference. Panels are shown either
 * directly with SetActive or through their CPanel component, and some switches are staged with
 * short coroutine delays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using UnityEngine.UI;

public class StartUpMenuController : MonoBehaviour
{
	public GameObject characterCanvas;
	public GameObject characterCanvasPrefab;
	public GameObject mainMenuCanvas;
	public GameObject characterUICanvas;
	public GameObject characterSelectionCamera;
	public GameObject MainCamera;
	public GameObject characterBg;
	private Animator currentAnim;
	private Animator nextAnim;
	private string currentCharacter;
	private float tParam = 0f;
	private float speed = 0.3f;
	private float valToBeLerped;
    private int currentCharacterNumber;
	internal Character tempChar;
	SQLQuery sqlQueryObj;
	[HideInInspector]
	public Dictionary<string,Character>characterDict;

    public GameObject settingsCanvas;
    public GameObject leaderBoardCanvas;

    public Button soundButton;
    public Sprite offSprite;
    public Sprite onSprite;

    public RectTransform rightPanel;
	private Animator anim;

	private Animator animRotationButton;
    public Button rotationButton;

	public GameObject ExitCanvas;

	public GameObject MovementController;
    public Text HighScoreText;
    public Text TotalCoinsText;
	void Awake(){

		// The panel animator starts with isPanelUp true and the rotation button with isButtonClock
		// true. togglePanelRight inverts both flags together, so they stay paired.
		anim =  rightPanel.GetComponent<Animator>();
		anim.SetBool ("isPanelIdle", false);
		anim.SetBool ("isPanelUp", true);

		animRotationButton = rotationButton.GetComponent<Animator>();
		animRotationButton.SetBool ("isButtonClock", true);

        //HighScoreText, TotalCoinsText
        setHighScoreTotalCoinsLabel();

		// The full character list is read once here, before Start runs, keyed by character name.
		sqlQueryObj = new SQLQuery();
		characterDict = new Dictionary<string,Character>();
		characterDict = sqlQueryObj.returnCharacterList();


	}

	// Use this for initialization
	void Start ()
	{

	    setSoundButtonState();


		int returnToCharPage = PlayerPrefs.GetInt ("ReturnForCharacter");
		// A nonzero ReturnForCharacter reopens character selection with its camera. The preference
		// is reset to 0 below, so this return happens only once.
		if (returnToCharPage == 0) {
			characterCanvas.SetActive (false);
			mainMenuCanvas.SetActive (true);
		} else {
			MainCamera.SetActive (false);
			characterSelectionCamera.SetActive (true);
			StartCoroutine (this.openCharacterSelectionPage (0.01f));
		
		}
		
		PlayerPrefs.SetInt ("ReturnForCharacter", 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//check if the back key is pressed in android to close the open page or ask to exit
		if (Application.platform == RuntimePlatform.Android) {
			// Back closes the topmost page in this order: leaderboard, settings, then character
			// selection. On the main menu it shows the exit panel, or hides it if it is already
			// shown.
			if (Input.GetKeyUp(KeyCode.Escape)){
                if(leaderBoardCanvas.activeSelf){
                    leaderBoardCanvas.SetActive(false);
                }
                else if (settingsCanvas.activeSelf)
                {
                    hideSettingsPage();
                }
                else if (characterCanvas.activeSelf)
                {
                    // Closing character selection reverses OnPlayClick: the CharacterController is
                    // disabled, the main camera returns, and the selection camera and background
                    // panels are turned off.
                    GetComponent<CharacterController>().enabled = false;
                    StartCoroutine("HideCharacterCanvas");
                    MainCamera.SetActive(true);
                    characterSelectionCamera.GetComponent<CPanel>().SetActive(false);
                    
                    characterBg.GetComponent<CPanel>().SetActive(false);
                }
                else if (!ExitCanvas.activeSelf)
                {
					ExitCanvas.GetComponent<CPanel>().SetActive(true);
				}
                else
                {
                    ExitCanvas.GetComponent<CPanel>().SetActive(false);
                }
			}
		}		
	}

    public void setHighScoreTotalCoinsLabel()
    {
		this.HighScoreText.text = "HIGH SCORE - " + PlayerPrefs.GetInt ("HighScore", 0).ToString ();

        // -1 marks a missing key, so the first run starts with 25 coins. A stored -1 is also reset
        // to 25.
        int storedCoins = PlayerPrefs.GetInt("Coins", -1);
        if(storedCoins == -1)
        {
            PlayerPrefs.SetInt("Coins", 25);
        }


        this.TotalCoinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
    }

    IEnumerator HideCharacterCanvas()
    {
        mainMenuCanvas.GetComponent<CPanel>().SetActive(true);
        characterUICanvas.SetActive(false);
		// The main menu appears at once, while the character canvas stays active 0.4 seconds
		// longer before it is turned off.
		yield return new WaitForSeconds(0.4f);
		characterCanvas.SetActive(false);
	}

	//Click event for Play Button
	public void OnPlayClick(){
		GetComponent<CharacterController> ().enabled = true;
		characterCanvas.SetActive (true);
	    characterBg.GetComponent<CPanel>().SetActive(true);
        mainMenuCanvas.GetComponent<CPanel>().SetActive(false);
		MainCamera.SetActive (false);
		characterSelectionCamera.GetComponent<CPanel>().SetActive(true);
        StartCoroutine("ShowCharCanvas");
		
    
	}

	IEnumerator ShowCharCanvas(){
		// The character UI appears half a second after the selection camera and background are
		// switched on.
		yield return new WaitForSeconds(0.5f);
        characterUICanvas.GetComponent<CPanel>().SetActive(true);
	}

	IEnumerator openCharacterSelectionPage (float timeVal)
	{
		yield return new WaitForSeconds (timeVal);
		characterUICanvas.SetActive (true);
		characterCanvas.SetActive (true);
		mainMenuCanvas.SetActive (false);
	}

	//Click event for back to main menu
	public void OnMainMenuClick(){
		characterCanvas.SetActive (false);
		mainMenuCanvas.SetActive (true);
	}

	public void LoadLevel (string levelName)
	{
        // The chosen character number and IsLoadMenu 0 are saved to PlayerPrefs before the
        // PreLoader scene loads.
        PlayerPrefs.SetInt("CurrentPlayer", currentCharacterNumber);
		PlayerPrefs.SetInt ("IsLoadMenu", 0);
		Application.LoadLevel ("PreLoader");
	}

	public void updateCharacterList(string characterName){
		//if sqlQueryObj becomes null , re instance it
		if (sqlQueryObj == null) {
			// sqlQueryObj and characterDict are rebuilt here only if sqlQueryObj was lost. Either
			// way, characterDict is replaced by the reloaded list below.
			sqlQueryObj =  new SQLQuery();
			if(characterDict == null)
			{
				characterDict = new Dictionary<string,Character>();
			}
		}

		//Update the character list in row active to yes
		sqlQueryObj.updateCharacterActiveState (characterName );
		characterDict.Clear ();
		characterDict = sqlQueryObj.returnCharacterList();
		// Throws KeyNotFoundException if the name is not in the reloaded list.
		Character character = characterDict[characterName];
		

		int characterCost = character.getCharacterCost();
		// The cost is split into whole hundreds by integer division plus the remainder in
		// hundredths. A cost of 250 gives 2 + 50 × 0.01 = 2.5.
		float revenueAmt =  (characterCost / 100) + ((characterCost % 100) * 0.01f);
		


		// Both trackers receive the scaled amount, so 2.5 becomes 2.725.
		float revForFlurryAndAdjust = revenueAmt * 1.09f;

        //adjust and flurry
		AdjustController.instance.trackRevenue (revForFlurryAndAdjust);
		FlurryUtility.instance.trackRevenue (revForFlurryAndAdjust);



	}

	void ShowSettingsPage()
    {
        // Swaps the settings and main menu panels in one step. hideSettingsPage does the reverse,
        // and the back key uses it too.
        settingsCanvas.GetComponent<CPanel>().SetActive(true);
        mainMenuCanvas.GetComponent<CPanel>().SetActive(false);
    }

    void hideSettingsPage()
    {
        settingsCanvas.GetComponent<CPanel>().SetActive(false);
        mainMenuCanvas.GetComponent<CPanel>().SetActive(true);
    }

    void toggleLeaderBoardCanvas()
    {
        if(leaderBoardCanvas.activeSelf)
        {
            leaderBoardCanvas.SetActive(false);
        }
        else
        {
            leaderBoardCanvas.SetActive(true);
        }
    }
    void toggleSoundOnOff()
    {
        // sound defaults to 1. Only 1 and 0 are handled, so any other stored value leaves
        // everything unchanged.
        int soundInt = PlayerPrefs.GetInt("sound", 1);
        // The sound controller is looked up by object name on every call.
        GameObject soundObject = GameObject.Find("SoundController").gameObject;
        GlobalSoundController script = soundObject.GetComponent<GlobalSoundController>();
        if(soundInt == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            soundButton.image.overrideSprite = offSprite;
             script.PauseBGSound();
        }
        else if(soundInt == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            soundButton.image.overrideSprite = onSprite;
            script.PlayBGSound();
        }
    }

    void setSoundButtonState()
    {
        // Unlike the toggle, any value other than 1 shows the off sprite. Background sound is
        // started only when the value is 1.
        int soundInt = PlayerPrefs.GetInt("sound", 1);
        GameObject soundObject = GameObject.Find("SoundController").gameObject;
        GlobalSoundController script = soundObject.GetComponent<GlobalSoundController>();
        if (soundInt == 1)
        {
            soundButton.image.overrideSprite = onSprite;
            script.PlayBGSound();
        }
        else
        {
            soundButton.image.overrideSprite = offSprite;
        }
    }

    void togglePanelRight()
    {
       
        // Clearing the idle flags lets both animators act on the inverted isPanelUp and
        // isButtonClock values set below.
        anim.SetBool("isPanelIdle", false);
        bool isPanelUp = anim.GetBool ("isPanelUp");

		anim.SetBool ("isPanelUp", !isPanelUp);

		animRotationButton.speed = 1;
		animRotationButton.SetBool ("isButtonRotateIdle", false);
		bool isButtonClock = animRotationButton.GetBool ("isButtonClock");

		animRotationButton.SetBool ("isButtonClock", !isButtonClock);


    }

    void goToSurpriseBoxScreen()
    {
        //Surprise Box Code
        Application.LoadLevel("SurpriseBox");
    }





	void ExitApplication(){
		Application.Quit();
    }
	
	void dismissExitCanvas(){
		ExitCanvas.GetComponent<CPanel>().SetActive(false);
	}

	void challengeFriend(){
		FBController.instance.LoginViaFB ();
	}
	
	
}
