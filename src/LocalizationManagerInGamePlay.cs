/*
 * Turns the player's saved language choice into a SmartLocalization language code and caches the
 * game-play strings of that language in public fields for other components to read. Start only
 * launches a coroutine. After one WaitForEndOfFrame, the coroutine takes the LanguageManager
 * singleton, subscribes OnChangeLanguage, reads the "CurrentLanguage" preference and calls
 * SwitchLanguage. The handler then pulls each string by key into the fields, so the fields are
 * refreshed on every language change for as long as the subscription lasts, and OnDestroy removes
 * that subscription.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SmartLocalization;

public class LocalizationManagerInGamePlay : MonoBehaviour {
	// Store a reference to the LanguageManager so we don't have to keep calling LanguageManager.Instance
	private LanguageManager languageManager;

	// Use this for initialization
	void Start () {
		// Starts Initializing the Localization Manager
		StartCoroutine(this.initializeLocalizationManager() );
	}

	/// <summary>
	/// Runs once, from Start. Until it resumes, languageManager is unset and none of the string
	/// fields has been filled by localization, so other scripts reading them during their own Start
	/// in the same frame see whatever the fields held before.
	/// </summary>
	private IEnumerator initializeLocalizationManager()
	{
		// Yielding once defers everything below to the end of the frame in which Start ran, by
		// which time the Start methods of the other objects active in that frame have run.
		yield return new WaitForEndOfFrame();

		// Get the LanguageManager reference.
		languageManager = LanguageManager.Instance;

		// Listen for Changed Language Event
		languageManager.OnChangeLanguage += OnChangeLanguage;
		// The preference stores a display name such as "French", not a code. When the key was
		// never saved, the default "English" is used, which has no case of its own and reaches the
		// default branch that selects "en".
		string currentLanguage = PlayerPrefs.GetString("CurrentLanguage","English");
		// Called after the subscription above, so the handler is already attached when the change
		// is reported through OnChangeLanguage and the fields get filled for the starting
		// language.
		SwitchLanguage(currentLanguage);
	}

	/// <summary>
	/// Maps a display name to a culture code by exact, case-sensitive match: "Swedish" gives
	/// "sv-SE" and "ChineseSimplified" gives "zh-CHS". "English", "swedish", an empty string or any
	/// other unlisted name falls to the default and selects "en", and a null name also reaches the
	/// default branch.
	/// </summary>
	void SwitchLanguage(string LanguageName)
	{
		switch(LanguageName)
		{
		case "Arabic":
			languageManager.ChangeLanguage("ar");
			break;
		case "ChineseTraditional":
			languageManager.ChangeLanguage("zh-CHT");
			break;
		case "ChineseSimplified":
			languageManager.ChangeLanguage("zh-CHS");
			break;
		case "Danish":
			languageManager.ChangeLanguage("da");
			break;
		case "French":
			languageManager.ChangeLanguage("fr");
			break;
		case "Dutch":
			languageManager.ChangeLanguage("nl");
			break;
		case "German":
			languageManager.ChangeLanguage("de");
			break;
		case "Indonesian":
			languageManager.ChangeLanguage("id");
			break;
		case "Italian":
			languageManager.ChangeLanguage("it");
			break;
		case "Japanese":
			languageManager.ChangeLanguage("ja");
			break;
		case "Korean":
			languageManager.ChangeLanguage("ko");
			break;
		case "Malaysia":
			languageManager.ChangeLanguage("ms");
			break;
		case "Norwegian":
			languageManager.ChangeLanguage("no");
			break;
		case "Persian":
			languageManager.ChangeLanguage("fa");
			break;
		case "Polish":
			languageManager.ChangeLanguage("pl");
			break;
		case "Portuguese":
			languageManager.ChangeLanguage("pt");
			break;
		case "Russian":
			languageManager.ChangeLanguage("ru");
			break;
		case "Spanish":
			languageManager.ChangeLanguage("es");
			break;
		case "Swedish":
			languageManager.ChangeLanguage("sv-SE");
			break;
		case "Thai":
			languageManager.ChangeLanguage("th");
			break;
		case "Turkish":
			languageManager.ChangeLanguage("tr");
			break;
		case "Vietnamese":
			languageManager.ChangeLanguage("vi");
			break;
		default:
			languageManager.ChangeLanguage("en");
			break;
		}
	}

	/// <summary>
	/// Unsubscribes through LanguageManager.Instance rather than the cached field, guarded by
	/// HasInstance, so nothing is done when no manager exists. It is also harmless if the object is
	/// destroyed before the coroutine subscribed, since removing a handler that was never added to
	/// an event has no effect.
	/// </summary>
	void OnDestroy()
	{
		// Make sure to clean up any event watchers, otherwise you will get undesirable behaviour
		if(LanguageManager.HasInstance)
		{
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}


	/// <summary>
	/// Re-reads every string from the manager passed in by the event, overwriting all fields, so
	/// after each change they hold that language's text. Keys are fixed strings that must match the
	/// localization data exactly.
	/// </summary>
	void OnChangeLanguage(LanguageManager thisLanguageManager)
	{
		// Getting Ability Text
		AbilityCurrentlyNotAvailable = thisLanguageManager.GetTextValue("Ability.AbilityCurrentlyNotAvailable");
		AbilitySurviveFirstHit =  thisLanguageManager.GetTextValue("Ability.AbilitySurviveFirstHit");
		AbilitySurviveTwoHits = thisLanguageManager.GetTextValue("Ability.AbilitySurviveTwoHit");
		AbilitySwimActive = thisLanguageManager.GetTextValue("Ability.AbilitySwimActive");
		AbilityToGoThroughObstacle = thisLanguageManager.GetTextValue("Ability.AbilityToGoThroughObstacleActivated");
		AbilityNoSpecialAbility = thisLanguageManager.GetTextValue("Ability.NoSpecialAbility");
		AbilityAlreadyUsedThisPowerup = thisLanguageManager.GetTextValue("Ability.AlreadyUsedPowerup");
		AbilityOnlyOneOfPowerupIsActive = thisLanguageManager.GetTextValue("Ability.DeactivePowerup");
		AbilityDonotHaveThisPowerUp = thisLanguageManager.GetTextValue("Ability.DontHavePowerup");

		//Getting Banner Text
		BannerCoinsToGo = thisLanguageManager.GetTextValue("Banner.CoinsToGo");
		BannerGetBonusCoins = thisLanguageManager.GetTextValue("Banner.GetBonusCoins");
		BannerGetFreeGifts = thisLanguageManager.GetTextValue("Banner.GetFreeGifts");
		BannerNewCharacter = thisLanguageManager.GetTextValue("Banner.NewCharacter");
		BannerNextGiftIn = thisLanguageManager.GetTextValue("Banner.NextGiftIn");
		BannerRateUs = thisLanguageManager.GetTextValue("Banner.RateUs");
		BannerShareSnap = thisLanguageManager.GetTextValue("Banner.ShareSnap");
		// Getting Countdownw Text
		CountdownOne =thisLanguageManager.GetTextValue("Countdown.One");
		CountdownTwo =thisLanguageManager.GetTextValue("Countdown.Two");
		CountdownThree =thisLanguageManager.GetTextValue("Countdown.Three");
		// Getting DaillyLogin text
		DailyLoginYouWon = thisLanguageManager.GetTextValue("DailyLogin.YouWon");
		// Getting Game Over Text
		Coins = thisLanguageManager.GetTextValue("Coins.Coin");
		GameOverEarnStars = thisLanguageManager.GetTextValue("GameOver.EarnStars");
		GameOverFreeGiftIn = thisLanguageManager.GetTextValue("GameOver.FreeGiftIn");
		GameOverHeading = thisLanguageManager.GetTextValue("GameOver.Heading");
		GameOverHighScore = thisLanguageManager.GetTextValue("GameOver.HighScore");
		GameOverLeftFor = thisLanguageManager.GetTextValue("GameOver.LeftFor");
		GameOverNewCharacter = thisLanguageManager.GetTextValue("GameOver.NewCharacter");
		GameOverScore = thisLanguageManager.GetTextValue("GameOver.Score");
		GameOverWinAPrize = thisLanguageManager.GetTextValue("GameOver.WinAPrize");

		GameOverToGo = thisLanguageManager.GetTextValue("GameOver.ToGo");
		// Getting GamePause Text
		GamePauseHeading = thisLanguageManager.GetTextValue("GamePause.Heading");
		// Getting Gameplay text
		GamePlayTapToPlay = thisLanguageManager.GetTextValue("Gameplay.TapToPlay");

		GameOverNewHighScore = thisLanguageManager.GetTextValue("GameOver.NewHighScore");

		// Getting Tutorial Message
		TutorialFreezeTime = thisLanguageManager.GetTextValue("Tutorial.FreezeTime");
		TutorialIceShield = thisLanguageManager.GetTextValue("Tutorial.IceShield");
		TutorialTenHopsAbility = thisLanguageManager.GetTextValue("Tutorial.TenHopsAbility");

		TapToGet = thisLanguageManager.GetTextValue("Character.TapToGetIt");

		//Getting Hop Ability Text
		AbilityHop = thisLanguageManager.GetTextValue("Ability.Hop");

		//Getting Share Option ability text
		GameTitle = thisLanguageManager.GetTextValue("Share.Title");
		GameDescription = thisLanguageManager.GetTextValue("Share.Description");
		// MoveThroughObstacleText, FreeHitText, TwoFreeHitText and SwimText read the same keys as
		// AbilityToGoThroughObstacle, AbilitySurviveFirstHit, AbilitySurviveTwoHits and
		// AbilitySwimActive above, so each of those pairs always holds identical text; changing a
		// key in one place leaves its twin on the old key.
		MoveThroughObstacleText = thisLanguageManager.GetTextValue("Ability.AbilityToGoThroughObstacleActivated");
		FreeHitText = thisLanguageManager.GetTextValue("Ability.AbilitySurviveFirstHit");
		TwoFreeHitText = thisLanguageManager.GetTextValue("Ability.AbilitySurviveTwoHit");
		TenHopsFreeHitText = thisLanguageManager.GetTextValue("Ability.TenHopsFreeActived");
		SwimText = thisLanguageManager.GetTextValue("Ability.AbilitySwimActive");
		TryOneForOnce = thisLanguageManager.GetTextValue("Banner.TryAnyOneForOnce");

		//Getting Tutorial Heading Text
		TutorialHeading = thisLanguageManager.GetTextValue("Ability.TutorialHeading");

		// Getting Surprise Box Text
		SurpriseBoxText = thisLanguageManager.GetTextValue("SurpriseBox.CongratsYouWon");

		//Getting Challenge Friend Text
		ChallengeFriend = thisLanguageManager.GetTextValue("Settings.ChallengeFriends");
	}

	/// <summary>
	/// This class writes these fields only in OnChangeLanguage. HideInInspector keeps them out of
	/// the Inspector, so any value they hold before the first language change does not come from
	/// localization.
	/// </summary>
	[HideInInspector]
	public string AbilityCurrentlyNotAvailable;
	[HideInInspector]
	public string AbilitySurviveFirstHit;
	[HideInInspector]
	public string AbilitySurviveTwoHits;
	[HideInInspector]
	public string AbilitySwimActive;
	[HideInInspector]
	public string AbilityToGoThroughObstacle;
	[HideInInspector]
	public string AbilityNoSpecialAbility;
	[HideInInspector]
	public string AbilityAlreadyUsedThisPowerup;
	[HideInInspector]
	public string AbilityOnlyOneOfPowerupIsActive;
	[HideInInspector]
	public string AbilityDonotHaveThisPowerUp;
	[HideInInspector]
	public string BannerCoinsToGo;
	[HideInInspector]
	public string BannerGetBonusCoins;
	[HideInInspector]
	public string BannerGetFreeGifts;
	[HideInInspector]
	public string BannerNewCharacter;
	[HideInInspector]
	public string BannerNextGiftIn;
	[HideInInspector]
	public string BannerRateUs;
	[HideInInspector]
	public string BannerShareSnap;
	[HideInInspector]
	public string CountdownOne;
	[HideInInspector]
	public string CountdownTwo;
	[HideInInspector]
	public string CountdownThree;
	[HideInInspector]
	public string DailyLoginYouWon;
	[HideInInspector]
	public string Coins;
	[HideInInspector]
	public string GameOverEarnStars;
	[HideInInspector]
	public string GameOverFreeGiftIn;
	[HideInInspector]
	public string GameOverHeading;
	[HideInInspector]
	public string GameOverHighScore;
	[HideInInspector]
	public string GameOverLeftFor;
	[HideInInspector]
	public string GameOverNewCharacter;
	[HideInInspector]
	public string GameOverNewHighScore;
	[HideInInspector]
	public string GameOverScore;
	[HideInInspector]
	public string GameOverWinAPrize;
	[HideInInspector]
	public string GameOverToGo;
	[HideInInspector]
	public string GamePauseHeading;
	[HideInInspector]
	public string GamePlayTapToPlay;
	[HideInInspector]
	public string TutorialFreezeTime;
	[HideInInspector]
	public string TutorialIceShield;
	[HideInInspector]
	public string TutorialTenHopsAbility;
	[HideInInspector]
	public string TapToGet;
	[HideInInspector]
	public string AbilityHop;
	[HideInInspector]
	public string GameTitle;
	[HideInInspector]
	public string GameDescription;
	[HideInInspector]
	public string MoveThroughObstacleText;
	[HideInInspector]
	public string FreeHitText;
	[HideInInspector]
	public string TwoFreeHitText;
	[HideInInspector]
	public string TenHopsFreeHitText;
	[HideInInspector]
	public string SwimText;
	[HideInInspector]
	public string TryOneForOnce;
	[HideInInspector]
	public string TutorialHeading;
	[HideInInspector]
	public string SurpriseBoxText;
	[HideInInspector]
	public string  ChallengeFriend;
}
