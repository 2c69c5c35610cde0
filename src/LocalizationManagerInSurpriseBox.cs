/*
 * Localizes the surprise-box screen. Start takes the LanguageManager singleton, subscribes
 * OnChangeLanguage, reads the saved "CurrentLanguage" name and switches the manager to the
 * matching code. The handler writes localized text into whichever of the four UI Text references
 * are assigned, and repeats this on every later change while subscribed. getCharacterName
 * separately turns a character's display name into its localized name through the cached manager,
 * so it can only be used after Start has set that field. OnDestroy detaches the handler.
 */
using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManagerInSurpriseBox : MonoBehaviour
{
	/// <summary>
	/// Each of these four Text references may be left unassigned; OnChangeLanguage skips a null one
	/// instead of failing.
	/// </summary>
	public Text TapToStopText;
	public Text YouHaveWon;
	public Text TenCoinWonText;
	public Text NotEnoughCoinText;

	// Store a reference to the LanguageManager so we don't have to keep calling LanguageManager.Instance
	private LanguageManager languageManager;

	// Use this for initialization
	void Start ()
	{
		// Get the LanguageManager reference.
		languageManager = LanguageManager.Instance;

		// Listen for Changed Language Event
		languageManager.OnChangeLanguage += OnChangeLanguage;
		// Unlike the game-play manager, this runs directly in Start without waiting a frame, so
		// LanguageManager.Instance must already be reachable here. A missing preference gives
		// "English", which selects "en".
		string currentLanguage = PlayerPrefs.GetString("CurrentLanguage","English");
		// Called after subscribing, so the texts are filled for the starting language as soon as
		// the change is reported through the event.
		SwitchLanguage(currentLanguage);
	}

	/// <summary>
	/// The match is exact and case-sensitive: "Thai" selects "th" and "Malaysia" selects "ms",
	/// while "thai", an empty string or a null name falls through to the default.
	/// </summary>
	void SwitchLanguage(string LanguageName)
	{
		// Uses the same name-to-code table as LocalizationManager and LoadingScene; unknown names select
		// "en".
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
	/// Reaches the manager through LanguageManager.Instance only when HasInstance reports one.
	/// Removing the handler is harmless even if Start never subscribed it.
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
	/// Receives the manager from the event and rewrites each assigned Text from a fixed key, so the
	/// screen updates in place on every language change without being rebuilt.
	/// </summary>
	void OnChangeLanguage(LanguageManager thisLanguageManager)
	{
		if (TapToStopText != null)
		{
			// Update the Text object text to match the String in the Manager with the matching key.
			TapToStopText.text = thisLanguageManager.GetTextValue("SurpriseBox.TapToStop");
		}
		if(YouHaveWon != null)
		{
			// YouHaveWon shows the bare "SurpriseBox.CongratsYouWon" text, and TenCoinWonText
			// below extends the same string.
			YouHaveWon.text = thisLanguageManager.GetTextValue("SurpriseBox.CongratsYouWon");
		}
		if(TenCoinWonText != null)
		{
			// Builds the message by concatenation in a fixed order: with a congratulation text T
			// and a coin word C the result is "T 10 C". The amount 10 is a literal, and the word
			// order stays the same for every language.
			TenCoinWonText.text = thisLanguageManager.GetTextValue("SurpriseBox.CongratsYouWon") + " 10 " + thisLanguageManager.GetTextValue("Coins.Coin");
		}
		if(NotEnoughCoinText != null)
		{
			NotEnoughCoinText.text = thisLanguageManager.GetTextValue("SurpriseBox.NotEnoughCoins");
		}
	}

	/// <summary>
	/// Returns the localized name for a character by testing name against a fixed list of fragments
	/// in order. The first test that passes wins, and "None" is returned when none does. name must
	/// not be null, and languageManager is set only in Start, so calling this earlier has no
	/// manager to ask.
	/// </summary>
	public string getCharacterName(string name)
	{
		string newName = "None";
		// Most tests use Contains, which is case-sensitive and matches anywhere in the string. A
		// name like "Little Penguin" therefore still maps to Character.Penguin, and a name
		// matching several fragments takes the earliest test.
		if(name.Contains("Penguin"))
		{
			newName = languageManager.GetTextValue("Character.Penguin");
		}
		else if(name.Contains("Adult seal"))
		{
			newName = languageManager.GetTextValue("Character.AdultSeal");
		}
		else if(name.Contains("Ermine"))
		{
			newName = languageManager.GetTextValue("Character.ArcticErmine");
		}
		else if(name.Contains("Arctic Hare"))
		{
			newName = languageManager.GetTextValue("Character.ArcticHare");
		}
		else if(name.Equals("Baby"))
		{
			// Baby, Baby Seal, Duck and Duckling are tested with Equals, so only those exact names
			// match. "Baby Seal" therefore skips the "Baby" test and reaches its own, and
			// "Duckling" is not taken as "Duck".
			newName  = languageManager.GetTextValue("Character.Baby");
		}
		else if(name.Equals("Baby Seal"))
		{
			newName = languageManager.GetTextValue("Character.BabySeal");
		}
		else if(name.Contains("Boy"))
		{
			newName = languageManager.GetTextValue("Character.Boy");
		}
		else if(name.Contains("Cariboe"))
		{
			newName = languageManager.GetTextValue("Character.Cariboe");
		}
		else if(name.Contains("Cat"))
		{
			newName = languageManager.GetTextValue("Character.Cat");
		}
		else if(name.Contains("Cowboy"))
		{
			// Cowboy is tested before Cow because "Cowboy" also contains "Cow". It does not stop
			// at the earlier "Boy" test, since Contains is case-sensitive and "Cowboy" has a
			// lowercase "boy".
			newName = languageManager.GetTextValue("Character.Cowboy");
		}
		else if(name.Contains("Cow"))
		{
			newName = languageManager.GetTextValue("Character.CashCow");
		}
		else if(name.Contains("Crab"))
		{
			newName = languageManager.GetTextValue("Character.Crab");
		}
		else if(name.Contains("Dall"))
		{
			newName = languageManager.GetTextValue("Character.DallSheep");
		}
		else if(name.Contains("Dog"))
		{
			newName = languageManager.GetTextValue("Character.Dog");
		}
		else if(name.Equals("Duck"))
		{
			newName = languageManager.GetTextValue("Character.Duck");
		}
		else if(name.Equals("Duckling"))
		{
			newName = languageManager.GetTextValue("Character.Duckling");
		}
		else if(name.Contains("Eskimo"))
		{
			newName = languageManager.GetTextValue("Character.Eskimo");
		}
		else if(name.Contains("Girl"))
		{
			newName = languageManager.GetTextValue("Character.Girl");
		}
		else if(name.Contains("Goat"))
		{
			newName = languageManager.GetTextValue("Character.Goat");
		}
		else if(name.Contains("Grandma"))
		{
			newName = languageManager.GetTextValue("Character.Grandma");
		}
		else if(name.Contains("Grandpa"))
		{
			newName = languageManager.GetTextValue("Character.Grandpa");
		}
		else if(name.Contains("Horse"))
		{
			newName = languageManager.GetTextValue("Character.Horse");
		}
		else if(name.Contains("Jeremy"))
		{
			newName = languageManager.GetTextValue("Character.JumpingJeremy");
		}
		else if(name.Contains("Moose"))
		{
			newName = languageManager.GetTextValue("Character.Moose");
		}
		else if(name.Contains("Peacock"))
		{
			newName = languageManager.GetTextValue("Character.Peacock");
		}
		else if(name.Contains("Pig"))
		{
			newName = languageManager.GetTextValue("Character.Pig");
		}
		else if(name.Contains("Polar Fox"))
		{
			newName = languageManager.GetTextValue("Character.PolarFox");
		}
		else if(name.Contains("Reindeer"))
		{
			newName = languageManager.GetTextValue("Character.Reindeer");
		}
		else if(name.Contains("Robot"))
		{
			newName = languageManager.GetTextValue("Character.Robot");
		}
		else if(name.Contains("Santa"))
		{
			newName = languageManager.GetTextValue("Character.SantaClaus");
		}
		else if(name.Contains("Scarecrow"))
		{
			newName = languageManager.GetTextValue("Character.Scarecrow");
		}
		else if(name.Contains("Seagull"))
		{
			newName = languageManager.GetTextValue("Character.Seagull");
		}
		else if(name.Contains("Sheep"))
		{
			newName = languageManager.GetTextValue("Character.Sheep");
		}
		else if(name.Contains("Snow mouse"))
		{
			newName = languageManager.GetTextValue("Character.SnowMouse");
		}
		else if(name.Contains("owl"))
		{
			// The fragment here is lowercase "owl", so a name such as "Snow owl" that reaches this
			// test maps to Character.SnowOwl. Moving this test would change which names it
			// catches.
			newName = languageManager.GetTextValue("Character.SnowOwl");
		}
		else if(name.Contains("Rabbit"))
		{
			newName = languageManager.GetTextValue("Character.SnowRabbit");
		}
		else if(name.Contains("Turkey"))
		{
			newName = languageManager.GetTextValue("Character.Turkey");
		}
		else if(name.Contains("Vampire"))
		{
			newName = languageManager.GetTextValue("Character.Vampire");
		}
		else if(name.Contains("Walrus"))
		{
			newName = languageManager.GetTextValue("Character.Walrus");
		}
		else if(name.Contains("Wolf"))
		{
			newName = languageManager.GetTextValue("Character.WhiteWolf");
		}
		else if(name.Contains("Zombie"))
		{
			newName = languageManager.GetTextValue("Character.Zombie");
		}
		else if(name.Contains("Masai Warrior"))
		{
			newName = languageManager.GetTextValue("Character.MasaiWarrior");
		}
		else if(name.Contains("Flea"))
		{
			newName = languageManager.GetTextValue("Character.Flea");
		}
		else if(name.Contains("Big Mama"))
		{
			newName = languageManager.GetTextValue("Character.BigMama");
		}
		else if(name.Contains("Fatty"))
		{
			newName = languageManager.GetTextValue("Character.Fatty");
		}
		else if(name.Contains("Drunk"))
		{
			newName = languageManager.GetTextValue("Character.Drunk");
		}
		else if(name.Contains("HunchBack"))
		{
			newName = languageManager.GetTextValue("Character.Hunchback");
		}
		else if(name.Contains("Biker"))
		{
			newName = languageManager.GetTextValue("Character.Biker");
		}
		else if(name.Contains("Wizard"))
		{
			newName = languageManager.GetTextValue("Character.Wizard");
		}
		else if(name.Contains("Soldier"))
		{
			newName = languageManager.GetTextValue("Character.Soldier");
		}
		else if(name.Contains("Gladiator"))
		{
			newName = languageManager.GetTextValue("Character.Gladiator");
		}
		else if(name.Contains("Orc"))
		{
			newName = languageManager.GetTextValue("Character.Orc");
		}
		else if(name.Contains("Cyclops"))
		{
			newName = languageManager.GetTextValue("Character.Cyclops");
		}
		else if(name.Contains("Angel"))
		{
			newName = languageManager.GetTextValue("Character.Angel");
		}
		else if(name.Contains("Coyote"))
		{
			newName = languageManager.GetTextValue("Character.Coyote");
		}
		else if(name.Contains("Dodo"))
		{
			newName = languageManager.GetTextValue("Character.Dodo");
		}
		else if(name.Contains("Mantis Shrimp"))
		{
			newName = languageManager.GetTextValue("Character.MantisShrimp");
		}
		else if(name.Contains("Mexican"))
		{
			newName = languageManager.GetTextValue("Character.Mexican");
		}
		else if(name.Contains("Seahorse"))
		{
			newName = languageManager.GetTextValue("Character.Seahorse");
		}
		else if(name.Contains("Spider"))
		{
			newName = languageManager.GetTextValue("Character.Spider");
		}
		else if(name.Contains("American Football Player"))
		{
			newName = languageManager.GetTextValue("Character.AmericanFootballPlayer");
		}
		else if(name.Contains("Mouse"))
		{
			// A name containing "Snow mouse" is caught earlier by its own test, so only names with
			// a capital "Mouse" that passed every test above arrive here.
			newName = languageManager.GetTextValue("Character.Mouse");
		}
		else if(name.Contains("Ninja"))
		{
			newName = languageManager.GetTextValue("Character.Ninja");
		}
		else if(name.Contains("Sumo"))
		{
			newName = languageManager.GetTextValue("Character.Sumo");
		}
		else if(name.Contains("Astronaut"))
		{
			newName = languageManager.GetTextValue("Character.Astronaut");
		}
		else if(name.Contains("Bowler"))
		{
			newName = languageManager.GetTextValue("Character.Bowler");
		}
		else if(name.Contains("T - Rex"))
		{
			newName = languageManager.GetTextValue("Character.Trex");
		}
		else if(name.Contains("Fire Dragon"))
		{
			newName = languageManager.GetTextValue("Character.FireDragon");
		}
		else if(name.Contains("Judoka"))
		{
			newName = languageManager.GetTextValue("Character.Judoka");
		}
		else if(name.Contains("Knight"))
		{
			newName = languageManager.GetTextValue("Character.Knight");
		}
		else if(name.Contains("Cross Country Skier"))
		{
			newName = languageManager.GetTextValue("Character.CrossCountrySkier");
		}
		else if(name.Contains("Ghost"))
		{
			newName = languageManager.GetTextValue("Character.Ghost");
		}
		else if(name.Contains("Medicine Man"))
		{
			newName = languageManager.GetTextValue("Character.MedicineMan");
		}
		else if(name.Contains("Mole"))
		{
			newName = languageManager.GetTextValue("Character.Mole");
		}
		else if(name.Contains("Sultan"))
		{
			newName = languageManager.GetTextValue("Character.Sultan");
		}
		else if(name.Contains("Yeti"))
		{
			newName = languageManager.GetTextValue("Character.Yeti");
		}
		else if(name.Contains("Alien"))
		{
			newName = languageManager.GetTextValue("Character.Alien");
		}
		else if(name.Contains("Indian"))
		{
			newName = languageManager.GetTextValue("Character.Indian");
		}
		else if(name.Contains("Marilyn Monroe"))
		{
			newName = languageManager.GetTextValue("Character.MarilynMonroe");
		}
		else if(name.Contains("Pygmy"))
		{
			newName = languageManager.GetTextValue("Character.Pygmy");
		}
		else if(name.Contains("Hero"))
		{
			newName = languageManager.GetTextValue("Character.Hero");
		}
		else if(name.Contains("Machiavelli"))
		{
			newName = languageManager.GetTextValue("Character.Machiavelli");
		}
		else if(name.Contains("African Tribe Warrior"))
		{
			newName = languageManager.GetTextValue("Character.AfricanTribeWarrior");
		}
		else if(name.Contains("Aboriginal"))
		{
			newName = languageManager.GetTextValue("Character.Aboriginal");
		}
		else if(name.Contains("Viking"))
		{
			newName = languageManager.GetTextValue("Character.Viking");
		}
		else if(name.Contains("Farao"))
		{
			newName = languageManager.GetTextValue("Character.Farao");
		}
		else if(name.Contains("Gangster"))
		{
			newName = languageManager.GetTextValue("Character.Gangster");
		}
		else if(name.Contains("Mummy"))
		{
			newName = languageManager.GetTextValue("Character.Mummy");
		}
		else if(name.Contains("Top Player"))
		{
			// The last test maps "Top Player" to a leaderboard key rather than a character key.
			newName = languageManager.GetTextValue("Leaderboard.TopPlayers");
		}

		// newName is still "None" if no test matched; otherwise it holds whatever GetTextValue
		// returned for the chosen key.
		return newName;
	}


}
