/*
 * Decides which promotional banner to show after a run and handles taps on it. Awake starts
 * coroutines that load characters through SQLQuery and pick three random inactive ones for the
 * try-once buttons. A second later they fill in localized text and, when the player borrowed a
 * character for one life, the buy banner. showBanner then chooses among the buy banner, the
 * character banner and three mini-banner slots, using PlayerPrefs counters (coins, hops, deaths,
 * stored dates) plus random rolls; the sprite placed in each slot later tells OnBannerClicked
 * which action to run. Dates are stored as DateTime.ToString text and read back with
 * DateTime.Parse or Convert.ToDateTime.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;

public class BannerController : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs keys for the last daily-gift claim time and the time the next gift becomes due,
	/// which is the claim time plus one day.
	/// </summary>
	private const string FIRST_STARTING_DATE_TIME = "firstStartingDateTime";
	private const string SECOND_STARTING_DATE_TIME = "secondStartingDateTime";

	// Reference to variables
	public GameObject CharacterBanner;
	/// <summary>
	/// Its children are the mini-banner slots; the code indexes slots 0, 1 and 2, so it needs at
	/// least three children.
	/// </summary>
	public GameObject MiniBannerHolder;
	public GameObject BuyCharacterBanner;
	public Text TryAnyOnceText;
	public Sprite wheelOfFortuneSprite;
	public Sprite shareSprite;
	public Sprite giftAvailableSprite;
	public Sprite giftUnavailableSprite;
	public Sprite videoAdSprite;
	public Sprite rateUsSprite;
	public Sprite facebookSprite;
	/// <summary>
	/// Background sprites for the slots; showBanner assigns one per child by index, so it needs at
	/// least as many entries as MiniBannerHolder has children.
	/// </summary>
	public List<Sprite> bannerColorSprite;

	public GameObject surpriseButton;
	public GameObject dailyLoginCanvas, MainMenuCavas;
	public GameObject TextToDisplay;
	public GameObject particleEffect, gameCanvas;

	public Button Button1, Button2, Button3;
	/// <summary>
	/// Character sprites looked up by name; a sprite's name must equal the character name from the
	/// database for setImageToButton to find it.
	/// </summary>
	public List<Sprite> characterList;

	public Button lockCharacterBtn;

	public Text lockedCharacterCost;

	// End Ref to variables

	internal List<Sprite> internalBannerColor;
	internal int totalCoins, totalHops;

	internal List<GameObject> miniBannerSubList;

	/// <summary>
	/// getDailyLoginStatus sets secondStartingDate and currentDate, and showFirstMiniBanner's
	/// countdown reads them, so that call has to come first.
	/// </summary>
	private DateTime firstStartingDate, secondStartingDate, currentDate;

	/// <summary>
	/// Name of a character granted for one life, or "DEFAULT" when there is none; Awake reads it
	/// before showBanner resets the stored value.
	/// </summary>
	internal string lockedCharacterName;

	// DB Conn
	SQLQuery sqlQueryObj;

	// Character List
	private Dictionary<string,Character> characterDict;
	/// <summary>
	/// Names of three inactive characters chosen at random, kept in pick order.
	/// </summary>
	private List<string> lockedCharacterList;

	private int hopCount;

	private LocalizationManagerInGamePlay LMIGP;
	private FyberVideoAdController fyberController;

	/// <summary>
	/// initializeCharacterBanner finishes at the end of the first frame, while
	/// initializeLocalization waits a full second, so characterDict is normally filled before
	/// initializeBuyCharacterBanner iterates it.
	/// </summary>
	void Awake()
	{
		StartCoroutine ("initializeCharacterBanner");
		lockedCharacterName = PlayerPrefs.GetString ("CharacterForOneLife", "DEFAULT");
		StartCoroutine (initializeLocalization ());
	}

	void Start()
	{
		// Initialize Banner
		MiniBannerHolder.SetActive (false);

		totalCoins = PlayerPrefs.GetInt ("Coins", 0);
		totalHops = PlayerPrefs.GetInt ("Hops", 0);

		miniBannerSubList = new List<GameObject> ();

		// Caches the slots in child order, inactive children included.
		foreach (Transform child in MiniBannerHolder.transform) {
			miniBannerSubList.Add(child.gameObject);
		}

		// Copy of the inspector list; showBanner later replaces it with the shuffled list itself.
		internalBannerColor = new List<Sprite> ();
		foreach (Sprite s in bannerColorSprite) {
			internalBannerColor.Add (s);
		}

		// Getting reference to other controller
		GameObject fyber = GameObject.Find ("GameController");
		// Needs a scene object named GameController that carries a FyberVideoAdController;
		// isShowVideoAd reads its isOfferAvailable flag.
		fyberController = fyber.GetComponent<FyberVideoAdController> ();

	}

	private IEnumerator initializeLocalization()
	{
		yield return new WaitForSeconds (1f);
		// LMIGP is set only after the one-second wait, and every method that reads LMIGP strings
		// depends on it being set by then.
		LMIGP = GetComponent<LocalizationManagerInGamePlay>();
		if(TryAnyOnceText != null)
		{
			TryAnyOnceText.text = LMIGP.TryOneForOnce;
		}
		// Only a borrowed one-life character gets the buy banner prepared.
		if (!lockedCharacterName.Equals ("DEFAULT")) {
			StartCoroutine ("initializeBuyCharacterBanner");
		}
	}

	private IEnumerator initializeCharacterBanner()
	{

		yield return new WaitForEndOfFrame ();

		//DB Conn
		sqlQueryObj = new SQLQuery ();

		characterDict = new Dictionary<string, Character> ();
		// The query's dictionary replaces the empty one created above.
		characterDict = sqlQueryObj.returnCharacterList ();

		createLockedCharacterList ();
	}

	private IEnumerator initiateBanner(){
		// Waits 0.9 seconds, then chooses and shows the banners.
		yield return new WaitForSeconds (0.9f);
		showBanner ();
	}

	private IEnumerator initializeBuyCharacterBanner()
	{
		yield return new WaitForEndOfFrame ();

		setImageToButton (lockCharacterBtn, lockedCharacterName);

		int charCost = 0;

		// Linear search by character name; charCost stays 0 if no character matches.
		foreach(KeyValuePair<string, Character> entry in characterDict) {

			Character tempChar = entry.Value;

			if (tempChar.getCharacterName ().Equals (lockedCharacterName)) {
				charCost = tempChar.getCharacterCost ();
				break;
			}

		}

		// Only the four listed cost values get a price label. Any other cost, or 0 when the name
		// was not found, leaves the text as it was. Example: a cost of 179 yields the TapToGet
		// text followed by " (€ 1.79)".
		if (charCost != 0 && lockedCharacterCost != null) {

			if (charCost == 89) {
				lockedCharacterCost.text = LMIGP.TapToGet + " (€ 0.89)";
			} else if (charCost == 179) {
				lockedCharacterCost.text = LMIGP.TapToGet + " (€ 1.79)";
			} else if (charCost == 269) {
				lockedCharacterCost.text = LMIGP.TapToGet + " (€ 2.69)";
			} else if (charCost == 359) {
				lockedCharacterCost.text = LMIGP.TapToGet + " (€ 3.59)";
			}
		}
	}

	private void OnBuyButtonClicked()
	{
		BuyCharacterBanner.SetActive (false);
		InAppPuchase iapController = gameObject.GetComponent<InAppPuchase> ();
		// SendMessage calls buyCharacterInApp by name on the components of this GameObject and
		// passes the borrowed character's name.
		iapController.SendMessage ("buyCharacterInApp",lockedCharacterName);
	}

	private void createLockedCharacterList()
	{
		lockedCharacterList = new List<string> ();
		List<Character> tempCharList = new List<Character> ();

		foreach(KeyValuePair<string, Character> entry in characterDict) {

			Character tempChar = entry.Value;
			// A character whose active flag is "N" counts as locked.
			if (tempChar.getIsCharacterActive ().Equals ("N")) {
				tempCharList.Add (tempChar);
			}
		}

		// Picks three distinct names by removing each pick from the pool. It needs at least three
		// locked characters: with fewer, Random.Range(0, 0) returns 0 and indexing the empty list
		// throws ArgumentOutOfRangeException.
		for (int i = 0; i < 3; i++) {
			int randomNumber = UnityEngine.Random.Range(0, tempCharList.Count);
			lockedCharacterList.Add (tempCharList [randomNumber].getCharacterName ());
			tempCharList.RemoveAt (randomNumber);
		}

		setImageToButton (Button1, lockedCharacterList [1]);
		setImageToButton (Button2, lockedCharacterList [0]);
		setImageToButton (Button3, lockedCharacterList [2]);
	}

	private void setImageToButton(Button btn,string spriteName)
	{

		// Stops at the first sprite whose name equals spriteName; with no match the button keeps
		// its current image. overrideSprite changes what is displayed without replacing
		// Image.sprite.
		foreach (Sprite charSprite in characterList) {
			if (spriteName.Equals (charSprite.name)) {
				if ((btn != null) && (spriteName != null)) {
					btn.GetComponent<Image> ().overrideSprite = charSprite;
					break;
				}
			}
		
		}
	}

	/// <summary>
	/// Numbers 1 to 3 select lockedCharacterList entries by position (1 is index 0), and any other
	/// number stores "DEFAULT". The choice is saved under CharacterForOneLife, IsLoadMenu is set to
	/// 0, and the PreLoader scene is loaded.
	/// </summary>
	public void reloadGameWithCharacterNumber(int no)
	{
		string character = "DEFAULT";
		switch (no) {
		case 1:
			character = lockedCharacterList [0];
			break;
		case 2:
			character = lockedCharacterList [1];
			break;
		case 3:
			character = lockedCharacterList [2];
			break;
		}
		PlayerPrefs.SetString ("CharacterForOneLife", character);

		PlayerPrefs.SetInt ("IsLoadMenu", 0);
		Application.LoadLevel ("PreLoader");
	}

	public void HideBanner(){
		MiniBannerHolder.SetActive (false);
		CharacterBanner.SetActive (false);
	}

	private void showBanner(){
		MiniBannerHolder.SetActive (false);
		CharacterBanner.SetActive (false);

		// Rebuilds the slot list and creates the shared rng, which Shuffle needs to be non-null.
		miniBannerSubList = new List<GameObject> ();
		rng = new System.Random ();
		// Shuffle reorders bannerColorSprite in place and returns that same list, so
		// internalBannerColor and bannerColorSprite become one object.
		internalBannerColor = Shuffle (bannerColorSprite);

		int i = 0;
		foreach (Transform child in MiniBannerHolder.transform) {
			if (child.gameObject != null) {
				child.gameObject.GetComponent<Image> ().sprite = internalBannerColor [i];
				miniBannerSubList.Add (child.gameObject);
				i++;
			}
		}

		// A borrowed character's run is over, so the stored name goes back to "DEFAULT" and the
		// buy banner replaces the other banners. The lockedCharacterName field keeps its value for
		// the purchase flow.
		if (!lockedCharacterName.Equals ("DEFAULT")) {
			PlayerPrefs.SetString ("CharacterForOneLife", "DEFAULT");
			MiniBannerHolder.SetActive (false);
			BuyCharacterBanner.SetActive (true);
		} else {
			// With 50 or more coins or 300 or more hops, the mini banners always show. Otherwise
			// they also show when TOTAL_DEATH is a multiple of 3. If not, Random.Range(0, 5)
			// yields 0 to 4, and 0 or 1 (two chances in five) shows the character banner instead.
			if (getCoinAndHopsStatus() == true) {
				MiniBannerHolder.SetActive (true);
				showSubMiniBanner ();
			} else {
				int randNumber = UnityEngine.Random.Range (0, 5);
				int totalDeath = PlayerPrefs.GetInt ("TOTAL_DEATH");

				if (totalDeath % 3 == 0) {
					MiniBannerHolder.SetActive (true);
					showSubMiniBanner ();
				} else {
					if (randNumber < 2) {
						CharacterBanner.SetActive (true);
						MiniBannerHolder.SetActive (false);
					} else {
						MiniBannerHolder.SetActive (true);
						showSubMiniBanner ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Created by showBanner; Shuffle reads it without checking for null.
	/// </summary>
	private static System.Random rng;

	/// <summary>
	/// Fisher–Yates shuffle: n walks down from the last index to 1, and each position swaps with a
	/// random index from 0 to n inclusive, changing the given list itself. With 3 items, n=2 swaps
	/// with k in 0..2, then n=1 with k in 0..1. The result is the same list cast with as, which
	/// gives null for an IList that is not a List&lt;Sprite&gt;.
	/// </summary>
	public static List<Sprite> Shuffle<T>(IList<T> list) 
	{
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = rng.Next (n + 1);
			T value = list [k];
			list [k] = list [n];
			list [n] = value;
		}

		return list as List<Sprite>;
	}

	private void showSubMiniBanner()
	{
		MiniBannerHolder.SetActive (true);
		showFirstMiniBanner ();
		showSecondMiniBanner ();
		showThirdBanner ();
	}

	private void updateHopCounter(string counter)
	{
		// int.Parse throws FormatException for non-numeric text. The stored count is capped at
		// 300, the same cap that getHopsStatus and the banners use.
		hopCount = int.Parse (counter);

		if (hopCount >= 300) {
			hopCount = 300;
		}
		PlayerPrefs.SetInt ("Hops",hopCount);
	}

	private void showFirstMiniBanner()
	{
		// Expects the slot to have a child named Button, which has a child named Text;
		// Transform.Find returns null otherwise, and .gameObject then throws.
		GameObject innerButton = miniBannerSubList [0].transform.Find ("Button").gameObject;
		GameObject innerButtonText = innerButton.transform.Find("Text").gameObject;

		// Priority order: 50 or more coins offers the wheel, otherwise a due daily gift offers the
		// gift. getDailyLoginStatus also refreshes currentDate and secondStartingDate, which the
		// countdown below uses.
		if (getCoinStatus () == true) {
			innerButton.GetComponent<Image> ().sprite = wheelOfFortuneSprite;
			innerButtonText.GetComponent<Text> ().text = LMIGP.BannerNewCharacter;
		} else if (getDailyLoginStatus () == true) {
			innerButton.GetComponent<Image> ().sprite = giftAvailableSprite;
			innerButtonText.GetComponent<Text> ().text = LMIGP.BannerGetFreeGifts;
		} else {
			// Random.Range(0, 3) yields 0, 1 or 2. One time in three the slot shows how many coins
			// are still needed; otherwise it shows a disabled countdown to the next daily gift.
			int rndNumber = UnityEngine.Random.Range (0, 3);
			if (rndNumber < 1) {
				innerButton.SetActive (false);
				miniBannerSubList [0].transform.Find ("Text").gameObject.SetActive(true);
				GameObject paraBtn = miniBannerSubList [0].transform.Find ("Text").gameObject;
				Text paraText = paraBtn.GetComponent<Text> ();
				Text paraCoins = paraBtn.transform.Find ("TextCoinsToGo").gameObject.GetComponent<Text> ();
				paraText.text = getRemainingCoins () + "";
				paraCoins.text = LMIGP.BannerCoinsToGo;
			} else {
					TimeSpan remaining = (secondStartingDate - currentDate);

					innerButton.GetComponent<Image> ().sprite = giftUnavailableSprite;
					innerButton.GetComponent<Button> ().interactable = false;
					// Only the Hours, Minutes and Seconds parts of the TimeSpan are shown, so
					// whole days are dropped; a gap of 5 h 7 min 9 s reads 05h:07m:09s.
					innerButtonText.GetComponent<Text> ().text = LMIGP.BannerNextGiftIn + " " + string.Format("{0:D2}h:{1:D2}m:{2:D2}s", remaining.Hours, remaining.Minutes, remaining.Seconds);
			}
		}
	}

	private void showSecondMiniBanner()
	{
		GameObject innerButton = miniBannerSubList [1].transform.Find ("Button").gameObject;
		GameObject innerButtonText = innerButton.transform.Find("Text").gameObject;

		// At 300 hops the slot offers the hop reward once the LastHop time has passed; that label
		// starts with "300/300", which OnBannerClicked checks. Otherwise it offers a video ad if
		// one is allowed, and failing that it shows a disabled progress label or hides the slot.
		if (getHopsStatus () == true) {
			if (getLastHopTimeStatus () == true) {
				innerButton.GetComponent<Image> ().sprite = giftAvailableSprite;
				innerButtonText.GetComponent<Text> ().text = "300/300 " + LMIGP.AbilityHop;
				innerButton.GetComponent<Button> ().interactable = true;
			} else {
				if (isShowVideoAd () == true) {
					innerButton.GetComponent<Image> ().sprite = videoAdSprite;
					innerButtonText.GetComponent<Text> ().text = LMIGP.BannerGetBonusCoins;
					innerButton.GetComponent<Button> ().interactable = true;
				} else {	
					if (getLastHopTimeStatus () == true) {
						innerButton.GetComponent<Image> ().sprite = giftAvailableSprite;					
						innerButtonText.GetComponent<Text> ().text = getRemainingHops () + "/" + 300 +" " + LMIGP.AbilityHop;
						innerButton.GetComponent<Button> ().interactable = false;
					} else {
						miniBannerSubList [1].SetActive (false);
					}
				}
			}
		} else {
			// Below 300 hops, a coin flip chooses between a video ad offer and a disabled progress
			// label such as "120/300". When the chosen option is unavailable the slot is hidden.
			// isShowVideoAd and getLastHopTimeStatus may write PlayerPrefs while deciding.
			int rndNumber = UnityEngine.Random.Range (0, 2);
			if (rndNumber == 0) {
				if (isShowVideoAd () == true) {
					innerButton.GetComponent<Image> ().sprite = videoAdSprite;
					innerButtonText.GetComponent<Text> ().text = LMIGP.BannerGetBonusCoins;
					innerButton.GetComponent<Button> ().interactable = true;
				} else {
					miniBannerSubList [1].SetActive (false);
				}	 
			} else if (rndNumber == 1) {
				if (getLastHopTimeStatus () == true) {
					innerButton.GetComponent<Image> ().sprite = giftAvailableSprite;
					innerButtonText.GetComponent<Text> ().text = getRemainingHops () + "/" + 300 + " " + LMIGP.AbilityHop;
					innerButton.GetComponent<Button> ().interactable = false;
				} else {
					miniBannerSubList [1].SetActive (false);
				}
			}
		}
	}

	private void showThirdBanner()
	{
		GameObject innerButton = miniBannerSubList [2].transform.Find ("Button").gameObject;
		GameObject innerButtonText = innerButton.transform.Find("Text").gameObject;

		// The challenge offer wins when isFbLoogedIn returns true. Otherwise, half the time the
		// share offer shows; in the other half a three-way roll shows rate-us (only if not yet
		// rated), shows share, or hides the slot.
		if (isFbLoogedIn () == true) {
			innerButton.GetComponent<Image> ().sprite = facebookSprite;
			innerButtonText.GetComponent<Text> ().text = LMIGP.ChallengeFriend;
		} else {
			int randNumber = UnityEngine.Random.Range (0, 2);
			if (randNumber == 0) {
				innerButton.GetComponent<Image> ().sprite = shareSprite;
				innerButtonText.GetComponent<Text> ().text = LMIGP.BannerShareSnap;
			} else {
				int otherBanner = UnityEngine.Random.Range (0, 3);
				if (otherBanner == 0) {
					int rateusChecker = PlayerPrefs.GetInt ("rateus", 0);
					if (rateusChecker == 0) {
						innerButton.GetComponent<Image> ().sprite = rateUsSprite;
						innerButtonText.GetComponent<Text> ().text = LMIGP.BannerRateUs;
					} else {
						miniBannerSubList [2].SetActive (false);
					}
				} else if (otherBanner == 1) {
					innerButton.GetComponent<Image> ().sprite = shareSprite;
					innerButtonText.GetComponent<Text> ().text = LMIGP.BannerShareSnap;
				} else {
					miniBannerSubList [2].SetActive (false);
				}
			}
		}

		// If the slot's image still holds the wheel sprite after the choice above, the slot is
		// hidden.
		if (innerButton.GetComponent<Image> ().sprite.name.Equals (wheelOfFortuneSprite.name)) {
			miniBannerSubList [2].SetActive (false);
		}
	}

	/// <summary>
	/// Manages a two-hour window stored as text under NEXT_VIDEO_REST_TIME. On first use it opens a
	/// window ending two hours from now and returns the ad provider's availability. Inside a window
	/// it returns true only when TOTAL_VIDEO_SHOWN is at most 3, TOTAL_DEATH is a multiple of 3
	/// (for example 6) and an offer is available.
	/// </summary>
	private bool isShowVideoAd()
	{
		string nextVideoRestingHours = PlayerPrefs.GetString ("NEXT_VIDEO_REST_TIME", "0");
		// no hrs is set then just show video ad
		if (nextVideoRestingHours.Equals ("0")) {
			// Set date
			PlayerPrefs.SetString ("NEXT_VIDEO_REST_TIME", System.DateTime.Now.AddHours (2).ToString());
			if (fyberController.isOfferAvailable == true) {
				return true;
			} else {
				return false;
			}
		} else {
			int videoShownCounter = PlayerPrefs.GetInt ("TOTAL_VIDEO_SHOWN");
			int totalDeath = PlayerPrefs.GetInt ("TOTAL_DEATH");
			// check date
			DateTime currentDate = System.DateTime.Now;

			// Once the window has passed, a new two-hour window starts, the video counter resets and
			// TOTAL_DEATH is set to 1.
			if (currentDate >= System.DateTime.Parse (nextVideoRestingHours.ToString ())) {
				PlayerPrefs.SetString ("NEXT_VIDEO_REST_TIME", currentDate.AddHours (2).ToString());
				// reset counter
				PlayerPrefs.SetInt ("TOTAL_VIDEO_SHOWN", 0);
				PlayerPrefs.SetInt ("TOTAL_DEATH",1);
				// This branch returns true without consulting isOfferAvailable.
				return true;
			} else {
				if (videoShownCounter <= 3) {
					if (totalDeath % 3 == 0) {
						if (fyberController.isOfferAvailable == true) {
							return true;
						} else {
							return false;
						}
					} else {
						return false;
					}
				} else {
					return false;
				}
			}
		}

	}

	/// <summary>
	/// Returns true only when ADMOB_TOTAL_DEATH is a nonzero multiple of 5 (5, 10, ...) and
	/// FBController reports the player is not logged in; a missing FBController instance gives
	/// false.
	/// </summary>
	private bool isFbLoogedIn()
	{
		int totalDeath = PlayerPrefs.GetInt ("ADMOB_TOTAL_DEATH");
		if (totalDeath % 5 == 0 && totalDeath != 0) {
			if (FBController.instance != null) {
				if (FBController.instance.returnLogedInStatus () == false) {
					return true;
				}
			}
		}

		return false;
	}

	// Button Clicked Method
	public void OnBannerClicked(GameObject button)
	{
		// Each branch is chosen by comparing the tapped button's sprite name with one assigned
		// sprite. If two sprites share a name, the first matching branch in this order wins.
		if (button.GetComponent<Image> ().sprite.name.Equals (wheelOfFortuneSprite.name)) {
			Application.LoadLevel ("SurpriseBox");
		} else if (button.GetComponent<Image> ().sprite.name.Equals (rateUsSprite.name)) {
			// With the rateus flag set, showThirdBanner no longer offers rate-us.
			PlayerPrefs.SetInt ("rateus", 1);
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.fentabex.crossyslopessnowyroads");
		} else if (button.GetComponent<Image> ().sprite.name.Equals (giftAvailableSprite.name)) {
			GameObject paraBtn = button.transform.Find ("Text").gameObject;
			// The "300/300" label marks the hop reward. Claiming it moves LastHop one day ahead
			// and resets Hops to 0, so the next hop reward needs both 300 hops and that day to
			// pass.
			if (paraBtn.GetComponent<Text> ().text.Contains("300/300")) {
				// Show DailyCalender
				dailyLoginCanvas.SetActive (true);
				PlayerPrefs.SetString ("LastHop", System.DateTime.Now.AddDays (1).ToString ());
				PlayerPrefs.SetInt ("Hops", 0);
			} else {
				dailyLoginCanvas.SetActive (true);
				// Daily gift claimed: the next one is due a day from now.
				currentDate = System.DateTime.Now;
				storeDateInPlayerPrefs ();
			}
		} else if (button.GetComponent<Image> ().sprite.name.Equals (shareSprite.name)) {
			// Hiding the menu keeps it out of the screenshot; takeScreenshot turns it back on.
			MainMenuCavas.SetActive (false);
			takeSnapShot ();
			// Take Snapshot
		} else if (button.GetComponent<Image> ().sprite.name.Equals (videoAdSprite.name)) {
			// The video is requested by sending showVideo by name to the ad controller's
			// GameObject, and both banners are hidden.
			fyberController.SendMessage ("showVideo");
			MiniBannerHolder.SetActive (false);
			CharacterBanner.SetActive(false);
		} else if (button.GetComponent<Image> ().sprite.name.Equals (facebookSprite.name)) {
			FBController.instance.LoginViaFB ();
		}
	}

	void takeSnapShot()
	{
		StartCoroutine("takeScreenshot");
	}

	private IEnumerator takeScreenshot()
	{
		// Waiting for the end of the frame lets rendering finish before ReadPixels copies the
		// screen into the texture.
		yield return new WaitForEndOfFrame ();
		// Create a texture the size of the screen, RGB24 format
		var screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply ();

		byte[] dataToSave = screenTexture.EncodeToPNG();
		// The texture is released once encoded. The PNG goes to persistent data storage, named by
		// the current local time to the second.
		Destroy (screenTexture);
		string destination = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);

		if(!Application.isEditor)
		{
			//create an Android Intent
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			//create an object of the intent
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

			intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string>("ACTION_SEND"));

			//create an Android Uri
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			intentObject.Call<AndroidJavaObject>("setType","image/*");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);

			//add text to share
			string toShare = LMIGP.GameTitle+" Download Link- https://play.google.com/store/apps/details?id=com.fentabex.crossyslopessnowyroads "+LMIGP.GameDescription;
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),toShare);
			//get the current activity
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

			//start the activity by sending the intent to it
			currentActivity.Call("startActivity", intentObject);
		}
		MainMenuCavas.SetActive (true);
	}

	private void onSurpriseBoxClicked()
	{
		// When the result Text object is already active, this closes the daily-login canvas and
		// returns to the menu with the mini banners hidden. Otherwise it plays the shake
		// animation, schedules the particles and sound 0.4 s later, and adds Random.Range(5, 40)
		// coins (an integer from 5 to 39) to the stored balance.
		if (surpriseButton.transform.Find ("Text").gameObject.activeSelf==true) {
			dailyLoginCanvas.SetActive (false);
      MainMenuCavas.SetActive (true);
      MiniBannerHolder.SetActive(false);
		} else {
			// play animation
			surpriseButton.GetComponent<Animation>().Play("ButtonShake");
			Invoke ("PlayBlastSound", 0.4f);
			int rewardCoins = UnityEngine.Random.Range (5, 40);
			int totalCoins = PlayerPrefs.GetInt ("Coins", 0);
			totalCoins = totalCoins + rewardCoins;
			PlayerPrefs.SetInt ("Coins", totalCoins);
			surpriseButton.transform.Find ("Text").gameObject.GetComponent<Text> ().text = LMIGP.DailyLoginYouWon+" "+rewardCoins;
      TextToDisplay.SetActive(false);
		}
	}

	private void PlayBlastSound()
	{
		particleEffect.SetActive (true);
		GameObject yellowParticles = particleEffect.transform.Find ("Particle System Yellow").gameObject;
		yellowParticles.GetComponent<ParticleSystem> ().Play ();
		GameObject redParticles = particleEffect.transform.Find ("Particle System Red").gameObject;
		redParticles.GetComponent<ParticleSystem> ().Play ();
		GlobalSoundController.instance.PlayTadaSound ();
	}

	private bool getCoinAndHopsStatus()
	{
		// Coins and hops are reread from PlayerPrefs on each call, so the cached fields hold the
		// latest stored values. 50 coins or 300 hops meet the threshold.
		totalCoins = PlayerPrefs.GetInt ("Coins", 0);
		totalHops = PlayerPrefs.GetInt ("Hops", 0);

		if (totalCoins >= 50 || totalHops >= 300) {
			return true;
		}
		return false;
	}

	private bool getCoinStatus()
	{
		totalCoins = PlayerPrefs.GetInt ("Coins", 0);

		if (totalCoins >= 50) {
			return true;
		}
		return false;
	}

	private int getRemainingCoins()
	{
		totalCoins = PlayerPrefs.GetInt ("Coins", 0);
		// Coins still needed to reach 50; for example, a balance of 32 gives 18.
		return 50 - totalCoins;
	}

	private bool getHopsStatus()
	{
		totalHops = PlayerPrefs.GetInt ("Hops", 0);

		if (totalHops >= 300) {
			return true;
		}
		return false;

	}

	/// <summary>
	/// The first call only stores the current time and returns false. Later calls return true once
	/// the current time is at or past the stored LastHop time. Both sides pass through ToString and
	/// Parse, so the comparison works at the precision of that text format.
	/// </summary>
	private bool getLastHopTimeStatus()
	{
		string lastHopTime = PlayerPrefs.GetString ("LastHop", "0");
		DateTime currentDate = System.DateTime.Now;

		if (lastHopTime.Equals ("0")) {
			// first time then set lasthop time store
			PlayerPrefs.SetString ("LastHop", currentDate.ToString ());
		} else {
			if (System.DateTime.Parse (currentDate.ToString ()) >= System.DateTime.Parse (lastHopTime)) {
				return true;
			}
		}

		return false;
	}

	private int getRemainingHops()
	{
		totalHops = PlayerPrefs.GetInt ("Hops", 0);

		// Caps the displayed count at 300.
		if (totalHops >= 300) {
			totalHops = 300;
		}
		return totalHops;
	}

	/// <summary>
	/// Refreshes currentDate. On a first run (either key missing) it stores now as the claim time
	/// and now plus one day as the due time, and returns false. Otherwise it loads both dates and
	/// returns true once the due time is reached.
	/// </summary>
	private bool getDailyLoginStatus()
	{
		currentDate = System.DateTime.Now;

		string firstTime = PlayerPrefs.GetString(FIRST_STARTING_DATE_TIME, "0");
		string secondTime = PlayerPrefs.GetString(SECOND_STARTING_DATE_TIME, "0");

		if (firstTime.Equals ("0") || secondTime.Equals ("0")) {
			// First Time Game run
			firstStartingDate = System.DateTime.Now;
			secondStartingDate = firstStartingDate.AddDays (1);
			storeDateInPlayerPrefs ();
		} else {
			// Parsed with the current culture, the same way DateTime.ToString wrote them.
			firstStartingDate = System.Convert.ToDateTime (firstTime);
			secondStartingDate = System.Convert.ToDateTime (secondTime);

			// The gift stays due until it is claimed; claiming restarts the 24-hour window
			// (OnBannerClicked).
			if (System.DateTime.Parse (currentDate.ToString ()) >= System.DateTime.Parse (secondTime)) {
				return true;
			} 
		} 
		return false;
	}

	// Store DateTime in PlayerPref
	private void storeDateInPlayerPrefs()
	{
		// Reads the currentDate field, so callers set it first. The claim time is stored as
		// currentDate and the next gift as exactly one day later.
		PlayerPrefs.SetString(FIRST_STARTING_DATE_TIME, currentDate.ToString());
		PlayerPrefs.SetString(SECOND_STARTING_DATE_TIME, currentDate.AddDays(1).ToString());
	}

}
