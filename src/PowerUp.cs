/*
 * Runs the character power-ups and abilities during a game as a single scene-wide component. Start
 * finds the current player. After a one-second delay, localization loads, setUpPower grants freeze
 * and ice-shield uses from the character's cost, and setUpAbilities turns on passive abilities and
 * picks one hop ability by matching the player's name against inspector lists. Button handlers
 * spend those uses, while the hop abilities set flag fields that Update advances frame by frame
 * through lift, glide and landing phases. One AudioSource is shared by the shield, hit-shield and
 * slow-motion sounds, so stopping one stops whatever that source is playing.
 */
using AssemblyCSharp;
using RAPlugin;
using RoadCrossing;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PowerUp : MonoBehaviour
{
	public delegate void hopCounterDelegate();
	/// <summary>
	/// Raised by the HopCounter setter whenever the count is zero after a set.
	/// </summary>
	public event hopCounterDelegate HopEvent;

	/// <summary>
	/// Indices 0, 1 and 2 are the slow-motion start clip, its looping clip and its end clip, as
	/// used by playHeartBeatSound and StopSlowMotion.
	/// </summary>
	public AudioClip[] freezeSound;
	public AudioClip rewindTimeSound;
	public AudioClip iceShieldSound;
	public AudioClip oneHitSound;
	public AudioClip landSlideSound;

	public GameObject SlowMotionPanel;
	public Button slowMotionButton;
	public GameObject gameoverCanvas;
	public GameObject gameMenuCanvas;

	public GameObject TextPanel;
	public Text countDownText;
	public Camera MainCamera;
	public GameObject CameraOrbit;

	public GameObject EarthStormEffect;
	public GameObject SuddenIceFallEffect;

	public GameObject TeleportationEnd;
	public GameObject InvisibleResurection;
	public GameObject WaterEffect;
	public GameObject FlyingEffect;

	public GameObject freezeButton;
	public GameObject iceShieldButton;

	public Sprite[] activeButtonSet;
	/// <summary>
	/// Indices 0, 1 and 2 hold the greyed freeze, ice-shield and ability button sprites.
	/// </summary>
	public Sprite[] deactiveButtonSet;

	public GameObject topMessagePanel;

	public GameObject rewindButton;

	[Header("Tutorial Canvas")]
	[Space(5)]
	public GameObject swimTutorialCanvas;
	public GameObject freeOneHitCanvas;
	public GameObject twoHitFreeCanvas;
	public GameObject tenHopsFreeCanvas;
	public GameObject moveThroughObstacleCanvas;

	[Space(5)]
	[HideInInspector] public Text messageText;
	GameObject playerObj;
	RAPlayer playerScript;
	RAGameController rgGameScript;
	AudioSource audioSrc;

	[HideInInspector]
	public bool isSlowMotion;
	public bool isRewind;

	public bool isIceShieldActivated;
	GameObject shieldEffect;
	public GameObject fiveHitShieldEffect;
	public bool isFiveHitShieldActivated;
	PP_SecurityCamera securityCameraFilterscript;

	// Power Up Details
	Character characterDetails;
	PowerUpDet freezePowderPowerUp;
	PowerUpDet iceShieldPowerUp;

	// Character Names having Swim Ability

	string requiredName;
	public List<string> charactersWithSwimAbility;

	// Character Names having go through obstacle ability
	public List<string> charactersWithGoThroughObstAbility;

	// Character names having one hit free ability
	public List<string> charactersWithOneHitFreeAbility;

	// Character names having two hit free ability
	public List<string> charactersWithTwoHitFreeAbility;

	// Character Having Fly ability
	public List<string> charactersWithFlyAbility;

	// Character Names Having Teleport Ability
	public List<string> charactersWithTeleportAbility;

	// Character Names Having Run Ability
	public List<string> charactersWithRunAbility;

	// Character Names Having Invisible Powers
	public List<string> charactersWithInvisibleAbility;

	// Character Names Having Underground Ability
	public List<string> charactersWithUndergroundAbility;

	// Current hopping Ability
	enum HopAbility { Run, Teleport, Invisible, Fly, Underground, Default }

	/// <summary>
	/// Chosen in setUpAbilities and put back to Default after the ability button fires, so a hop
	/// ability is used at most once until setUpAbilities runs again.
	/// </summary>
	HopAbility currentHoppingAbility = HopAbility.Default;

	public Button AbilityButton;

	public GameObject oneHitShieldEffectObject;
	public bool isOneHitShieldActivated;

	public bool isTwoHitShieldActivated;
	public int noOfTwoHitCounter;

	/// <summary>
	/// Seconds of freeze slow motion left; reduceTimeForSlowMotion decrements it and StopSlowMotion
	/// sets it back to 15.
	/// </summary>
	int timeLeftForSlowMotion = 15;
	public int TimeSpanForSlowMotion = 15;

	bool canCharacterSwim;
	GameObject waterEffect;

	float previousHeight, newHeight;
	bool initialFlyingAnimation;
	bool endingAnimation;
	float finalXDistance;
	Vector3 flyingPos;
	Vector3 finalFlyingPos;
	Quaternion initialAngle;
	Quaternion finalAngle;
	Vector3 finalCameraPos;
	bool isCharacterFly;
	GameObject flyingMagicalEffect;


	bool isCharacterRun;
	bool isCharacterTeleport;
	bool initialScalingBeforeTeleportation;
	bool finalScalingAfterTeleportation;
	/// <summary>
	/// Teleport scale targets. Shrinking aims at 0.01 but hands over below 0.1. Growing aims at 1.1
	/// so the scale actually crosses the threshold of 1 that Update waits for, which a lerp toward
	/// exactly 1 would only approach.
	/// </summary>
	Vector3 initialScale = new Vector3(0.01f, 0.01f, 0.01f);
	Vector3 finalScale = new Vector3(1.1f, 1.1f, 1.1f);

	bool isCharacterInvisible;

	bool isCharacterUnderground;
	float previousUndergroundHeight, newUndergroundHeight;
	bool initialUndergroundAnimation;
	bool endingUndergroundAnimation;
	float finalXUndergroundDistance;
	Vector3 undergroundPos;
	Vector3 finalUndergroundPos;

	bool isCharacterGoingThroughObstacle;

	/// <summary>
	/// Starts at 10 and is read and written through HopCounter.
	/// </summary>
	public int hopCounter = 10;

	public Text TutorialMoveThroughObstacleHeading;
	public Text TutorialFreeHitHeading;
	public Text TutorialTwoFreeHitHeading;
	public Text TutorialTenHopsFreeHeading;
	public Text TutorialSwimTextHeading;

	public Text MoveThroughObstacleText;
	public Text FreeHitText;
	public Text TwoFreeHitText;
	public Text TenHopsFreeText;
	public Text SwimText;

	LocalizationManagerInGamePlay LMIGP;

	private static PowerUp instance = null;

	public static PowerUp Instance
	{
		get
		{
			// The setter body is empty, so assignments are ignored and only Awake sets the
			// reference.
			return instance;
		}
		set
		{
		}

	}

	public int HopCounter
	{
		get
		{
			return hopCounter;
		}
		set
		{
			// Negative values are dropped, so the count stops at zero, but the zero check still
			// runs. Example: from 1, reduceHopCount sets 0 and fires HopEvent; a second call
			// passes -1, keeps 0 and fires it once more.
			if (value >= 0) {
				hopCounter = value;
			}

			if (hopCounter == 0) {
				if (HopEvent != null) {
					HopEvent ();
				}
			}
		}
	}

	public int NoOfTwoHitCounter {
		get {
			return noOfTwoHitCounter;
		}
		set {
			// Setting zero turns the two-hit shield off. ActivateTwoFreeHit writes the field
			// directly, so its value of 2 does not pass through this check.
			noOfTwoHitCounter = value;
			if (noOfTwoHitCounter == 0) {
				DeactivateTwoFreeHit ();
			}
		}
	}

	public bool CanCharacterSwim
	{
		get {
			return canCharacterSwim;
		}
		set {
			canCharacterSwim = value;
		}
	}

	public bool IsCharatcerFlying {
		get {
			return isCharacterFly;
		}
		set {
			isCharacterFly = value;
		}
	}

	public bool IsCharacterRun {
		get {
			return isCharacterRun;
		}
		set {
			isCharacterRun = value;
		}
	}

	public bool IsCharacterTeleporting {
		get {
			return isCharacterTeleport;
		}
		set {
			isCharacterTeleport = value;
		}
	}

	public bool IsCharacterInvisible {
		get
		{
			return isCharacterInvisible;
		}
		set{
			isCharacterInvisible = value;
		}
	}

	public bool IsCharacterUnderground {
		get {
			return isCharacterUnderground;
		}
		set {
			isCharacterUnderground = value;
		}
	}

	public bool IsCharacterGoingThroughObstacle {
		get {
			return isCharacterGoingThroughObstacle;
		}
		set {
			isCharacterGoingThroughObstacle = value;
		}
	}

	private void setUpPower ()
	{
		// Instantiated objects carry a "(Clone)" suffix; stripping it gives the name used for the
		// database lookup and for every ability list match.
		requiredName = playerObj.name.Replace ("(Clone)", string.Empty);

		SQLQuery sql = new SQLQuery ();
		characterDetails = sql.returnCharacterDetail (requiredName);
		// The PowerUpDet values are struct fields of this component, so assigning their members
		// here changes the stored state directly. These messages are the defaults and are replaced
		// only in the zero-cost branch.
		freezePowderPowerUp.powerUpName = "Freeze Powder";
		freezePowderPowerUp.messageToShowWhenUsed = LMIGP.AbilityAlreadyUsedThisPowerup;
		freezePowderPowerUp.messageToShowWhenDeactive = LMIGP.AbilityOnlyOneOfPowerupIsActive;

		iceShieldPowerUp.powerUpName = "Ice Shield";
		iceShieldPowerUp.messageToShowWhenUsed = LMIGP.AbilityAlreadyUsedThisPowerup;
		iceShieldPowerUp.messageToShowWhenDeactive = LMIGP.AbilityOnlyOneOfPowerupIsActive;

		// The cost selects the grant: 0 gives no uses, 89 takes the alternating single-use path,
		// 179 gives one of each, 269 gives three uses split 2 and 1 at random, and 359 gives two
		// of each. Any other cost leaves both power-ups at no uses and inactive, with the default
		// messages.
		int costOfCharacter = characterDetails.getCharacterCost ();

		if (costOfCharacter == 0) {
			freezePowderPowerUp.noOfTimeToUse = 0;
			freezePowderPowerUp.activate = false;

			iceShieldPowerUp.noOfTimeToUse = 0;
			iceShieldPowerUp.activate = false;

			freezePowderPowerUp.messageToShowWhenUsed = LMIGP.AbilityDonotHaveThisPowerUp;
			freezePowderPowerUp.messageToShowWhenDeactive = LMIGP.AbilityDonotHaveThisPowerUp;

			iceShieldPowerUp.messageToShowWhenUsed = LMIGP.AbilityDonotHaveThisPowerUp;
			iceShieldPowerUp.messageToShowWhenDeactive = LMIGP.AbilityDonotHaveThisPowerUp;

		} else if (costOfCharacter == 89) {

		
			specialSetUpCaseForSomeCharacter ();

		} else if (costOfCharacter == 179) {
			freezePowderPowerUp.noOfTimeToUse = 1;
			iceShieldPowerUp.noOfTimeToUse = 1;

			freezePowderPowerUp.activate = true;
			iceShieldPowerUp.activate = true;
		} else if (costOfCharacter == 269) {

			// The int overload of Range excludes the upper bound, so this returns 0 or 1 with
			// equal odds.
			int random = UnityEngine.Random.Range (0, 2);

			if (random == 0) {
				freezePowderPowerUp.noOfTimeToUse = 2;
				iceShieldPowerUp.noOfTimeToUse = 1;
			} else {
				freezePowderPowerUp.noOfTimeToUse = 1;
				iceShieldPowerUp.noOfTimeToUse = 2;
			}
			freezePowderPowerUp.activate = true;
			iceShieldPowerUp.activate = true;
		} else if (costOfCharacter == 359) {
			freezePowderPowerUp.noOfTimeToUse = 2;
			iceShieldPowerUp.noOfTimeToUse = 2;

			freezePowderPowerUp.activate = true;
			iceShieldPowerUp.activate = true;
		}

		// Greys out any button whose power-up is inactive; active buttons keep their inspector
		// sprite until their uses run out.
		if (!freezePowderPowerUp.activate) {
			freezeButton.GetComponent<Image> ().sprite = deactiveButtonSet [0];
		}

		if (!iceShieldPowerUp.activate) {
			iceShieldButton.GetComponent<Image> ().sprite = deactiveButtonSet [1];
		}

	}

	private void specialSetUpCaseForSomeCharacter ()
	{
		// Alternates a single power-up across runs through PlayerPrefs. Counter 0 means draw at
		// random and set the counter to 1. Counter 1 with the same character means give the other
		// power-up than last time and set the counter back to 0. Example for one character: run
		// one draws freeze, run two gets ice shield, run three draws at random again.
		int lastTimePowerupCounter = PlayerPrefs.GetInt ("lastTimePowerupCounter", 0);

		if (lastTimePowerupCounter == 0) {
			int random = UnityEngine.Random.Range (0, 2);

			if (random == 0) {
				freezePowderPowerUp.noOfTimeToUse = 0;
				iceShieldPowerUp.noOfTimeToUse = 1;

				freezePowderPowerUp.activate = false;
				iceShieldPowerUp.activate = true;

				PlayerPrefs.SetString ("lastTimePowerupName", "iceShieldPowerUp");

			} else {
				freezePowderPowerUp.noOfTimeToUse = 1;
				iceShieldPowerUp.noOfTimeToUse = 0;

				freezePowderPowerUp.activate = true;
				iceShieldPowerUp.activate = false;


				PlayerPrefs.SetString ("lastTimePowerupName", "freezePowderPowerUp");

			}
			PlayerPrefs.SetInt("lastTimePowerupCounter", 1);
			PlayerPrefs.SetString ("currentPowerUpCharacter", requiredName);
		} else {
			
			PlayerPrefs.SetInt("lastTimePowerupCounter", 0);
			// A different character while the counter is 1 draws at random and sets the counter to
			// 1 again, so that character's next run alternates from this draw.
			if (requiredName.Equals (PlayerPrefs.GetString ("currentPowerUpCharacter"))) {
				string powerUpName = PlayerPrefs.GetString ("lastTimePowerupName");

				if (powerUpName.Equals ("freezePowderPowerUp")) {
					freezePowderPowerUp.noOfTimeToUse = 0;
					iceShieldPowerUp.noOfTimeToUse = 1;

					freezePowderPowerUp.activate = false;
					iceShieldPowerUp.activate = true;

					PlayerPrefs.SetString ("lastTimePowerupName", "iceShieldPowerUp");

				} else {
					freezePowderPowerUp.noOfTimeToUse = 1;
					iceShieldPowerUp.noOfTimeToUse = 0;

					freezePowderPowerUp.activate = true;
					iceShieldPowerUp.activate = false;


					PlayerPrefs.SetString ("lastTimePowerupName", "freezePowderPowerUp");

				}

			} else {
				int random = UnityEngine.Random.Range (0, 2);

				if (random == 0) {
					freezePowderPowerUp.noOfTimeToUse = 0;
					iceShieldPowerUp.noOfTimeToUse = 1;

					freezePowderPowerUp.activate = false;
					iceShieldPowerUp.activate = true;

					PlayerPrefs.SetString ("lastTimePowerupName", "iceShieldPowerUp");

				} else {
					freezePowderPowerUp.noOfTimeToUse = 1;
					iceShieldPowerUp.noOfTimeToUse = 0;

					freezePowderPowerUp.activate = true;
					iceShieldPowerUp.activate = false;


					PlayerPrefs.SetString ("lastTimePowerupName", "freezePowderPowerUp");

				}
				PlayerPrefs.SetInt("lastTimePowerupCounter", 1);
			}

			PlayerPrefs.SetString ("currentPowerUpCharacter", requiredName);
		}

	}

	// Use this for initialization
	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else {
			// A second instance removes only this component, not its GameObject, so the first
			// PowerUp stays the one Instance returns.
			DestroyImmediate (this);
		}

	}

	void OnDestroy()
	{
		// Only the singleton clears the static reference; the duplicate rejected in Awake leaves it.
		if (instance == this)
			instance = null;
		Destroy (this);
	}

	void Start ()
	{
		// Localization and power setup run on a coroutine that waits one second; until it
		// finishes, LMIGP is null and both power-ups still hold their default values.
		StartCoroutine (initializeLocalization ());
		timeLeftForSlowMotion = 15;
		audioSrc = (AudioSource)gameObject.GetComponent (typeof(AudioSource));
		securityCameraFilterscript = MainCamera.GetComponent<PP_SecurityCamera> ();
	
		rgGameScript = (RAGameController)gameObject.GetComponent (typeof(RAGameController));
		playerObj = rgGameScript.currentPlayerObject;
		playerScript = (RAPlayer)playerObj.GetComponent (typeof(RAPlayer));

		// The ice shield visual is a named child of the player. If that child is missing, Find
		// returns null and this line throws.
		shieldEffect = playerObj.transform.Find ("STATUS_Prisoned").gameObject;
	}

	IEnumerator initializeLocalization ()
	{
		yield return new WaitForSeconds(1);

		// Fetched here rather than in Start, so every LMIGP read in this class depends on this
		// coroutine having reached this point.
		LMIGP = this.GetComponent<LocalizationManagerInGamePlay> ();

		if (messageText != null) {
			messageText.text = LMIGP.AbilityNoSpecialAbility;
		}
		if (TutorialMoveThroughObstacleHeading != null) {
			TutorialMoveThroughObstacleHeading.text = LMIGP.TutorialHeading;
		}
		if (TutorialFreeHitHeading != null) {
			TutorialFreeHitHeading.text = LMIGP.TutorialHeading;
		}

		if (TutorialSwimTextHeading != null) {
			TutorialSwimTextHeading.text = LMIGP.TutorialHeading;
		}
		if (TutorialTenHopsFreeHeading != null) {
			TutorialTenHopsFreeHeading.text = LMIGP.TutorialHeading;
		}

		if (TutorialTwoFreeHitHeading != null) {
			TutorialTwoFreeHitHeading.text = LMIGP.TutorialHeading;
		}


		if (MoveThroughObstacleText != null) {
			MoveThroughObstacleText.text = LMIGP.MoveThroughObstacleText;
		}

		if (FreeHitText != null) {
			FreeHitText.text = LMIGP.FreeHitText;
		}

		if (TwoFreeHitText != null) {
			TwoFreeHitText.text = LMIGP.TwoFreeHitText;
		}

		if (TenHopsFreeText != null) {
			TenHopsFreeText.text = LMIGP.TenHopsFreeHitText;
		}

		if (SwimText != null) {
			SwimText.text = LMIGP.SwimText;
		}


		// Order matters: both setups read LMIGP strings, and setUpAbilities also needs
		// requiredName, which setUpPower sets.
		setUpPower ();
		setUpAbilities ();
	}

	/// <summary>
	/// Runs the movement abilities as flag phases, checked each frame in this order: flying lift,
	/// underground descent, underground glide, the shared forward glide for fly, run, invisible and
	/// teleport, teleport shrink, and teleport regrow. Each lerp covers Time.deltaTime * 5 of the
	/// remaining distance, so targets are approached but never reached, and every phase ends on a
	/// threshold short of its target.
	/// </summary>
	void Update ()
	{
		if (initialFlyingAnimation) {

			if (playerObj != null) {
				playerObj.transform.position = Vector3.Lerp (playerObj.transform.position, flyingPos, Time.deltaTime * 5);
			}

			if (IsCharatcerFlying && playerObj != null) {
				playerObj.transform.rotation = Quaternion.Lerp (playerObj.transform.rotation, initialAngle, Time.deltaTime * 5);
			}

			if (playerObj != null) {
				// The lift aims at y 1.58 but hands over at 1.4, since the lerp never quite
				// reaches 1.58. The glide target is then set 10 units ahead along x at the current
				// height.
				if (playerObj.transform.position.y >= (1.4)) {
					initialFlyingAnimation = false;
					endingAnimation = true;
					finalXDistance = playerObj.transform.position.x + 10;
					finalFlyingPos = new Vector3 (finalXDistance, playerObj.transform.position.y, playerObj.transform.position.z);
					finalCameraPos = new Vector3 (finalXDistance, CameraOrbit.transform.position.y, CameraOrbit.transform.position.z);

					// Keeps the heading's x and y angles and only resets the z tilt that
					// initialAngle added.
					finalAngle = Quaternion.Euler (playerObj.transform.rotation.eulerAngles.x, playerObj.transform.rotation.eulerAngles.y, 0);
				}
			}
		}

		if (playerObj != null && initialUndergroundAnimation) {
			
			playerObj.transform.position = Vector3.Lerp (playerObj.transform.position, undergroundPos, Time.deltaTime * 5);

			// The descent aims at -1.58 and hands over at -1.55, for the same reason as the flying
			// lift.
			if (playerObj.transform.position.y <= (-1.55f)) {
				initialUndergroundAnimation = false;
				endingUndergroundAnimation = true;
				finalXDistance = playerObj.transform.position.x + 10;
				finalUndergroundPos = new Vector3 (finalXDistance, playerObj.transform.position.y, playerObj.transform.position.z);
				finalCameraPos = new Vector3 (finalXDistance, CameraOrbit.transform.position.y, CameraOrbit.transform.position.z);
			}
				
		}

		if (playerObj != null && endingUndergroundAnimation) {
			playerObj.transform.position = Vector3.Lerp (playerObj.transform.position, finalUndergroundPos, Time.deltaTime * 5);
			// The camera rig is lerped from the player's position rather than its own, so it stays
			// on the player while both head for the same x.
			CameraOrbit.transform.position = Vector3.Lerp (playerObj.transform.position, finalCameraPos, Time.deltaTime * 5);

			// The glide ends once x is within 1 unit of the target, about 9 units past the start.
			// The player is then snapped to ground height 0 and given that spot as its new move
			// target.
			if (playerObj.transform.position.x >= (finalXDistance - 1)) {
				endingUndergroundAnimation = false;
				Vector3 temp = new Vector3 (playerObj.transform.position.x, 0, playerObj.transform.position.z);
				DeactivateUnderground ();
				playerScript.setTargetPostion (temp);
				playerObj.transform.position = temp;
			}
		}

		if (playerObj != null && endingAnimation) {
			playerObj.transform.position = Vector3.Lerp (playerObj.transform.position, finalFlyingPos, Time.deltaTime * 5);
			CameraOrbit.transform.position = Vector3.Lerp (playerObj.transform.position, finalCameraPos, Time.deltaTime * 5);

			if (IsCharatcerFlying) {
				playerObj.transform.rotation = Quaternion.Lerp (playerObj.transform.rotation, finalAngle, Time.deltaTime * 5);
			}
			// Same 9-unit ending as the underground glide, and the set flags decide the cleanup.
			// Teleport does not end here but starts regrowing; DeactivateTeleportation runs only
			// once the regrow finishes.
			if (playerObj.transform.position.x >= (finalXDistance - 1)) {
				endingAnimation = false;
				Vector3 temp = new Vector3 (playerObj.transform.position.x, 0, playerObj.transform.position.z);
				playerScript.setTargetPostion (temp);
				if (IsCharatcerFlying) {
					DeactivateFlying ();
				}
				if (IsCharacterTeleporting) {
					finalScalingAfterTeleportation = true;
				}
				if (IsCharacterInvisible) {
					DeactivateInvisible ();
				}
				if (IsCharacterRun) {
					DeactivateRun ();
				}
			}
		}

		if (playerObj != null && initialScalingBeforeTeleportation) {
			playerObj.transform.localScale = Vector3.Lerp (playerObj.transform.localScale, initialScale, 5 * Time.deltaTime);
			// The player glides forward while tiny; the glide starts once the scale is below 0.1.
			if (playerObj.transform.localScale.x < 0.1f) {
				initialScalingBeforeTeleportation = false;
				endingAnimation = true;
				finalXDistance = playerObj.transform.position.x + 10;
				finalFlyingPos = new Vector3 (finalXDistance, playerObj.transform.position.y, playerObj.transform.position.z);
				finalCameraPos = new Vector3 (finalXDistance, CameraOrbit.transform.position.y, CameraOrbit.transform.position.z);
			}
		}

		if (playerObj != null && finalScalingAfterTeleportation) {
			playerObj.transform.localScale = Vector3.Lerp (playerObj.transform.localScale, finalScale, 3 * Time.deltaTime);
			// The phase ends on the first frame the scale reaches 1, so the scale is left at or
			// just above 1 rather than at 1.1.
			if (playerObj.transform.localScale.x >= 1) {
				finalScalingAfterTeleportation = false;
				DeactivateTeleportation ();
			}
		}
	}

	//FREEZE
	public void FreezeButtonClicked ()
	{
		// The checks are independent rather than an else chain. Example with one use: the first
		// click starts slow motion, drops the count to 0 and greys the button; a second click
		// finds the power-up active with zero uses and shows the already-used message.
		if (!freezePowderPowerUp.activate) {
			StartCoroutine (animateMessage (freezePowderPowerUp.messageToShowWhenDeactive));
		}

		if (freezePowderPowerUp.noOfTimeToUse == 0 && freezePowderPowerUp.activate) {
			StartCoroutine (animateMessage (freezePowderPowerUp.messageToShowWhenUsed));
		}

		if (freezePowderPowerUp.noOfTimeToUse > 0) {
			// Slow motion itself is announced through EventManager; this class handles only the
			// timer, the sound and the overlay.
			EventManager.Instance.PostNotification (EVENT_TYPE.SLOW_MOTION, this, null);
			isSlowMotion = true;
			StartSlowMotionTimer ();
			freezePowderPowerUp.noOfTimeToUse = freezePowderPowerUp.noOfTimeToUse - 1;
		}

		if (freezePowderPowerUp.noOfTimeToUse == 0) {
			freezeButton.GetComponent<Image> ().sprite = deactiveButtonSet [0];
		}
	}

	//ICE SHIELD
	public void IceShieldButtonClicked ()
	{
		// Same message and spending rules as FreezeButtonClicked, but for the shield and its
		// sprite at index 1.
		if (!iceShieldPowerUp.activate) {
			StartCoroutine (animateMessage (iceShieldPowerUp.messageToShowWhenDeactive));
		}

		if (iceShieldPowerUp.noOfTimeToUse == 0 && iceShieldPowerUp.activate) {
			StartCoroutine (animateMessage (iceShieldPowerUp.messageToShowWhenUsed));
		}

		if (iceShieldPowerUp.noOfTimeToUse > 0) {
			IceShieldActivate ();
			iceShieldPowerUp.noOfTimeToUse = iceShieldPowerUp.noOfTimeToUse - 1;
		}

		if (iceShieldPowerUp.noOfTimeToUse == 0) {
			iceShieldButton.GetComponent<Image> ().sprite = deactiveButtonSet [1];
		}
	}

	IEnumerator animateMessage (string message)
	{
		// Waits for the end of the frame, then animates the panel in only if it is hidden. A
		// message arriving while the panel is shown just replaces the text.
		yield return new WaitForEndOfFrame ();
		if (topMessagePanel != null && topMessagePanel.activeSelf == false) {
			topMessagePanel.SetActive (true);
			topMessagePanel.GetComponent<Animation> ().Play ("TopIn");
		}

		if (messageText != null) {
			messageText.text = message;
		}

		// The message shows for 3.5 seconds, then gets 0.4 seconds for TopOut before the panel is
		// deactivated. WaitForSeconds uses scaled time, so these pauses do not advance while
		// Time.timeScale is 0.
		yield return new WaitForSeconds (3.5f);
		if (topMessagePanel != null && topMessagePanel.activeSelf == true) {
			topMessagePanel.GetComponent<Animation> ().Play ("TopOut");
		}

		yield return new WaitForSeconds (0.4f);

		if (topMessagePanel != null) {
			topMessagePanel.SetActive (false);
		}
	}

	//***************************************FROZEN MOTION POWER UP
	public void StartSlowMotionTimer ()
	{
		slowMotionButton.interactable = false;
		// reduceTimeForSlowMotion first runs after 0.1 seconds and then every second, so the
		// 15-second count reaches 0 about 14.1 seconds after the click. The coroutine is started
		// by name so that StopSlowMotion can stop it by name.
		InvokeRepeating ("reduceTimeForSlowMotion", 0.1f, 1.0f);

		StartCoroutine ("playHeartBeatSound");
	}

	public void rewindTime ()
	{
		// Freezes the game at timeScale 0 and asks listeners to rewind the player's position. The
		// Untagged tag means the player is not found by the "Player" tag until ResumeGame restores
		// it.
		rgGameScript.StartCoroutine ("disableTouchScript");
		rewindButton.SetActive (false);
		playerObj.tag = "Untagged";
		securityCameraFilterscript.enabled = true;
		audioSrc.PlayOneShot (rewindTimeSound);
		isRewind = true;
		gameoverCanvas.SetActive (false);
		Time.timeScale = 0.0f;
		EventManager.Instance.PostNotification (EVENT_TYPE.REWIND_POSITION, this, null);

		//*** HIDE BANNER HIGHSCORE & GAME OVER PANEL 
		GetComponent<BannerController>().HideBanner();     // HIDE BANNER
		StartCoroutine ("ResumeGame");
		
	}


	public void IceShieldActivate ()
	{
		// Shares audioSrc with the other power-ups: this replaces the source's clip and loop
		// setting, and DeactivateIceShield stops whatever that source is playing.
		audioSrc.clip = iceShieldSound;
		audioSrc.loop = true;
		audioSrc.Play ();
		isIceShieldActivated = true;
		shieldEffect.SetActive (true);
	}

	public void DeactivateIceShield ()
	{
		audioSrc.Stop ();
		isIceShieldActivated = false;
		shieldEffect.SetActive (false);
	}

	public void showMessage ()
	{
		// Replays the text currently in messageText, which is whichever ability message
		// setUpAbilities or a later animateMessage left there.
		StartCoroutine (animateMessage (messageText.text));
	}

	public void setUpAbilities ()
	{
		// swim ability
		foreach (string value in charactersWithSwimAbility) {
			if (value.Equals (requiredName)) {
				if (messageText != null) {
					messageText.text = LMIGP.AbilitySwimActive;
				}
				ActivateSwimming ();
				break;
			}
		}

		// move through obstacle
		foreach (string value in charactersWithGoThroughObstAbility) {
			if (value.Equals (requiredName)) {
				if (messageText != null) {
					messageText.text = LMIGP.AbilityToGoThroughObstacle;
				}
				ActivateMoveThroughObstacle ();
				break;
			}
		}

		//One hit free ability
		foreach (string value in charactersWithOneHitFreeAbility) {
			if (value.Equals (requiredName)) {
				if (messageText != null) {
					messageText.text = LMIGP.AbilitySurviveFirstHit;
				}
				ActivateOneFreeHit ();
				break;
			}
		}

		//two hit free ability
		foreach (string value in charactersWithTwoHitFreeAbility) {
			if (value.Equals (requiredName)) {
				if (messageText != null) {
					messageText.text = LMIGP.AbilitySurviveTwoHits;
				}
				ActivateTwoFreeHit ();
				break;
			}
		}

		//10 Hops free
		currentHoppingAbility = HopAbility.Default;
		print ("current hopping ability " + currentHoppingAbility + " requiredName " + requiredName);
		foreach (string value in charactersWithRunAbility) {

			if (value.Equals (requiredName)) {
				currentHoppingAbility = HopAbility.Run;
				return;

			}
		}

		foreach (string value in charactersWithTeleportAbility) {

			if (value.Equals (requiredName)) {
				currentHoppingAbility = HopAbility.Teleport;
				return;
			}
		}

		foreach (string value in charactersWithTeleportAbility) {
			if (value.Equals (requiredName)) {
				currentHoppingAbility = HopAbility.Teleport;
				return;
			}
		}

		foreach (string value in charactersWithFlyAbility) {

			if (value.Equals (requiredName)) {
				currentHoppingAbility = HopAbility.Fly;
				// Parents the flying effect to the player at its origin so it travels with the
				// player; DeactivateFlying later only deactivates it.
				FlyingEffect.transform.parent = playerObj.transform;
				FlyingEffect.transform.localPosition = Vector3.zero;
				return;
			}
		}

		foreach (string value in charactersWithInvisibleAbility) {
			if (value.Equals (requiredName)) {
				currentHoppingAbility = HopAbility.Invisible;
				return;
			}
		}

		foreach (string value in charactersWithUndergroundAbility) {
			if (value.Equals (requiredName)) {
				currentHoppingAbility = HopAbility.Underground;
				return;
			}
		}
		// Nothing specail ability
		if (currentHoppingAbility == HopAbility.Default) {
			AbilityButton.GetComponent<Image> ().sprite = deactiveButtonSet[2];
		}
	}


	void OnAbilityButtonClicked ()
	{
		// Each ability fires once: the state returns to Default after activation, and the button
		// is greyed whatever the outcome.
		switch (currentHoppingAbility) {
		case HopAbility.Fly:
			ActivateFlying ();
			currentHoppingAbility = HopAbility.Default;
			break;
		case HopAbility.Invisible:
			ActivateInvisible ();
			currentHoppingAbility = HopAbility.Default;
			break;
		case HopAbility.Run:
			ActivateRun ();
			currentHoppingAbility = HopAbility.Default;
			break;
		case HopAbility.Teleport:
			ActivateTeleportation ();
			currentHoppingAbility = HopAbility.Default;
			break;
		case HopAbility.Underground:
			ActivateUnderground ();
			currentHoppingAbility = HopAbility.Default;
			break;
		case HopAbility.Default:
			StartCoroutine (animateMessage (LMIGP.AbilityCurrentlyNotAvailable));
			break;
		}

		AbilityButton.GetComponent<Image> ().sprite = deactiveButtonSet[2];
	}

	//Free One Hit
	public void ActivateOneFreeHit ()
	{
		audioSrc.clip = oneHitSound;
		audioSrc.loop = true;
		audioSrc.Play ();
		// The effect is placed at world height -0.4 under the player and then parented, so it
		// keeps that offset as the player moves.
		oneHitShieldEffectObject.transform.position = new Vector3 (playerObj.transform.position.x, -0.4f, playerObj.transform.position.z);
		oneHitShieldEffectObject.transform.parent = playerObj.transform;
		oneHitShieldEffectObject.SetActive (true);
		isOneHitShieldActivated = true;
	}

	public void DeactivateOneFreeHit ()
	{
		audioSrc.Stop ();
		isOneHitShieldActivated = false;
		oneHitShieldEffectObject.SetActive (false);
	}

	//Free Two Hit
	public void ActivateTwoFreeHit ()
	{
		audioSrc.clip = oneHitSound;
		audioSrc.loop = true;
		audioSrc.Play ();
		oneHitShieldEffectObject.transform.position = new Vector3 (playerObj.transform.position.x, -0.4f, playerObj.transform.position.z);
		oneHitShieldEffectObject.transform.parent = playerObj.transform;
		oneHitShieldEffectObject.SetActive (true);
		isTwoHitShieldActivated = true;
		// Written to the field rather than the NoOfTwoHitCounter property. Later decrements
		// through the property end the shield when the count reaches 0.
		noOfTwoHitCounter = 2;
	}

	public void DeactivateTwoFreeHit ()
	{
		audioSrc.Stop ();
		isTwoHitShieldActivated = false;
		oneHitShieldEffectObject.SetActive (false);
	}

	//Swim
	public void ActivateSwimming ()
	{
		// Each call creates a new water effect, and DeactivateSwimming destroys only the most
		// recent one.
		waterEffect = Instantiate (WaterEffect, playerObj.transform.position, Quaternion.identity) as GameObject;
		waterEffect.transform.parent = playerObj.transform;
		CanCharacterSwim = true;
	}

	public void DeactivateSwimming ()
	{
		CanCharacterSwim = false;
		Destroy (waterEffect.gameObject);
	}

	//Fly
	public void ActivateFlying ()
	{
		StartCoroutine ("initiateFlying");
	}

	IEnumerator initiateFlying ()
	{
		// The flag is set at once, but the lift targets are computed after the end of the frame;
		// Update starts the lift only when initialFlyingAnimation becomes true.
		IsCharatcerFlying = true;
		yield return new WaitForEndOfFrame ();
		// 1.58 is the lift height; Update hands over to the glide at 1.4.
		flyingPos = new Vector3 (playerObj.transform.position.x, 1.58f, playerObj.transform.position.z);
		// The 335-degree z roll is the tilt used during flight, on the player's own x and y
		// angles.
		initialAngle = Quaternion.Euler (playerObj.transform.rotation.eulerAngles.x, playerObj.transform.rotation.eulerAngles.y, 335);
		initialFlyingAnimation = true;
	}

	public void DeactivateFlying ()
	{
		IsCharatcerFlying = false;
		// The flying effect stays visible for 5 more seconds, measured in scaled time.
		StartCoroutine ("stopFlyingAnimation");
	}

	IEnumerator stopFlyingAnimation ()
	{
		yield return new WaitForSeconds (5);
		FlyingEffect.SetActive (false);
	}

	//Run
	public void ActivateRun ()
	{
		// Run skips any lift and goes straight into the forward glide of 10 units along x. Update
		// ends it about 9 units on, where DeactivateRun restores the Player tag.
		IsCharacterRun = true;
		playerObj.tag = "Untagged";
		endingAnimation = true;
		finalXDistance = playerObj.transform.position.x + 10;
		finalFlyingPos = new Vector3 (finalXDistance, playerObj.transform.position.y, playerObj.transform.position.z);
		finalCameraPos = new Vector3 (finalXDistance, CameraOrbit.transform.position.y, CameraOrbit.transform.position.z);
	}

	public void DeactivateRun ()
	{
		IsCharacterRun = false;
		playerObj.tag = "Player";
	}

	//Teleport
	public void ActivateTeleportation ()
	{
		// Teleport begins with the shrink phase in Update; the forward glide and the regrow follow
		// from there.
		playerObj.tag = "Untagged";
		IsCharacterTeleporting = true;
		initialScalingBeforeTeleportation = true;
	}

	public void DeactivateTeleportation ()
	{
		playerObj.tag = "Player";
		IsCharacterTeleporting = false;	
	}

	//Invisible
	public void ActivateInvisible ()
	{
		IsCharacterInvisible = true;
		// Near-zero scale hides the player during the glide. DeactivateInvisible restores scale 1
		// and spawns the reappear effect at the landing spot.
		playerObj.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
		playerObj.tag = "Untagged";
		endingAnimation = true;
		finalXDistance = playerObj.transform.position.x + 10;
		finalFlyingPos = new Vector3 (finalXDistance, playerObj.transform.position.y, playerObj.transform.position.z);
		finalCameraPos = new Vector3 (finalXDistance, CameraOrbit.transform.position.y, CameraOrbit.transform.position.z);
	}

	public void DeactivateInvisible ()
	{
		Instantiate (InvisibleResurection, playerObj.transform.position, Quaternion.identity);
		playerObj.tag = "Player";
		playerObj.transform.localScale = Vector3.one;
		IsCharacterInvisible = false;
	}

	//Underground
	public void ActivateUnderground ()
	{
		playerObj.tag = "Untagged";
		Instantiate (EarthStormEffect, playerObj.transform.position, Quaternion.identity);
		IsCharacterUnderground = true;
		// The descent target. Update switches to the underground glide at -1.55 and calls
		// DeactivateUnderground when the glide ends.
		undergroundPos = new Vector3 (playerObj.transform.position.x, -1.58f, playerObj.transform.position.z);
		initialUndergroundAnimation = true;
		audioSrc.PlayOneShot (landSlideSound, 1.0f);
	}

	public void DeactivateUnderground ()
	{
		playerObj.tag = "Player";
		// The same earth effect, spawned flipped 180 degrees about x at ground height, marks the
		// exit.
		Quaternion tempRotation = Quaternion.Euler (180, 0, 0);
		Vector3 tempPos = new Vector3 (playerObj.transform.position.x, 0, playerObj.transform.position.z);
		Instantiate (EarthStormEffect, tempPos, tempRotation);
		IsCharacterUnderground = false;
	}

	//Move Through Obstacle
	public void ActivateMoveThroughObstacle ()
	{
		IsCharacterGoingThroughObstacle = true;
	}

	public void DeactivateMoveThroughObstacle ()
	{
		IsCharacterGoingThroughObstacle = false;
	}

	IEnumerator playHeartBeatSound ()
	{

		// Shows the overlay at 0.8 alpha, plays the first clip once, waits for its length, then
		// loops the second clip until StopSlowMotion stops the source.
		SlowMotionPanel.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.8f);
		audioSrc.clip = freezeSound [0];
		audioSrc.Play ();
		yield return new WaitForSeconds (audioSrc.clip.length);
		audioSrc.clip = freezeSound [1];
		audioSrc.loop = true;
		audioSrc.Play ();
	}

	public void StopSlowMotion ()
	{
		SlowMotionPanel.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		// Stopping by name works because StartSlowMotionTimer started this coroutine by name. The
		// third clip then plays once as the end sound, and the countdown resets to 15 for the next
		// use.
		StopCoroutine ("playHeartBeatSound");
		audioSrc.Stop ();
		audioSrc.PlayOneShot (freezeSound [2]);
		CancelInvoke ("reduceTimeForSlowMotion");
		timeLeftForSlowMotion = 15;
		slowMotionButton.interactable = true;
	}

	//*********************************Time Left for Slow Motion
	public int TimeLeftForSlowMotion ()
	{
		return timeLeftForSlowMotion;
	}

	void reduceTimeForSlowMotion ()
	{
		timeLeftForSlowMotion--;
		// Clamps at 0 and ends slow motion; starting from 15, this happens on the fifteenth tick.
		if (timeLeftForSlowMotion <= 0) {
			timeLeftForSlowMotion = 0;
			StopSlowMotion ();
		}
	}

	void HopCountStatus ()
	{
		// Cuts a flight short: both flight phases are cleared, and the player drops straight to
		// ground height with an ice-fall effect. For a run, only the flag and tag are reset;
		// endingAnimation stays set, so the glide carries on.
		if (IsCharatcerFlying) {

			DeactivateFlying ();
			initialFlyingAnimation = false;
			endingAnimation = false;
			Vector3 temp = new Vector3 (playerObj.transform.position.x, 0, playerObj.transform.position.z);
			playerScript.setTargetPostion (temp);
			playerObj.transform.position = temp;
			Instantiate (SuddenIceFallEffect, playerObj.transform.position, Quaternion.identity);
		}

		if (IsCharacterRun) {
			DeactivateRun ();
		}
	}

	public void reduceHopCount ()
	{
		// Goes through the property, so the count stops at 0 and HopEvent fires on each call once
		// the count gets there.
		HopCounter = HopCounter - 1;
	}

	//**********************************More than 1 seconds using Real Delta Time**********************************
	public static class CoroutineUtil
	{
		public static IEnumerator WaitForRealSeconds (float time)
		{
			// Measures time with realtimeSinceStartup, which ignores Time.timeScale, so it still
			// finishes while the game is paused at timeScale 0, where WaitForSeconds would not.
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + time) {
				yield return null;
			}
		}
	}

	//For Resuming Game After Rewinding....
	IEnumerator ResumeGame ()
	{
		// Timeline after rewindTime: 6 real seconds, then the countdown 3, 2, 1 one real second
		// apart, with the Player tag restored at 3. Only after 1 does timeScale return to 1 and
		// touch input get re-enabled, 9 seconds in all.
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (6f));
		if (gameMenuCanvas != null) {
			gameMenuCanvas.GetComponent<CPanel> ().SetActive (true);
		}
		if (TextPanel != null) {
			TextPanel.SetActive (true);
		}
		securityCameraFilterscript.enabled = false;
		if (countDownText != null) {
			countDownText.text = "3";
		}
		playerObj.tag = "Player";
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f));
		if (countDownText != null) {
			countDownText.text = "2";
		}
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f));
		if (countDownText != null) {
			countDownText.text = "1";
		}
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f));
		playerScript.checkPosition ();   //***. moving back to target position
		if (TextPanel != null) {
			TextPanel.SetActive (false);
		}
		Time.timeScale = 1.0f;
		isRewind = false;
		if (rgGameScript != null) {
			rgGameScript.StartCoroutine ("enableTouchScript");
		}
	}

	//*************************************** IN GAME TUTORIAL STUFF ***************

	public void showTutorial ()
	{
		// The tutorials form a chain in fixed order: swim, move through obstacle, one free hit,
		// two free hits, then hop ability. The first active ability shows its canvas; if none is
		// active, the game is resumed directly.
		showSwimAbilityIfPresent ();
	}

	public void showSwimAbilityIfPresent ()
	{
		if (CanCharacterSwim) {
			swimTutorialCanvas.SetActive (true);
		} else {
			showMoveThroughObjectTutorial ();
		}
	}

	public void showMoveThroughObjectTutorial ()
	{
		if (IsCharacterGoingThroughObstacle) {
			moveThroughObstacleCanvas.SetActive (true);
		} else {
			showFreeOneHitTutorial ();
		}
	}

	public void showFreeOneHitTutorial ()
	{
		if (isOneHitShieldActivated) {
			freeOneHitCanvas.SetActive (true);
		} else {
			twoHitFreeTutorial ();
		}
	}

	public void twoHitFreeTutorial ()
	{
		if (isTwoHitShieldActivated) {
			twoHitFreeCanvas.SetActive (true);
		} else {
			FreeHopsTutorial ();
		}
	}

	public void FreeHopsTutorial ()
	{
		print ("current ability " + currentHoppingAbility);
		// Default means no hop ability is left, which includes one already spent with the ability
		// button.
		if (currentHoppingAbility.Equals (HopAbility.Default)) {
			resumeGameAfterPowerUpTutorial ();
		} else {
			tenHopsFreeCanvas.SetActive (true);
		}
	}

	public void resumeGameAfterPowerUpTutorial ()
	{
		// SendMessage calls TapToPlayScreen by name on the game controller's GameObject.
		rgGameScript.SendMessage ("TapToPlayScreen");
	}

	/// <summary>
	/// State for one power-up: remaining uses, whether the character has it at all, and the two
	/// messages its button shows when inactive or when spent.
	/// </summary>
	struct PowerUpDet
	{
		public string powerUpName;
		public int noOfTimeToUse;
		public string messageToShowWhenDeactive;
		public string messageToShowWhenUsed;
		public bool activate;
	}

}
