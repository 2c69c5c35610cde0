// The wheel of fortune in the SurpriseBox scene, and the rules it rests on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test boots without a scene, so prefs are set before the surprise box scene reads them.
	/// </summary>
	public class SurpriseBoxTests
	{
		// The scene as the menu leaves it: coins, the current character, the language; then its first second.
		static RotatingWheel Enter(int coins, string language = "English", int seed = 7)
		{
			Game.Boot();
			PlayerPrefs.SetInt("Coins", coins);
			PlayerPrefs.SetString("CurrentCharacterName", "Penguin");
			PlayerPrefs.SetString("CurrentLanguage", language);
			// The seed is set before loading, so the panels drawn on load are the same on every
			// run. The default of 7 fixes which character a spin wins.
			Random.InitState(seed);
			Engine.LoadScene("SurpriseBox");
			Game.Seconds(1f);
			return Game.Find("Wheel").GetComponent<RotatingWheel>();
		}



		static List<string> Panels()
		{
			// Panel objects are named Plane001 to Plane008 by appending k from 1 to 8.
			return Enumerable.Range(1, 8).Select(k => Game.Find("Plane00" + k).transform.Find("HolderImage")
				.GetComponent<SpriteRenderer>().sprite.name).ToList();
		}

		// The spin button, a tap once it turns, then the slow-down to the end and the win page.
		static void Spin()
		{
			Game.Find("Wheel").SendMessage("RotateTheWheel");
			Game.Seconds(1f);
			// The touch one second into the spin starts the slow-down. Twelve seconds cover the
			// slow-down and the win page, which is not up 9 s after the tap but is up by 12.
			Input.SetTouch(Vector2.zero, TouchPhase.Began);
			Game.Seconds(12f);
		}

		// The panel nearest the pointer, by the wheel's turn.
		static string UnderPointer()
		{
			Vector3 p = Game.Find("Pointer").transform.position;
			// Ties in distance go to the lowest-numbered panel, because OrderBy keeps the original
			// order.
			return Enumerable.Range(1, 8).Select(k => Game.Find("Plane00" + k))
				.OrderBy(g => (g.transform.position - p).magnitude).First().transform.Find("HolderImage").GetComponent<SpriteRenderer>().sprite.name;
		}

		[Fact]
		public void SpinWinsTheCharacterUnderThePointer_ThenPlaysWithIt()
		{
			Enter(12, "German");
			Assert.Equal("12", Game.Text("CoinCounter"));
			Assert.Equal("5", Game.Text("SpinCost"));
			// The touch that taps the spin button does not slow the wheel.
			Input.SetTouch(Vector2.zero, TouchPhase.Began);
			Game.Find("Wheel").SendMessage("RotateTheWheel");
			// 12 coins minus the cost of 5 leaves 7, saved and shown as soon as the spin starts.
			Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("7", Game.Text("CoinCounter"));
			Game.Seconds(1f);
			Assert.True(Game.Active("TapToStopText"));
			Assert.Equal("Tippen zum Anhalten", Game.Text("TapToStopText"));
			Assert.True(Game.Find("Main Camera").GetComponent<AudioSource>().isPlaying);
			Assert.False(Game.Find("SpinButton").GetComponent<Button>().interactable);
			Input.SetTouch(Vector2.zero, TouchPhase.Began);
			Game.Seconds(9f);
			Assert.False(Game.Active("WinCanvas"));
			Game.Seconds(3f);

			string won = UnderPointer();
			Assert.True(Game.Active("WinCanvas"));
			Assert.Equal(won, Game.Find("CharacterImage").GetComponent<Image>().sprite.name);
			Assert.Equal(won, PlayerPrefs.GetString("CurrentCharacterName"));
			Assert.Equal("Y", new SQLQuery().returnCharacterDetail(won).getIsCharacterActive());
			// Seed 7 fixes the winner, so its German name can be asserted exactly.
			Assert.Equal("Engel", Game.Text("CharacterName"));
			Assert.False(Game.Active("TapToStopText"));
			Assert.False(Game.Find("Main Camera").GetComponent<AudioSource>().isPlaying);
			Assert.True(Game.Find("SpinButton").GetComponent<Button>().interactable);

			Game.Find("PlayButton").GetComponent<Button>().onClick.Invoke();
			Game.Seconds(5f);
			Assert.Equal("CS_Game", Application.loadedLevelName);
			Assert.Equal(won, PlayerPrefs.GetString("CurrentCharacterName"));
		}

		[Fact]
		public void Panels_HoldEightDifferentCharacters_WeightedByPrice()
		{
			Game.Boot();
			Engine.LoadScene("SurpriseBox");
			RotatingWheel wheel = Game.Find("Wheel").GetComponent<RotatingWheel>();
			// Four characters at each price the wheel gives, and free (0) and 359 ones it never gives.
			string[] names = { "Cat", "Dog", "Pig", "Boy", "Cowboy", "Goat", "Turkey", "Orc", "Robot", "Zombie", "Yeti", "Viking",
				"Penguin", "Moose", "Flea", "Ninja" };
			// The wheel's list is replaced by sixteen named test sprites before the first draw,
			// seeded with 3.
			wheel.spriteList = names.Select(n => Host.Kit.Sprite(n)).ToList();
			Random.InitState(3);
			Game.Seconds(0.1f);
			Dictionary<string, int> count = names.ToDictionary(n => n, n => 0);
			for (int i = 0; i < 300; i++)
			{
				List<string> panels = Panels();
				Assert.Equal(8, panels.Distinct().Count());
				// With 16 candidates and 8 panels, the other 8 must remain in constantSpriteList
				// after every refill.
				Assert.Equal(names.Length - 8, wheel.constantSpriteList.Count);
				panels.ForEach(n => count[n]++);
				// DismissWinCanvas refills the panels, giving 300 draws of 8 panels, 2400 entries
				// in all.
				Game.Find("Wheel").SendMessage("DismissWinCanvas");
			}
			// Sum(n) adds the counts of the four names from index n: 0 is Cat to Boy, 4 is Cowboy
			// to Turkey, 8 is Orc to Viking, and 12 is Penguin to Ninja. The asserts require the
			// last group never to appear and each cheaper group to appear more often.
			int Sum(int from) { return names.Skip(from).Take(4).Sum(n => count[n]); }
			Assert.Equal(0, Sum(12) + count["Ninja"]);
			Assert.True(Sum(0) > Sum(4) && Sum(4) > Sum(8) && Sum(8) > 0, Sum(0) + " " + Sum(4) + " " + Sum(8));
		}

		[Fact]
		public void TooFewCoins_OfferAVideoEvery25Minutes_ElseThePrompt()
		{
			Enter(3);
			Game.Find("Wheel").SendMessage("RotateTheWheel");
			// Three coins is below the cost of 5, so while a video is available the video offer
			// replaces the prompt, and no coins are taken.
			Assert.True(Game.Active("VideoPanel"));
			Assert.False(Game.Active("PromptCanvas"));
			Assert.Equal(3, PlayerPrefs.GetInt("Coins"));
			Game.Find("WatchVideoButton").GetComponent<Button>().onClick.Invoke();
			Game.Seconds(0.1f);
			// Watching adds 10 coins, 3 + 10 = 13, both stored and shown.
			Assert.Equal(13, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("13", Game.Text("CoinCounter"));
			Assert.Equal("Congratulations! You won 10 Coins", Game.Text("TenCoinWonText"));
			Assert.False(Game.Active("VideoPanel"));
			// The watched video used up its offer: a new one is requested.
			Assert.Equal(2, Engine.Logs.Count(l => l.Contains("RequestBrandEngageOffers")));

			// Straight after a watched video, the stored time blocks a new offer, so 4 coins give
			// the prompt instead.
			PlayerPrefs.SetInt("Coins", 4);
			Game.Find("Wheel").SendMessage("RotateTheWheel");
			Assert.False(Game.Active("VideoPanel"));
			Assert.True(Game.Active("PromptCanvas"));
			Assert.Equal("Not enough coins", Game.Text("NotEnoughCoinText"));
			Game.Find("PromptOkButton").GetComponent<Button>().onClick.Invoke();
			Game.Seconds(0.5f);
			Assert.False(Game.Active("PromptCanvas"));

			// Moving the stored time one minute into the past makes the offer available again.
			PlayerPrefs.SetString("nextVideoShowingDate", System.DateTime.Now.AddMinutes(-1).ToString());
			Game.Find("Wheel").SendMessage("RotateTheWheel");
			Assert.True(Game.Active("VideoPanel"));
			Assert.Equal(4, PlayerPrefs.GetInt("Coins"));
		}

		[Fact]
		public void AfterAWin_DismissRefillsThePanels_AndBackRestoresTheCharacter()
		{
			// Five coins is exactly one spin, leaving 0 afterwards.
			RotatingWheel wheel = Enter(5);
			// The win page names each wheel character as itself: not "None", nor another character of the database.
			IEnumerable<string> keys = new SQLQuery().returnCharacterList().Keys;
			LocalizationManagerInSurpriseBox texts = wheel.GetComponent<LocalizationManagerInSurpriseBox>();
			// Each wheel sprite's localized name must be neither "None" nor the key of another
			// database character.
			Assert.All(wheel.spriteList, s => Assert.DoesNotContain(texts.getCharacterName(s.name), keys.Where(k => k != s.name).Append("None")));
			List<string> before = Panels();
			Spin();
			string won = UnderPointer();
			Assert.Equal(won, PlayerPrefs.GetString("CurrentCharacterName"));
			Assert.Equal(0, PlayerPrefs.GetInt("Coins"));

			Game.Find("SpinAgainButton").GetComponent<Button>().onClick.Invoke();
			Game.Seconds(0.5f);
			Assert.False(Game.Active("WinCanvas"));
			// Spin again refills the panels with a new draw that keeps the 8 distinct and 8
			// leftover rule.
			Assert.NotEqual(before, Panels());
			Assert.Equal(8, Panels().Distinct().Count());
			Assert.Equal(wheel.spriteList.Count - 8, wheel.constantSpriteList.Count);

			// Back restores the character stored on entry and sets IsLoadMenu before PreLoader
			// loads. The won character stays active in the database.
			Game.Find("BackButton").GetComponent<Button>().onClick.Invoke();
			Assert.Equal("Penguin", PlayerPrefs.GetString("CurrentCharacterName"));
			Assert.Equal(1, PlayerPrefs.GetInt("IsLoadMenu"));
			Game.Seconds(0.1f);
			Assert.Equal("PreLoader", Application.loadedLevelName);
			Assert.Equal("Y", new SQLQuery().returnCharacterDetail(won).getIsCharacterActive());
		}
	}
}
