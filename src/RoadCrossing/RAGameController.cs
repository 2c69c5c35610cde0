/*
 * Runs one round of a lane-crossing game. At start it reads the chosen character and saved coins
 * from PlayerPrefs, builds weighted lists of lanes and item drops, spawns the first lanes and then
 * the character, and picks a background track. Each frame it spawns lanes ahead of the camera,
 * moves the camera along with the player, handles pause, back and restart input, and runs a camera
 * zoom after the flying object strikes. The round ends through gameOverByFlyingObject and then
 * GameOver, which write the score, death counters and high scores to PlayerPrefs. Pause state is
 * shared through isPaused, Time.timeScale and whether swipeScript is enabled.
 */
#pragma warning disable 0168
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using RoadCrossing.Types;
using Mono.Data.Sqlite;
using System;
using System.Data;
using UnityEngine.UI;

namespace RoadCrossing
{
    public class RAGameController : MonoBehaviour
    {

        public float swipeDistance = 10f;
        public float swipeTimeout = 1f;
        public Transform[] AllPlayerObjectArray;
        /// <summary>
        /// Compared with 54 in CreateLane and setStartingSection. SetPlayer does not use this
        /// value; it picks the prefab by currentCharacterName.
        /// </summary>
        public int currentPlayer = 0;
        public Transform cameraObject;
        public Transform moveButtonsObject;
        public bool swipeControls = false;

        internal Vector3 swipeStart;
        internal Vector3 swipeEnd;
        internal float swipeTimeoutCount;

        /// <summary>
        /// Largest sideways (z) shift of a dropped item. With 4, an item lands at a whole-number z
        /// from -4 to 4.
        /// </summary>
        public int objectDropOffset = 4;

        /// <summary>
        /// Each lane's laneChance is its weight. A lane with laneChance 0 never appears in
        /// lanesList.
        /// </summary>
        public Types.Lane[] lanes;
        /// <summary>
        /// Used in place of lanesList entries 0 to 7 when currentPlayer is 54, so in that case it
        /// must hold at least 8 entries.
        /// </summary>
        public Types.Lane[] christmasSafeLane;
        /// <summary>
        /// Used twice: as the number of lanes built in Start, and as how far ahead of the camera's
        /// x Update keeps building lanes.
        /// </summary>
        public int precreateLanes = 20;
        
        /// <summary>
        /// X position where the next lane is placed. Each new lane advances it by that lane's
        /// laneWidth, and setStartingSection adds 6 when the tutorial is shown.
        /// </summary>
        internal float nextLanePosition = 1;
        /// <summary>
        /// Weighted pool: each lane appears laneChance times, so a uniform index into this list
        /// picks lanes in proportion to their weights.
        /// </summary>
        internal List<Types.Lane> lanesList;
        internal List<Types.Lane> christmasList;
        
        public Types.ObjectDrop[] objectDrops;
        /// <summary>
        /// One slot per dropChance of the current character's drop entry, each holding the same
        /// prefab.
        /// </summary>
        internal Transform[] objectDropList;

        public string coinsPlayerPrefs = "Coins";
        public int score = 0;
        public Transform scoreText;
        internal int highScore;
        /// <summary>
        /// Running total of every value passed to ChangeScore, kept beside score.
        /// </summary>
        internal int increaseCount = 0;

        public float gameSpeed = 1;

        public int levelUpEveryCoins = 5;

        public Transform deathLineObject;
        /// <summary>
        /// LevelUp raises this by deathLineSpeedIncrease only while the result stays below
        /// deathLineSpeedMax.
        /// </summary>
        public float deathLineSpeed = 1;
        public float deathLineSpeedIncrease = 1;
        public float deathLineSpeedMax = 1.5f;

        public Transform gameCanvas;
        public Transform pauseCanvas;
        public Transform gameOverCanvas;
        
        public Transform tapToPlayCanvas;
	    public Transform tapToPlayPanel;
        /// <summary>
        /// Set by GameOver. While true, Update reads confirm for restart and cancel for main menu
        /// instead of toggling pause.
        /// </summary>
        internal bool isGameOver;

        public AudioClip soundLevelUp;
        public AudioClip soundGameOver;

        internal bool isPaused;

        public Transform button_container_Play2Pause_pauseBtn;
        /// <summary>
        /// Shared loop counter, reused by the loops in Start and in SetPlayer.
        /// </summary>
        internal int index;
        
        public GameObject congratsCanvas;
        public GameObject bannerPanel;

        public GameObject christmasSection;
        public GameObject TutorialSection;
        
        /// <summary>
        /// elapsed counts from 0 toward 1 over duration seconds while transition is true. It drives
        /// the zoom that gameOverByFlyingObject starts.
        /// </summary>
        private float elapsed;
		private float duration = 1.0f;
        private bool transition ;

        public Dictionary<string, string> characterCollectable;

        public AudioClip flyingObjectSound;
        /// <summary>
        /// Player position from the previous followed frame. The camera only lerps toward the
        /// player while the player's x has not dropped below it.
        /// </summary>
        private Vector3 lastPostToTrack;

        public GameObject IceShieldEffect;

        [HideInInspector]
        public int globalSoundState;
        private float soundVolume = 0.1f;

        public Transform currentScore;
        public List<Transform> tutorialCanvas;


        /// <summary>
        /// Always replaced in Start, either by the one-life character or by the saved current
        /// character.
        /// </summary>
        private string currentCharacterName = "Penguin";

        private RASwipe swipeScript;
        public string mainMenuLevelName = "MainMenu";
        public string soundSourceTag = "GameController";
        public string confirmButton = "Submit";
        public string pauseButton = "Cancel";

        /// <summary>
        /// Created on the first OnApplicationPause and reused afterwards.
        /// </summary>
        private AndroidJavaObject nativeObj;
        private bool isTutorialShowing = false;
        private Camera mainCamera;

        private GameObject flyingObject;
        public GameObject MainCamera;
        public GameObject FlyingObject;
        public GameObject snowPrefab;
        public GameObject startSection;

        public Transform tapCanvasContainer;
        public Transform textHighScore;
        public Transform textScore;
        [Header("Powerup Tutorial")]
        [Space(5)]
        public GameObject PowerUpTutorialCanvas;
        public GameObject scrollPanel;
        public GameObject arrowObject1;
        public GameObject arrowObject2;
        public GameObject arrowObject3;
        
        [Header("Special Background Sound")]
        public AudioClip AboriginalClip;
        public AudioClip AfricanTribeClip;
        public AudioClip AngelClip;
        public AudioClip FaraoClip;
        public AudioClip MexicanClip;

		[HideInInspector]
		public GameObject currentPlayerObject;
		private RAPlayer playerScript;

        /// <summary>
        /// Copy of the PlayerPrefs death counter used to decide when an interstitial is shown.
        /// </summary>
        private int admob_total_death = 0;
        private FyberVideoAdController fyberController;

        [Space(5)]
        [Header("Localization")]
        private LocalizationManagerInGamePlay LMIGP;

        public Text tapToPlayText;
        public Text GamePauseHeading;
        public Text GameOverHeading;

        public Text TutorialFreezeText;
        public Text TutorialShieldText;
        public Text TutorialTenHopsText;
        public Text SurpriseBoxText;

        void Awake()
        {
            // The camera is cached here because setUpCameraSize, which runs here, in Start and on
            // every frame, reads mainCamera.
            mainCamera = MainCamera.GetComponent<Camera>();
            setUpCameraSize();
        }
        // Use this for initialization
        void Start()
        {
            // The localization coroutine waits one second before filling the UI texts, so those
            // labels keep their scene text until then.
            StartCoroutine(initializeLocalization());

            setUpCameraSize();
            
			toggleSnowRain();            
            // Expects an object named "GameController" that carries the video ad component. Video
            // is paused as soon as the round starts.
            GameObject fyberGameObject = GameObject.Find("GameController");
            fyberController = fyberGameObject.GetComponent<FyberVideoAdController>();
            fyberController.PauseVideo();

            // The interstitial check runs 3 seconds after each scene load; see
            // showAdmobInterstitialAdCoroutine.
            StartCoroutine(showAdmobInterstitialAdCoroutine());

            // A one-life character name overrides the saved current character. "DEFAULT" means
            // none is set, in which case the saved name is used, or "Adult Seal" if nothing is
            // saved.
            string nameOfChar = PlayerPrefs.GetString("CharacterForOneLife","DEFAULT"); 
            if(!nameOfChar.Equals("DEFAULT")){
                currentCharacterName = nameOfChar;
            }else{
                currentCharacterName = PlayerPrefs.GetString("CurrentCharacterName", "Adult Seal");
            }
            
            // Must run before CreateLane, because the tutorial branch moves nextLanePosition
            // forward by 6 before the first lane is placed.
            setStartingSection();
            // The saved coins are added before SetPlayer creates the character, so ChangeScore's
            // "Cash Cow" override cannot apply to this starting amount.
            ChangeScore(PlayerPrefs.GetInt(coinsPlayerPrefs, 0));
            if (gameOverCanvas)
                gameOverCanvas.gameObject.SetActive(false);
            highScore = PlayerPrefs.GetInt(Application.loadedLevelName+"_HighScore", 0);

            //determine the chance of each lane for the game to use
            int chanceCount = 0;
            int count = 0;
            for (index = 0; index < lanes.Length; index++)
            {
                chanceCount = chanceCount + lanes[index].laneChance;
            }

            //create a predefined list of lanes to use when spawning
            lanesList = new List<Types.Lane>();
            // Builds the weighted pool. Example: lane A with chance 3 and lane B with chance 1
            // give [A, A, A, B], so A is picked 3 times in 4.
            for (index = 0; index < lanes.Length; index++)
            {
                for (int j = 0; j < lanes[index].laneChance; j++)
                {
                    lanesList.Add(lanes[index]);
                    count++;
                }
            }

            //predetermine the chance for each object drop
            int dropSlot = 0;
            int indexOfCurrent = 0;
            // Finds the drop entry whose characterName matches the current character. If none
            // matches, indexOfCurrent stays 0 and the first entry is used.
            for (index = 0; index < objectDrops.Length; index++)
            {
                if (currentCharacterName.Equals(objectDrops[index].characterName))
                {
                    indexOfCurrent = index;
                    break;
                }
            }
             
            // Sized by dropChance; with 0 the array is empty.
            objectDropList = new Transform[objectDrops[indexOfCurrent].dropChance];
            for (int j = 0; j < objectDrops[indexOfCurrent].dropChance; j++)
            {
                objectDropList[dropSlot] = objectDrops[indexOfCurrent].droppedObject;
                dropSlot++;
            }
    
    
            // When no camera transform is assigned, the main camera is used. The swipe component
            // is read from whichever one results.
            if (cameraObject == null)
                cameraObject = MainCamera.transform;
            swipeScript = cameraObject.GetComponent<RASwipe>();

            flyingObject = FlyingObject;

            // Order matters: lanes are built first, then SetPlayer creates the character, and
            // setSoundState needs currentPlayerObject to be set by SetPlayer.
            CreateLane(precreateLanes);

            SetPlayer(currentPlayer);

            setSoundState();
        }

        /// <summary>
        /// Runs one second after Start and reads every string from the
        /// LocalizationManagerInGamePlay on this object. GameOver also reads LMIGP, so it assumes
        /// this has finished.
        /// </summary>
        IEnumerator initializeLocalization(){
            yield return new WaitForSeconds(1);
            LMIGP = this.GetComponent<LocalizationManagerInGamePlay>();
            tapToPlayText.text = LMIGP.GamePlayTapToPlay;
            GamePauseHeading.text = LMIGP.GamePauseHeading;
            GameOverHeading.text = LMIGP.GameOverHeading;
            TutorialFreezeText.text = LMIGP.TutorialFreezeTime;
            TutorialShieldText.text = LMIGP.TutorialIceShield;
            TutorialTenHopsText.text = LMIGP.TutorialTenHopsAbility;
            // Produces the surprise box text followed by " 10 " and the localized coin word.
            SurpriseBoxText.text = LMIGP.SurpriseBoxText + " 10 "+ LMIGP.Coins;
        }

        // Update is called once per frame
        void Update()
        {
            
            
            // On Android the back key opens the pause panel and pauses if it is not already open.
            // It also closes the congrats panel if that is open.
            if (Application.platform == RuntimePlatform.Android)
            {
                // Check if Back was pressed this frame
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    //if pause panel not open
                    if (!pauseCanvas.gameObject.activeSelf)
                    {
						pauseCanvas.GetComponent<CPanel>().SetActive(true);
                        Pause(); 
                    }

                    //if the congrat panel is open
                    if (congratsCanvas.activeSelf)
                    {
                        congratsCanvas.SetActive(false);
                    }
                }
            }

            // Runs every frame so rotation changes take effect. A later transition step in this
            // same Update overrides the size while the zoom is running.
            setUpCameraSize();
            
			// If the flying object comes within 4 units of the player, the player is destroyed.
			// currentPlayerObject then becomes null, which stops camera following.
			if(currentPlayerObject){
				float distanceBetFlyingObjectAndPlayer = Vector3.Distance(flyingObject.transform.position,currentPlayerObject.transform.position);
				if(distanceBetFlyingObjectAndPlayer < 4){
					playerScript.destroyGameObject();
				}
			}


            // Plays the "toggle" animation on the tap container each frame while the tap-to-play
            // screen is shown.
            if (tapToPlayCanvas.gameObject.activeSelf)
            {
                tapCanvasContainer.gameObject.GetComponent<Animation>().Play("toggle");
            }
            
            //game over
            if (isGameOver)
            {
                if (Input.GetButtonDown(confirmButton))
                {
                    Restart();
                }
                if (Input.GetButtonDown(pauseButton))
                {
                    MainMenu();
                }
            }
            //pause/unpause
            else
            {
                if (Input.GetButtonDown(pauseButton))
                {
                    if (isPaused)
                    {
                        Unpause();
                    }
                    else
                    {
                        Pause();
                    }
                }
            }

            // Keeps lanes built at least precreateLanes ahead. Example: camera x 5,
            // nextLanePosition 24, precreateLanes 20 gives 19 < 20, so one lane is added this
            // frame.
            if (nextLanePosition - cameraObject.position.x < precreateLanes)
            {
                CreateLane(1);
            }   

            // The camera follows only during active play: the tap screen, rewind, pause, the game
            // over panel and the power-up tutorial all stop it.
            if (PowerUp.Instance != null)
            {
                //camera follow player
                if(cameraObject && !tapToPlayCanvas.gameObject.activeSelf && !PowerUp.Instance.isRewind && currentPlayerObject && !isPaused && !gameOverCanvas.gameObject.activeSelf && !PowerUpTutorialCanvas.activeSelf)
	            {
                    // A standing player still sees the camera creep forward 0.01 units per frame,
                    // so waiting too long lets the view move past the player.
                    if(playerScript.isMoving == false)
                    {
                        cameraObject.position = new Vector3(cameraObject.transform.position.x + 0.01f, cameraObject.transform.position.y, cameraObject.transform.position.z);
                    }else{
                        // While the player holds or gains x, the camera closes a fraction of the
                        // gap each frame. Example: deltaTime 0.016 gives t = 0.048, so about 4.8%
                        // of the distance.
                        if(currentPlayerObject.transform.position.x >= lastPostToTrack.x){
                            Vector3 start = cameraObject.position;//this is to make the camera centered to player
                            Vector3 end = currentPlayerObject.transform.position;
                            cameraObject.position = Vector3.Lerp(start,end, Time.deltaTime *3);
                        }else{
                            cameraObject.position = new Vector3(cameraObject.transform.position.x + 0.01f, cameraObject.transform.position.y, cameraObject.transform.position.z);
                        }
                        
                    }
                    lastPostToTrack = currentPlayerObject.transform.position;
	            }
                       
            }


            // Zoom after the flying object strikes. Swipe input is disabled, orthographic size
            // eases from 4.5 to 3 as elapsed goes from 0 to 1, and the camera slides toward x
            // minus 1.66.
            if (transition) {
				swipeScript.enabled = false;	
				elapsed += Time.deltaTime / duration;
				Vector3 newVector3 = new Vector3(cameraObject.position.x - 1.66f, cameraObject.position.y ,cameraObject.position.z);
                MainCamera.GetComponent<Camera>().orthographicSize = Mathf.Lerp(4.5f,3,elapsed);
                cameraObject.position = Vector3.Lerp(cameraObject.position, newVector3, Time.deltaTime * 3); 
                // With duration 1 the zoom lasts about one second of scaled time. elapsed is not
                // reset here.
                if (elapsed > 1)
                {
                    transition = false;
                }

            }
        }

        //function to create new lane based on the passed value
        void CreateLane(int laneCount)
        {
            // Places laneCount lanes one after another from nextLanePosition. It needs a non-empty
            // lanesList, since the random index is taken from its count.
            while (laneCount > 0)
            {
                laneCount--;

                //use a weighted list of lanes to randomly select the lane we want
                int chosenLane = Mathf.FloorToInt(UnityEngine.Random.Range(0, lanesList.Count));
                //create the lane
                Transform newTransform;
                
                 // When currentPlayer is 54, any pick among indices 0 to 7 is drawn from
                 // christmasSafeLane at the same index; other picks use lanesList.
                 if(currentPlayer == 54 && chosenLane <= 7)
                    {
                        
                        newTransform = (Instantiate(christmasSafeLane[chosenLane].laneObject, new Vector3(nextLanePosition, 0, 0), Quaternion.identity) as Transform);
                    
                    }else{
                        newTransform = (Instantiate(lanesList[chosenLane].laneObject, new Vector3(nextLanePosition, 0, 0), Quaternion.identity) as Transform);
                    }
                    

                //use the weight of the lane to randomise item drops
                if (UnityEngine.Random.value < lanesList[chosenLane].itemChance)
                {
                    // Picks a drop uniformly from objectDropList, whose entries are all the
                    // current character's prefab.
                    Transform objectPrefab = objectDropList[Mathf.FloorToInt(UnityEngine.Random.Range(0, objectDropList.Length))];
                    Transform newObject = Instantiate(objectPrefab);

					Vector3 position = new Vector3();
					position = newTransform.position;

					// Every dropped item gets a RandomDestruction component attached.
					newObject.gameObject.AddComponent<RandomDestruction>();

					

					// The item keeps the lane's x and is shifted to a whole-number z in
					// [-objectDropOffset, objectDropOffset].
					position.z += Mathf.Round(UnityEngine.Random.Range(-objectDropOffset, objectDropOffset + 1));
                    newObject.position = position;
                }
                nextLanePosition += lanesList[chosenLane].laneWidth;
            }
        }

        //change the score and update the display
        void ChangeScore(int changeValue)
        {
            // While the character's name contains "Cash Cow", every change counts as 5 whatever
            // was passed. Example: ChangeScore(1) adds 5.
            if(currentPlayerObject != null)
            {
                if(currentPlayerObject.gameObject.name.Contains("Cash Cow"))
                {
                    changeValue = 5;
                }
            }
            score = score + changeValue;
            //if we actually have a text label for the score
            if (scoreText)
            {
                scoreText.GetComponent<Text>().text = score.ToString();
            }

            // increaseCount grows by the same, possibly overridden, amount as score.
            increaseCount = increaseCount + changeValue;
        }

        void LevelUp()
        {
            // With the defaults (speed 1, increase 1, max 1.5), 1 + 1 is not below 1.5, so the
            // speed stays 1.
            if (deathLineSpeed + deathLineSpeedIncrease < deathLineSpeedMax)
                deathLineSpeed = deathLineSpeed + deathLineSpeedIncrease;

            // The level-up sound plays through the AudioSource on the object tagged
            // soundSourceTag. That object must exist whenever the tag is non-empty and a clip is
            // set.
            if (soundSourceTag != string.Empty)
                if (soundLevelUp)
                    GameObject.FindGameObjectWithTag(soundSourceTag).GetComponent<AudioSource>().PlayOneShot(soundLevelUp);
        }

        /// <summary>
        /// Freezes scaled time and swaps the game canvas for the pause canvas. Swipe input is
        /// turned off at the end of the frame by disableTouchScript.
        /// </summary>
        void Pause()
        {
            StartCoroutine("disableTouchScript");
            isPaused = true;
            Time.timeScale = 0;
            if(pauseCanvas)
				pauseCanvas.GetComponent<CPanel>().SetActive(true);
            if (gameCanvas)
				gameCanvas.GetComponent<CPanel>().SetActive(false);
        }

        /// <summary>
        /// Restores time and canvases, then re-enables swipe at the end of the frame.
        /// </summary>
        void Unpause()
        {
            isPaused = false;
            Time.timeScale = 1f;
            if (pauseCanvas)
				pauseCanvas.GetComponent<CPanel>().SetActive(false);
            if (gameCanvas)
				gameCanvas.GetComponent<CPanel>().SetActive(true);

			StartCoroutine ("enableTouchScript");
        }

        /// <summary>
        /// Landscape uses size 3 and portrait uses size 5. Any other orientation value leaves the
        /// current size unchanged.
        /// </summary>
        void setUpCameraSize(){
            
            if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                mainCamera.orthographicSize = 3f;
            }
            else if (Screen.orientation == ScreenOrientation.Portrait)
            {
                mainCamera.orthographicSize = 5f;
            }
        }

		/// <summary>
		/// Both toggles wait for end of frame, so the change takes effect after the current frame's
		/// input handling.
		/// </summary>
		IEnumerator enableTouchScript() {
			yield return new WaitForEndOfFrame ();
			swipeScript.enabled = true;
		}

		IEnumerator disableTouchScript() {
			yield return new WaitForEndOfFrame ();
			swipeScript.enabled = false;
		}
        /// <summary>
        /// Started by name from gameOverByFlyingObject after its own delay. The wait uses scaled
        /// time, so a timeScale of 0 holds it.
        /// </summary>
        IEnumerator GameOver(float delay)
        {
            yield return new WaitForSeconds(delay);

            // The flying object is hidden and put back at its fixed start position for any later
            // run.
            FlyingObject.SetActive(false);
            FlyingObject.transform.localPosition = new Vector3(-17.11f,2.62f, -10.28f);
            swipeScript.enabled = true;
            if(playerScript!= null){
                // Stops the player's position checks, and only if a player script was found.
                playerScript.cancelCheckPosition();
            }
            // A player the flying object has taken is gone, so there is nothing to rewind.
            if(currentPlayerObject == null){
                PowerUp.Instance.rewindButton.SetActive(false);
            }
            // From here Update routes confirm and cancel to Restart and MainMenu.
            isGameOver = true;
            

            if (pauseCanvas && gameCanvas)
            {
                gameCanvas.gameObject.SetActive(false);
            }
            int totalCoins = PlayerPrefs.GetInt(coinsPlayerPrefs, 0);
            // The round's score is written into the coins key.
            PlayerPrefs.SetInt(coinsPlayerPrefs, score);

            if (gameOverCanvas)
            {
                // update Total Death

                int totalDeathCount = PlayerPrefs.GetInt("TOTAL_DEATH", 0);
                // Both counters rise only when a game over canvas exists. The second one is read
                // by the interstitial check on the next scene load.
                PlayerPrefs.SetInt("TOTAL_DEATH", totalDeathCount + 1);
				gameOverCanvas.GetComponent<CPanel>().SetActive(true);
				int totalAdmobDeath = PlayerPrefs.GetInt("ADMOB_TOTAL_DEATH", 0);
				PlayerPrefs.SetInt("ADMOB_TOTAL_DEATH", totalAdmobDeath + 1);

                // The hop score label's text must be a plain integer, since int.Parse throws
                // otherwise.
                string currentScoreText = "0";
                if(currentScore != null)
                {
                    currentScoreText = currentScore.GetComponent<Text>().text;
                    textScore.GetComponent<Text>().text = LMIGP.GameOverScore + " " + currentScoreText;
                }

                
                int highScore = PlayerPrefs.GetInt("HighScore", 0);
                // A tie also counts as a new high score. Example: stored 12 and current 12 both
                // show the new high score text.
                if(highScore <= int.Parse(currentScoreText))
                {
                    PlayerPrefs.SetInt("HighScore", int.Parse(currentScoreText));
                    textHighScore.GetComponent<Text>().text = LMIGP.GameOverNewHighScore+ " " + PlayerPrefs.GetInt("HighScore",0).ToString();
                }
                else{
                    textHighScore.GetComponent<Text>().text = LMIGP.GameOverHighScore + " " + PlayerPrefs.GetInt("HighScore", 0).ToString();
                }
                // Starts the banner coroutine by name on the BannerController of this object.
                GetComponent<BannerController>().StartCoroutine("initiateBanner");
				storeHighScorePerCharacter();
            }
        }

		/// <summary>
		/// Looks up the leaderboard name for the current character in the SQL character list and
		/// uses it as a PlayerPrefs key. That entry is raised when the round's hop score is equal
		/// or higher.
		/// </summary>
		void storeHighScorePerCharacter(){
			SQLQuery queryObj = new SQLQuery();
			Dictionary<string, Character> dictChar = new Dictionary<string, Character>();

			dictChar = queryObj.returnLeaderBoardCharacterList();

			string characterLeaderName = string.Empty;
			foreach (KeyValuePair<string, Character> pair in dictChar)
			{
				if(pair.Key.Equals(currentCharacterName)){
					characterLeaderName = pair.Value.getLeaderBoardName();
					break;
				}
			}

			// Missing keys read as 0, so the first score for a character is always stored.
			int oldScore = PlayerPrefs.GetInt(characterLeaderName, 0);
			string currentScoreText = currentScore.GetComponent<Text>().text;
			int currentScoreInt = int.Parse(currentScoreText);
			if (oldScore <= currentScoreInt)
			{
				PlayerPrefs.SetInt(characterLeaderName, currentScoreInt);
			}
		}

        /// <summary>
        /// Marks the character active in the database and saves it as the current character for the
        /// next Start.
        /// </summary>
        public void updateCharacterList(string characterName)
        {
            SQLQuery queryObj = new SQLQuery();
            queryObj.updateCharacterActiveState(characterName);
            PlayerPrefs.SetString("CurrentCharacterName",characterName);
        }

        /// <summary>
        /// Reloading the scene runs Start again, which reads the coins that GameOver saved.
        /// </summary>
        void Restart()
        {
            Application.LoadLevel(Application.loadedLevelName);
        }

        void MainMenu()
        {
            Application.LoadLevel(mainMenuLevelName);
        }
        /// <summary>
        /// Instantiates the first prefab whose transform name equals currentCharacterName, at a
        /// fixed spot turned 180 degrees. If none matches, currentPlayerObject stays null and
        /// setSoundState cannot read its name.
        /// </summary>
        void SetPlayer(int playerNumber)
        {
			for(index = 0;index < AllPlayerObjectArray.Length;index++ ){
                
                    if (currentCharacterName.Equals(AllPlayerObjectArray[index].transform.name))
                    {
                        Transform player = Instantiate(AllPlayerObjectArray[index],new Vector3(-0.835f,0.04f,-0.8f),Quaternion.Euler(0f,180f,0f)) as Transform;
                        currentPlayerObject = player.gameObject;
                        // The ice shield effect is moved under the new character so it travels
                        // with it.
                        IceShieldEffect.transform.parent = currentPlayerObject.transform;
                        IceShieldEffect.transform.position = new Vector3(-0.83f,0.04f,-0.8f);
                        playerScript = currentPlayerObject.GetComponent<RAPlayer>();
                        break;

                }
            }
        }

        /// <summary>
        /// Forwards the direction string to the character's "Move" handler through SendMessage;
        /// nothing happens when no character exists.
        /// </summary>
        void MovePlayer(string moveDirection)
        {
            if(currentPlayerObject){
                currentPlayerObject.SendMessage("Move", moveDirection);
            }
        }

        /// <summary>
        /// Time scale is reset first because Pause may have set it to 0, and the value carries over
        /// into the loaded scene.
        /// </summary>
        void ReturnToMainMenu()
        {
            Time.timeScale = 1;
            PlayerPrefs.SetInt("IsLoadMenu",1);
            Application.LoadLevel("PreLoader");
        }

        /// <summary>
        /// The fade is started and the scene is loaded at once, on the same call.
        /// </summary>
        void ReturnToCharacterSelect()
        {
           
            GameObject.Find("GameController").GetComponent<Fade>().BeginFade(1);
            Time.timeScale = 1;
            Application.LoadLevel("SurpriseBox");
        }

        /// <summary>
        /// Sets both flags before loading the preloader scene.
        /// </summary>
        void goToCharacterSelectionPage() {
            
            Time.timeScale = 1;
            PlayerPrefs.SetInt("ReturnForCharacter",1);
            PlayerPrefs.SetInt("IsLoadMenu",1);
            Application.LoadLevel("PreLoader");
        }

        /// <summary>
        /// Hides the tap panel, then shows the power-up tutorial if the power-up manager exists and
        /// the first tutorial section is inactive; otherwise play starts directly.
        /// </summary>
        void showCharacterTutorial() 
        {
			if(tapToPlayCanvas){
				tapToPlayPanel.gameObject.SetActive(false);
                if(PowerUp.Instance != null && !TutorialSection.activeSelf){
                    PowerUp.Instance.showTutorial();
                }else{
                    TapToPlayScreen();
                }
			}
        }

        /// <summary>
        /// Starts play: time runs, the tap canvas gives way to the game canvas when a power-up
        /// manager exists, and swipe input comes back at the end of the frame.
        /// </summary>
        void TapToPlayScreen() {
          
            Time.timeScale = 1;
            if (PowerUp.Instance != null)
            {
                if (tapToPlayCanvas)
                {
                    tapToPlayCanvas.gameObject.SetActive(false);
                    gameCanvas.GetComponent<CPanel>().SetActive(true);

                    PowerUp.Instance.showMessage();
                }
            }
           
            StartCoroutine ("enableTouchScript");
            // Position checks start only when the game over panel is not shown.
            if(!gameOverCanvas.gameObject.activeSelf)
			    playerScript.checkPosition();
        }

        /// <summary>
        /// Hides every tutorial canvas, starts the camera zoom and shows the flying object. It
        /// destroys the player if within 3 units, then after delay seconds starts GameOver with a
        /// further 2 seconds. Example: delay 1 gives the panel about 3 scaled seconds later.
        /// </summary>
        IEnumerator gameOverByFlyingObject(float delay) {
            
            foreach (Transform tf in tutorialCanvas)
            {
                tf.gameObject.SetActive(false);
            }
            transition = true;
                      
            FlyingObject.SetActive(true);
            // currentPlayerObject must still exist here; its position is read without a null
            // check.
            float distanceBetFlyingObjectAndPlayer = Vector3.Distance(flyingObject.transform.position, currentPlayerObject.transform.position);
            if(distanceBetFlyingObjectAndPlayer < 3){
                playerScript.destroyGameObject();
            }

            if (globalSoundState == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(flyingObjectSound);
            }

             // Because GameOver runs 2 seconds after this wait, the zoom and flying object play
             // out before the panel opens.
             yield return new WaitForSeconds(delay);
            StartCoroutine("GameOver",2f);

        }

        //Audio code start -------------------

        private void setSoundState()
        {
            // Needs an object named "SoundController" with a GlobalSoundController; its background
            // music is paused for the round.
            GameObject soundController = GameObject.Find("SoundController").gameObject;
            // all we have to do is get the script from the object
            GlobalSoundController scriptObject = soundController.GetComponent<GlobalSoundController>();
            // now we can call the methods like normal, including public variables
            scriptObject.PauseBGSound();
            // The "sound" setting defaults to 1, so sound is on when nothing is saved.
            int soundInt = PlayerPrefs.GetInt("sound", 1);

            AudioSource audioPlayer = cameraObject.GetComponent<AudioSource>();
            
            // With sound on, the first matching name fragment picks a special looping-or-single
            // track on the camera's AudioSource; other characters keep the clip already assigned.
            if (soundInt == 1)
            {
                globalSoundState = 1;
                audioPlayer.mute = false;

                // change sound track for special characters
                if (currentPlayerObject.name.Contains("Aboriginal"))
                {
                    print("aboriginal clip playing");
                    audioPlayer.clip = AboriginalClip;
                    audioPlayer.Play();
                }
                else if (currentPlayerObject.name.Contains("Angel"))
                {
                    audioPlayer.clip = AngelClip;
                    audioPlayer.loop = true;
                    audioPlayer.Play();
                }
                else if (currentPlayerObject.name.Contains("Farao"))
                {
                    audioPlayer.clip = FaraoClip;
                    audioPlayer.loop = true;
                    audioPlayer.Play();
                }
                else if (currentPlayerObject.name.Contains("Tribe Warrior"))
                {
                    audioPlayer.clip = AfricanTribeClip;
                    audioPlayer.loop = true;
                    audioPlayer.Play();
                }
                else if (currentPlayerObject.name.Contains("Mexican"))
                {
                    audioPlayer.clip = MexicanClip;
                    audioPlayer.loop = true;
                    audioPlayer.Play();
                }

            }
            else {
                globalSoundState = 0;
                audioPlayer.mute = true;
            }
        }

        //Audio code end ---------------------

		void toggleSnowRain(){
			int randomNumber = UnityEngine.Random.Range(0,2);
			randomNumber = 0;
            if(randomNumber == 0)
            {
                snowPrefab.gameObject.SetActive(true);
            }
            else
            {}
          
		}

        /// <summary>
        /// When currentPlayer is 54, the start section is swapped for the christmas section. A
        /// first-time player (Tutorial = 0) instead gets the tutorial section, and lanes begin 6
        /// units further on.
        /// </summary>
        void setStartingSection() {
            if (currentPlayer == 54)
            {
                startSection.SetActive(false);
                christmasSection.SetActive(true);
            }
            int isTutorial = PlayerPrefs.GetInt("Tutorial", 0);

            if (isTutorial == 0)
            {
                isTutorialShowing = true;
                TutorialSection.SetActive(true);
                startSection.SetActive(false);
                nextLanePosition = nextLanePosition + 6;
            }
        }

        /// <summary>
        /// Only raises the shown hop score. Example: text "7" with changeValue 5 stays "7";
        /// changeValue 8 makes it "8".
        /// </summary>
        void changeCurrentHopScore(int changeValue) {
            if (currentScore)
            {
                string currentScoreText = currentScore.GetComponent<Text>().text;
                int currentHopScore = int.Parse(currentScoreText);
                if(currentHopScore <= changeValue)
                {
                    currentScore.GetComponent<Text>().text = changeValue.ToString();
                }
            }
        }

        //function to set tutorial canvas
        void setTutorialCanvas(object[] canvasDetails) {
            // Expects {index, state}; both are parsed from ToString, so ints, bools or strings
            // work. The chosen canvas gets the state and every other canvas is hidden; an index
            // outside the list hides them all.
            if (isTutorialShowing)
            {
                int indexOfTutCanvas = int.Parse(canvasDetails[0].ToString());
                bool objState = bool.Parse(canvasDetails[1].ToString());
                 
                for(int i=0; i < tutorialCanvas.Count ; i++)
                {
                    if (i == indexOfTutCanvas)
                    {
                        tutorialCanvas[indexOfTutCanvas].gameObject.SetActive(objState);
                    }
                    else{
                        tutorialCanvas[i].gameObject.SetActive(false);
                    }
                }

                // Closing canvas 1 during play ends the tutorial: position checks start and
                // Tutorial = 1 is saved, so setStartingSection skips it on later runs.
                if(indexOfTutCanvas == 1 && !objState){
                    if(!gameOverCanvas.gameObject.activeSelf){
                        playerScript.checkPosition();
                        PlayerPrefs.SetInt("Tutorial",1);
                        isTutorialShowing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides both the congrats canvas and the banner panel.
        /// </summary>
        void toggleCongratsCanvas()
        {
           
           congratsCanvas.SetActive(false);
           bannerPanel.SetActive(false);
        }

        /// <summary>
        /// Broadcasts the slow motion event first, then starts the power-up timer if the power-up
        /// manager exists.
        /// </summary>
        void OnFreezeBtnPressed()
        {
            EventManager.Instance.PostNotification(RAPlugin.EVENT_TYPE.SLOW_MOTION, this, null);
            if (PowerUp.Instance != null)
            {
                PowerUp.Instance.isSlowMotion = true;
                PowerUp.Instance.StartSlowMotionTimer();
            }
        }

        void StopSlowMotion()
        {
            if (PowerUp.Instance != null)
            {
                PowerUp.Instance.StopSlowMotion();
            }
        }

        /// <summary>
        /// Marks that the menu should load next, then schedules a comeback notification through an
        /// Android Java class.
        /// </summary>
        void OnApplicationPause()
        {
            PlayerPrefs.SetInt("IsLoadMenu",1);
            if(nativeObj==null){
                nativeObj = new AndroidJavaObject("com.zenvafen.notification.AlarmReceiver");
            }
            nativeObj.CallStatic("SetPlayerComebackAlarm",new object[]{(1),"Crossy Slopes Snowy Road","null",21600});
        }


        /// <summary>
        /// These four handlers slide the power-up tutorial strip to a fixed local x and show only
        /// the matching arrow.
        /// </summary>
        void moveToSecondTutorialPowerUp() {
           
            scrollPanel.transform.localPosition = new Vector3(-763.5f, 0, scrollPanel.transform.position.z);
            arrowObject2.SetActive(true);
            arrowObject1.SetActive(false);
            arrowObject3.SetActive(false);
        }

        void moveToThirdTutorialPowerUp()
        {
            scrollPanel.transform.localPosition = new Vector3(-1270.3f, 0, scrollPanel.transform.position.z);
            arrowObject3.SetActive(true);
            arrowObject1.SetActive(false);
            arrowObject2.SetActive(false);
        }

        void moveToFirstTutoiralPowerUp()
        {
            scrollPanel.transform.localPosition = new Vector3(-253f, 0, scrollPanel.transform.position.z);
            arrowObject1.SetActive(true);
            arrowObject2.SetActive(false);
            arrowObject3.SetActive(false);
        }

        void moveToSecondPowerUpFromBack() {
            scrollPanel.transform.localPosition = new Vector3(-759, 0, scrollPanel.transform.position.z);
            arrowObject2.SetActive(true);
            arrowObject1.SetActive(false);
            arrowObject3.SetActive(false);
        }

        /// <summary>
        /// The power-up tutorial stops time and swipe input; closePowerUpTurorial restores both.
        /// Camera following is also paused while it is open.
        /// </summary>
        void openPowerUpTutorial() {
            PowerUpTutorialCanvas.SetActive(true);
            Time.timeScale = 0;
            swipeScript.enabled = false;
        }

        void closePowerUpTurorial() {
            PowerUpTutorialCanvas.SetActive(false);
            Time.timeScale = 1;
            swipeScript.enabled = true;
        }

        /// <summary>
        /// Resetting the death counter on quit means the interstitial cadence counts deaths per
        /// session.
        /// </summary>
        void OnApplicationQuit()
        {
            PlayerPrefs.SetInt("ShowLogoPageAtStart", -1);
            PlayerPrefs.SetInt("ADMOB_TOTAL_DEATH", 0);
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Shows an interstitial without checking the counter.
        /// </summary>
        void showAdmobInterstitialAd()
        {
            admob_total_death = PlayerPrefs.GetInt("ADMOB_TOTAL_DEATH", 0);
            print("show interstital ad");
            fyberController.SendMessage("showInterstitalAd");
        }


        /// <summary>
        /// Shows an interstitial 3 seconds after load when the death counter is a non-zero multiple
        /// of 7. Example: 7 or 14 show one; 0 and 8 do not.
        /// </summary>
        IEnumerator showAdmobInterstitialAdCoroutine()
        {
                yield return new WaitForSeconds(3f);
                admob_total_death = PlayerPrefs.GetInt("ADMOB_TOTAL_DEATH", 0);
                if (admob_total_death % 7 == 0 && admob_total_death != 0)
                {
                    fyberController.SendMessage("showInterstitalAd");
                }
        }

    
    }
   
}
