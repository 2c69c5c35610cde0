/*
 * Keeps the game's UI text in step with the language chosen through the SmartLocalization
 * LanguageManager. One second after Start, a coroutine reads the saved language name from
 * PlayerPrefs (default "English") and adds one entry per language to the DynamicScrollView on the
 * language panel. It then registers OnChangeLanguage with the manager's change event and calls
 * SwitchLanguage, which maps the English name to a locale code and saves the name again.
 * OnChangeLanguage rewrites every assigned Text field and caches a few strings in public fields.
 * The remaining helpers look up text through the stored languageManager, so they fail with a null
 * reference until the coroutine has set it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;
using System;
using System.Collections.Generic;

/*
 * This class is called when the language is changed
 * and it changes all the text to the current language.
 */
public class LocalizationManager : MonoBehaviour {

    /* *********************************************************
     *                      Start Scene                        *
     * ********************************************************/

    [Header ("Start Scene")] [Space (3)]
    public Text HighScore;

    /* *********************************************************
    *                      Settings Menu                     *
    * ********************************************************/

    [Space (3)]
    [Header ("Settings Menu")]
    public Text SettingHeading;
    /// <summary>
    /// This field and the settings fields after it are each optional: OnChangeLanguage skips any
    /// that are left unassigned, so one component can serve scenes that show only part of the UI.
    /// </summary>
    public Text SoundButton;
    public Text RestoreButton;
    public Text ReminderButton;
    public Text FbChallengeFriendButton;
    public Text LanguageButton;
    public Text VersionText;
    /// <summary>
    /// Receives the text stored under the key "Loading.Loading15".
    /// </summary>
    public Text LoadingTextFb;

    /* *********************************************************
     *                  Character Selection                  *
     * ********************************************************/

    [Space (3)]
    [Header ("Character Selection")]
    public Text CharacterHeading;
    /// <summary>
    /// Written only by ChangeTextForCharacterHeading, which skips it when unassigned.
    /// </summary>
    public Text CharacterNameText;
    /// <summary>
    /// Written by ChangeSpecialPowerText with no null check, so it must be assigned in any scene
    /// where that method runs.
    /// </summary>
    public Text SpecialPowerText;
    public Text SpecialInfoText;
    /// <summary>
    /// Written by TapToGetWithMoney with no null check, so it must be assigned before that method
    /// runs.
    /// </summary>
    public Text MoneyButtonText;

    /* *********************************************************
     *                    Discover / More Games                *
     * ********************************************************/

    [Space (3)]
    [Header ("Discover / More Games")]
    public Text DiscoverGamesHeading;
    public Text MoreGamesHeading;

    /* *********************************************************
    *                      MISC                      *
    * ********************************************************/

    [Space (3)]
    [Header ("MISC")]
    public Text TapTheBoxText;
    /// <summary>
    /// Written by DailyLoginMoneyPrize with no null check, so it must be assigned wherever a daily
    /// prize is shown.
    /// </summary>
    public Text DailyLoginPrize;
    /// <summary>
    /// Must carry a DynamicScrollView component, which the coroutine fetches; toggleLanguagePanel
    /// shows and hides this object.
    /// </summary>
    public GameObject LanguagePanel;
    /// <summary>
    /// English language names, one per list entry. The saved language is compared against these
    /// names, and the names passed to SwitchLanguage are expected to match its case labels.
    /// </summary>
    public List<string> languageString;
    /// <summary>
    /// Parallel to languageString by index: entry i is paired with languageString[i], so this list
    /// needs at least as many entries.
    /// </summary>
    public List<string> localNativeLanguage;

    /* *********************************************************
    *                         LEADERBOARDS                     *
    * ********************************************************/

    [Space (3)]
    [Header ("Leaderboard")]
    public Text LeaderBoardHeading;

    /* *********************************************************
     *                          Title                        *
     * ********************************************************/

    [Space (3)]
    [Header ("Title")]
    public Image titleArt;

    /// <summary>
    /// Read by index in changeTitle: 0 for Japanese, 1 for Korean and 2 for any other name, so it
    /// needs at least three sprites whenever titleArt is set.
    /// </summary>
    public List<Sprite> titleArtSpriteList;

    /* *********************************************************
     *                          Language                     *
     * ********************************************************/

    [Header ("Language")] [Space (3)]
    public List<Sprite> highlightList;
    // ********************************************************

    [HideInInspector] public string restoringPurchase;
    /// <summary>
    /// Filled by OnChangeLanguage on each language change and held in public fields so other
    /// scripts can read the current translation; each one is empty until the first change.
    /// </summary>
    [HideInInspector] public string purchaseRestored;
    [HideInInspector] public string CongratsYouHaveGot;
    [HideInInspector] public string Coins;

    // ****************** Script local objects ****************
    // Instance of the language manager.
    private LanguageManager languageManager;
    /// <summary>
    /// Found on LanguagePanel during initialization; it stays null until the coroutine's one-second
    /// wait is over.
    /// </summary>
    private DynamicScrollView DSV;
    //**********************************************************

    /*
     * The script sets the current language when the object starts.
     */

    void Start () {
        // Setup runs as a coroutine so that it can wait before touching the language manager and
        // the scroll view.
        StartCoroutine (InitializeLocalizationManager ());
    }

    /// <summary>
    /// The steps run in a fixed order: fill the language list, store and subscribe to the manager,
    /// set the title, and switch language last. SwitchLanguage uses languageManager, so it must
    /// come after the field is set.
    /// </summary>
    IEnumerator InitializeLocalizationManager () {
        // Everything below runs one second after Start. Until then languageManager is null and any
        // helper that uses it would throw.
        yield return new WaitForSeconds (1f);

        // Holds the English name saved by SwitchLanguage on an earlier run. "English" is used when
        // nothing has been saved yet.
        string language = PlayerPrefs.GetString ("CurrentLanguage", "English");

        // GetComponent returns null if the panel has no DynamicScrollView, and the first
        // AddNewElement call would then throw.
        DSV = LanguagePanel.GetComponent<DynamicScrollView>();

        // Adds one scroll view entry per language, in languageString order. A language that
        // matches the saved one is also logged to the console.
        for (int i = 0; i < languageString.Count; i++) {
            if (language.Equals(languageString[i])) {
                print("current language " + language);
            }

            // Each entry gets the English name, the native name at the same index, the shared
            // highlight sprites and the current language name.
            DSV.AddNewElement(languageString[i], localNativeLanguage[i], highlightList, language);
        }

        // Save a reference to the Language Manager.
        languageManager = LanguageManager.Instance;

        // Register the onChangeLanguage event.
        languageManager.OnChangeLanguage += OnChangeLanguage;

        // You can also get the System Language directly from the LanguageManager.
        string systemLanguage = languageManager.GetSystemLanguageEnglishName ();

        // This sets the title from the device's system language. SwitchLanguage then calls
        // changeTitle again with the saved language, so when titleArt is set, the art that remains
        // is the one for the saved language.
        changeTitle(systemLanguage);

        // or Switch to the language of chose.
        SwitchLanguage (language);
    }

    /*
     * The method is called when the object is destroyed.
     */
    void OnDestroy () {
        // If the language manager exists.
        if (LanguageManager.HasInstance) {
            // Remove the onChangeLanguage event.
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    /*
     * This method changes the english version title text to
     * current language version title text for Japanese, Korean and rest of rest of languages.
     */
    void changeTitle (string language) {
        // With no titleArt in the scene, the method does nothing and the sprite list is never
        // read.
        if (titleArt != null) {
            // The match is exact and case-sensitive. For example "Japanese" picks sprite 0, while
            // "japanese" or "Arabic" falls to the default and picks sprite 2.
            switch (language) {
                case "Japanese":
                titleArt.sprite = titleArtSpriteList[0];
                break;
                case "Korean":
                titleArt.sprite = titleArtSpriteList[1];
                break;
                default:
                titleArt.sprite = titleArtSpriteList[2];
                break;
            }
        }
    }

    /*
     * This method switches to the given language, sets the matching
     * title art and saves the language choice.
     */
    void SwitchLanguage (string language) {
        // changeTitle skips a scene with no titleArt, so the language still changes and is saved.
            // Each case pairs an English language name with the locale code passed to the language
            // manager. Names must match the saved strings exactly, because a string switch is
            // case-sensitive.
            switch (language) {
                // Every case does the same three steps: set the title, call ChangeLanguage with
                // the locale code, then save the English name. Most codes are plain language
                // codes, but Swedish uses the regional "sv-SE" and the Chinese variants use
                // "zh-CHS" and "zh-CHT".
                case "Arabic":
                changeTitle (language);
                languageManager.ChangeLanguage ("ar");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "ChineseSimplified":
                changeTitle (language);
                languageManager.ChangeLanguage ("zh-CHS");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "ChineseTraditional":
                changeTitle (language);
                languageManager.ChangeLanguage ("zh-CHT");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Danish":
                changeTitle (language);
                languageManager.ChangeLanguage ("da");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "French":
                changeTitle (language);
                languageManager.ChangeLanguage ("fr");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Dutch":
                changeTitle (language);
                languageManager.ChangeLanguage ("nl");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "German":
                changeTitle (language);
                languageManager.ChangeLanguage ("de");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Indonesian":
                changeTitle (language);
                languageManager.ChangeLanguage ("id");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Italian":
                changeTitle (language);
                languageManager.ChangeLanguage ("it");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Japanese":
                changeTitle (language);
                languageManager.ChangeLanguage ("ja");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Korean":
                changeTitle (language);
                languageManager.ChangeLanguage ("ko");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Malaysia":
                changeTitle (language);
                languageManager.ChangeLanguage ("ms");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Norwegian":
                changeTitle (language);
                languageManager.ChangeLanguage ("no");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Persian":
                changeTitle (language);
                languageManager.ChangeLanguage ("fa");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Polish":
                changeTitle (language);
                languageManager.ChangeLanguage ("pl");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Portuguese":
                changeTitle (language);
                languageManager.ChangeLanguage ("pt");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Russian":
                changeTitle (language);
                languageManager.ChangeLanguage ("ru");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Spanish":
                changeTitle (language);
                languageManager.ChangeLanguage ("es");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Swedish":
                changeTitle (language);
                languageManager.ChangeLanguage ("sv-SE");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Thai":
                changeTitle (language);
                languageManager.ChangeLanguage ("th");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Turkish":
                changeTitle (language);
                languageManager.ChangeLanguage ("tr");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                case "Vietnamese":
                changeTitle (language);
                languageManager.ChangeLanguage ("vi");
                PlayerPrefs.SetString ("CurrentLanguage", language);
                break;

                // Any unmatched name, including "English" itself, lands here. English text is
                // loaded and "English" is saved in place of the given name, so a name saved with a
                // typo, such as "english", is stored as "English" for the next run. changeTitle
                // receives the unmatched name and so shows sprite index 2.
                default:
                changeTitle (language);
                languageManager.ChangeLanguage ("en");
                PlayerPrefs.SetString ("CurrentLanguage", "English");
                break;
            }

    }

    /*
    * This method is called when the language is changed.
    * and it changes all the text to the current language.
    */
    void OnChangeLanguage (LanguageManager thisLanguageManager) {

        /* *********************************************************
        *                        Start Scene                    *
        * ********************************************************/

        if (HighScore != null) {
            // The high score is read from PlayerPrefs each time the language changes and appended
            // as a plain integer after a dash. It is 0 when the key is missing, giving
            // "<translated label> - 0".
            HighScore.text = thisLanguageManager.GetTextValue ("Character.HighScore") + " - " + PlayerPrefs.GetInt ("HighScore", 0);
        }

        /* *********************************************************
        *                        Settings Menu                    *
        * ********************************************************/

        if (SettingHeading != null) {
            // Each heading and button label is replaced by the value stored under its key, so a
            // missing field leaves the other fields unaffected.
            SettingHeading.text = thisLanguageManager.GetTextValue ("Settings.Heading");
        }

        if (SoundButton != null) {
            SoundButton.text = thisLanguageManager.GetTextValue ("Settings.Mute");
        }

        if (RestoreButton != null) {
            RestoreButton.text = thisLanguageManager.GetTextValue ("Settings.RestoreGame");
        }

        if (ReminderButton != null) {
            ReminderButton.text = thisLanguageManager.GetTextValue ("Settings.Reminder");
        }

        if (FbChallengeFriendButton != null) {
            FbChallengeFriendButton.text = thisLanguageManager.GetTextValue ("Settings.ChallengeFriends");
        }

        if (LanguageButton != null) {
            LanguageButton.text = thisLanguageManager.GetTextValue ("Settings.Language");
        }

        if (VersionText != null) {
            // A fixed version number is appended after the translated label, and only the label
            // changes with the language.
            VersionText.text = (thisLanguageManager.GetTextValue ("Settings.Version") + " 1.0.23");
        }

        /* *********************************************************
         *                        Character Menu                *
         * ********************************************************/

        if (CharacterHeading != null) {
            CharacterHeading.text = thisLanguageManager.GetTextValue ("Character.Heading");
        }

        if (SpecialInfoText != null) {
            // This label is filled from a key under the "CharacterCow" group.
            SpecialInfoText.text = thisLanguageManager.GetTextValue ("CharacterCow.UnlockToGetCoins");
        }

        /* *********************************************************
        *                    Discover / More Games                *
        * ********************************************************/

        if (DiscoverGamesHeading != null) {
            // These keys come from the "StartMenu" group even though the fields are grouped under
            // Discover / More Games.
            DiscoverGamesHeading.text = thisLanguageManager.GetTextValue ("StartMenu.DiscoverGames");
        }

        if (MoreGamesHeading != null) {
            MoreGamesHeading.text = thisLanguageManager.GetTextValue ("StartMenu.MoreGames");
        }

        /* *********************************************************
         *                           Misc                       *
         * ********************************************************/

        if (TapTheBoxText != null) {
            TapTheBoxText.text = thisLanguageManager.GetTextValue ("Dailylogin.TapTheBox");
        }

        /* *********************************************************
         *                            Leader Boards                  *
         * ********************************************************/

        if (LeaderBoardHeading != null) {
            LeaderBoardHeading.text = thisLanguageManager.GetTextValue ("LeaderBoard.Heading");
        }

        if (LoadingTextFb != null) {
            // This Loading key fills the Facebook loading text listed with the settings fields.
            LoadingTextFb.text = thisLanguageManager.GetTextValue ("Loading.Loading15");
        }
        /***********************************************************
         *                        Send Message to Facebook          *
        ************************************************************/
        CongratsYouHaveGot = languageManager.GetTextValue("DailyLogin.YouWon");
        // These cached strings are read through the stored languageManager field rather than the
        // handler's parameter. The field is set before the event is registered, so it is already
        // available here.
        Coins = languageManager.GetTextValue("Coins.Coin");
        /* *********************************************************
         *                          Restore Purchase                *
         * ********************************************************/
        restoringPurchase = languageManager.GetTextValue("Purchase.PurchaseRestoring");
        // The restore messages are stored, not shown, so whatever displays the restore state reads
        // the text from these two public fields.
        purchaseRestored = languageManager.GetTextValue("Purchase.PurchaseRestored");
    }

    /* *********************************************************
     *                        Character Selection               *
     * ********************************************************/

    void ChangeTextForCharacterHeading (string key) {
        // The key is looked up as given, so callers pass a localization key and not a display
        // name. getCharacterName is the method that turns a name into translated text.
        if (CharacterNameText != null) {
            CharacterNameText.text = languageManager.GetTextValue (key);
        }
    }

    /// <summary>
    /// Builds "&lt;SpecialAbility label&gt; - " followed by the translation of each element's
    /// ToString() as a key, joined by " , ". For example, two keys give "&lt;label&gt; -
    /// &lt;first&gt; , &lt;second&gt;". An empty array leaves only "&lt;label&gt; - ", and a null
    /// element throws.
    /// </summary>
    void ChangeSpecialPowerText (object[] parms) {
        string powerText = languageManager.GetTextValue ("Ability.SpecialAbility") + " - ";
        for (int j = 0; j < parms.Length; j++) {
            // The first translation is appended directly after the dash, and each later one is
            // preceded by the " , " separator.
            if (j == 0) {
                powerText += languageManager.GetTextValue (parms[j].ToString ());
            } else {
                powerText = powerText + " , " + languageManager.GetTextValue (parms[j].ToString ());
            }
        }
        // SpecialPowerText is not null-checked, unlike the fields in OnChangeLanguage.
        SpecialPowerText.text = powerText;
    }

    void TapToGetWithMoney (string price) {
        // The price argument is shown as given, after the localized label, and is not translated.
        // MoneyButtonText must be assigned.
        MoneyButtonText.text = languageManager.GetTextValue ("Character.TapToGetIt") + " " + price;
    }

    /// <summary>
    /// Flips the panel's own active state. activeSelf ignores whether a parent object is inactive.
    /// </summary>
    void toggleLanguagePanel () {
        if (LanguagePanel.activeSelf) {
            LanguagePanel.SetActive (false);
        } else {
            LanguagePanel.SetActive (true);
        }
    }

    /// <summary>
    /// Shows the translated "DailyLogin.YouWon" text, a space and the amount as given. For example,
    /// "50" gives "&lt;YouWon text&gt; 50". The same key also fills CongratsYouHaveGot in
    /// OnChangeLanguage.
    /// </summary>
    void DailyLoginMoneyPrize (string coinAmount) {
        DailyLoginPrize.text = languageManager.GetTextValue ("DailyLogin.YouWon") + " " + coinAmount;
    }

    /// <summary>
    /// Turns a character's display name into its translated name with one chain of checks, where
    /// the first match wins. Most checks use a case-sensitive Contains, while "Baby" and "Duck" use
    /// Equals so that "Baby Seal" and "Duckling" reach their own branches. A null name throws on
    /// the first check.
    /// </summary>
    public string getCharacterName (string name) {

        // This value is returned when no branch matches, and it is not translated.
        string characterName = "None";

        if (name.Contains ("Penguin")) {
            characterName = languageManager.GetTextValue ("Character.Penguin");
        } else if (name.Contains ("Adult Seal")) {
            characterName = languageManager.GetTextValue ("Character.AdultSeal");
        } else if (name.Contains ("Ermine")) {
            characterName = languageManager.GetTextValue ("Character.ArcticErmine");
        } else if (name.Contains ("Arctic Hare")) {
            characterName = languageManager.GetTextValue ("Character.ArcticHare");
        } else if (name.Equals ("Baby")) {
            characterName = languageManager.GetTextValue ("Character.Baby");
        } else if (name.Equals ("Baby Seal")) {
            characterName = languageManager.GetTextValue ("Character.BabySeal");
        } else if (name.Contains ("Boy")) {
            characterName = languageManager.GetTextValue ("Character.Boy");
        } else if (name.Contains ("Cariboe")) {
            characterName = languageManager.GetTextValue ("Character.Cariboe");
        } else if (name.Contains ("Cat")) {
            characterName = languageManager.GetTextValue ("Character.Cat");
        } else if (name.Contains ("Cowboy")) {
            // "Cowboy" is tested before "Cow" because "Cowboy" also contains "Cow". Tracing
            // "Cowboy": "Boy" fails because Contains is case-sensitive, "Cat" fails, and this
            // branch matches, while plain "Cow" falls to the CashCow key below.
            characterName = languageManager.GetTextValue ("Character.Cowboy");
        } else if (name.Contains ("Cow")) {
            characterName = languageManager.GetTextValue ("Character.CashCow");
        } else if (name.Contains ("Crab")) {
            characterName = languageManager.GetTextValue ("Character.Crab");
        } else if (name.Contains ("Dall")) {
            // A name such as "Dall Sheep" stops here, so it never reaches the later "Sheep"
            // branch.
            characterName = languageManager.GetTextValue ("Character.DallSheep");
        } else if (name.Contains ("Dog")) {
            characterName = languageManager.GetTextValue ("Character.Dog");
        } else if (name.Equals ("Duck")) {
            characterName = languageManager.GetTextValue ("Character.Duck");
        } else if (name.Equals ("Duckling")) {
            characterName = languageManager.GetTextValue ("Character.Duckling");
        } else if (name.Contains ("Eskimo")) {
            characterName = languageManager.GetTextValue ("Character.Eskimo");
        } else if (name.Contains ("Girl")) {
            characterName = languageManager.GetTextValue ("Character.Girl");
        } else if (name.Contains ("Goat")) {
            characterName = languageManager.GetTextValue ("Character.Goat");
        } else if (name.Contains ("Grandma")) {
            characterName = languageManager.GetTextValue ("Character.Grandma");
        } else if (name.Contains ("Grandpa")) {
            characterName = languageManager.GetTextValue ("Character.Grandpa");
        } else if (name.Contains ("Horse")) {
            characterName = languageManager.GetTextValue ("Character.Horse");
        } else if (name.Contains ("Jeremy")) {
            characterName = languageManager.GetTextValue ("Character.JumpingJeremy");
        } else if (name.Contains ("Moose")) {
            characterName = languageManager.GetTextValue ("Character.Moose");
        } else if (name.Contains ("Peacock")) {
            characterName = languageManager.GetTextValue ("Character.Peacock");
        } else if (name.Contains ("Pig")) {
            characterName = languageManager.GetTextValue ("Character.Pig");
        } else if (name.Contains ("Polar Fox")) {

            characterName = languageManager.GetTextValue ("Character.PolarFox");
        } else if (name.Contains ("Reindeer")) {
            characterName = languageManager.GetTextValue ("Character.Reindeer");
        } else if (name.Contains ("Robot")) {
            characterName = languageManager.GetTextValue ("Character.Robot");
        } else if (name.Contains ("Santa")) {
            characterName = languageManager.GetTextValue ("Character.SantaClaus");
        } else if (name.Contains ("Scarecrow")) {
            characterName = languageManager.GetTextValue ("Character.Scarecrow");
        } else if (name.Contains ("Seagull")) {
            characterName = languageManager.GetTextValue ("Character.Seagull");
        } else if (name.Contains ("Sheep")) {
            characterName = languageManager.GetTextValue ("Character.Sheep");
        } else if (name.Contains ("Snow mouse")) {
            characterName = languageManager.GetTextValue ("Character.SnowMouse");
        } else if (name.Contains ("Rabbit")) {
            characterName = languageManager.GetTextValue ("Character.SnowRabbit");
        } else if (name.Contains ("Turkey")) {
            characterName = languageManager.GetTextValue ("Character.Turkey");
        } else if (name.Contains ("Vampire")) {
            characterName = languageManager.GetTextValue ("Character.Vampire");
        } else if (name.Contains ("Walrus")) {
            characterName = languageManager.GetTextValue ("Character.Walrus");
        } else if (name.Contains ("Wolf")) {
            characterName = languageManager.GetTextValue ("Character.WhiteWolf");
        } else if (name.Contains ("Zombie")) {
            characterName = languageManager.GetTextValue ("Character.Zombie");
        } else if (name.Contains ("Masai Warrior")) {
            characterName = languageManager.GetTextValue ("Character.MasaiWarrior");
        } else if (name.Contains ("Flea")) {
            characterName = languageManager.GetTextValue ("Character.Flea");
        } else if (name.Contains ("Big Mama")) {
            characterName = languageManager.GetTextValue ("Character.BigMama");
        } else if (name.Contains ("Fatty")) {
            characterName = languageManager.GetTextValue ("Character.Fatty");
        } else if (name.Contains ("Drunk")) {
            characterName = languageManager.GetTextValue ("Character.Drunk");
        } else if (name.Contains ("HunchBack")) {
            characterName = languageManager.GetTextValue ("Character.Hunchback");
        } else if (name.Contains ("Biker")) {
            characterName = languageManager.GetTextValue ("Character.Biker");
        } else if (name.Contains ("Wizard")) {
            characterName = languageManager.GetTextValue ("Character.Wizard");
        } else if (name.Contains ("Soldier")) {
            characterName = languageManager.GetTextValue ("Character.Soldier");
        } else if (name.Contains ("Gladiator")) {
            characterName = languageManager.GetTextValue ("Character.Gladiator");
        } else if (name.Contains ("Orc")) {
            characterName = languageManager.GetTextValue ("Character.Orc");
        } else if (name.Contains ("Cyclops")) {
            characterName = languageManager.GetTextValue ("Character.Cyclops");
        } else if (name.Contains ("Angel")) {
            characterName = languageManager.GetTextValue ("Character.Angel");
        } else if (name.Contains ("Coyote")) {
            characterName = languageManager.GetTextValue ("Character.Coyote");
        } else if (name.Contains ("Dodo")) {
            characterName = languageManager.GetTextValue ("Character.Dodo");
        } else if (name.Contains ("Mantis Shrimp")) {
            characterName = languageManager.GetTextValue ("Character.MantisShrimp");
        } else if (name.Contains ("Mexican")) {
            characterName = languageManager.GetTextValue ("Character.Mexican");
        } else if (name.Contains ("Seahorse")) {
            characterName = languageManager.GetTextValue ("Character.Seahorse");
        } else if (name.Contains ("Spider")) {
            characterName = languageManager.GetTextValue ("Character.Spider");
        } else if (name.Contains ("American Football Player")) {
            characterName = languageManager.GetTextValue ("Character.AmericanFootballPlayer");
        } else if (name.Contains ("Mouse")) {
            characterName = languageManager.GetTextValue ("Character.Mouse");
        } else if (name.Contains ("Ninja")) {
            characterName = languageManager.GetTextValue ("Character.Ninja");
        } else if (name.Contains ("Sumo")) {
            characterName = languageManager.GetTextValue ("Character.Sumo");
        } else if (name.Contains ("Astronaut")) {
            characterName = languageManager.GetTextValue ("Character.Astronaut");
        } else if (name.Contains ("Bowler")) {
            characterName = languageManager.GetTextValue ("Character.Bowler");
        } else if (name.Contains ("T - Rex")) {
            characterName = languageManager.GetTextValue ("Character.Trex");
        } else if (name.Contains ("Fire Dragon")) {
            characterName = languageManager.GetTextValue ("Character.FireDragon");
        } else if (name.Contains ("Judoka")) {
            characterName = languageManager.GetTextValue ("Character.Judoka");
        } else if (name.Contains ("Knight")) {
            characterName = languageManager.GetTextValue ("Character.Knight");
        } else if (name.Contains ("Cross Country Skier")) {
            characterName = languageManager.GetTextValue ("Character.CrossCountrySkier");
        } else if (name.Contains ("Ghost")) {
            characterName = languageManager.GetTextValue ("Character.Ghost");
        } else if (name.Contains ("Medicine Man")) {
            characterName = languageManager.GetTextValue ("Character.MedicineMan");
        } else if (name.Contains ("Mole")) {
            characterName = languageManager.GetTextValue ("Character.Mole");
        } else if (name.Contains ("Sultan")) {
            characterName = languageManager.GetTextValue ("Character.Sultan");
        } else if (name.Contains ("Yeti")) {
            characterName = languageManager.GetTextValue ("Character.Yeti");
        } else if (name.Contains ("Alien")) {
            characterName = languageManager.GetTextValue ("Character.Alien");
        } else if (name.Contains ("Indian")) {
            characterName = languageManager.GetTextValue ("Character.Indian");
        } else if (name.Contains ("Marilyn Monroe")) {
            characterName = languageManager.GetTextValue ("Character.MarilynMonroe");
        } else if (name.Contains ("Pygmy")) {
            characterName = languageManager.GetTextValue ("Character.Pygmy");
        } else if (name.Contains ("Hero")) {
            characterName = languageManager.GetTextValue ("Character.Hero");
        } else if (name.Contains ("Machiavelli")) {
            characterName = languageManager.GetTextValue ("Character.Machiavelli");
        } else if (name.Contains ("African Tribe Warrior")) {
            characterName = languageManager.GetTextValue ("Character.AfricanTribeWarrior");
        } else if (name.Contains ("Aboriginal")) {
            characterName = languageManager.GetTextValue ("Character.Aboriginal");
        } else if (name.Contains ("Viking")) {
            characterName = languageManager.GetTextValue ("Character.Viking");
        } else if (name.Contains ("Farao")) {
            characterName = languageManager.GetTextValue ("Character.Farao");
        } else if (name.Contains ("Gangster")) {
            characterName = languageManager.GetTextValue ("Character.Gangster");
        } else if (name.Contains ("Mummy")) {
            characterName = languageManager.GetTextValue ("Character.Mummy");
        } else if (name.Contains ("Top Player")) {
            characterName = languageManager.GetTextValue ("Leaderboard.TopPlayers");
        }

        // The result is either the translated text for the first matching key or the literal
        // "None".
        return characterName;
    }
}
#pragma warning restore 0618
