// The start menu through the CS_StartMenu scene, reached from PreLoader as at launch.
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every test here starts from Game.Boot, either directly or through Menu. The timing asserts
	/// count seconds from the Random.InitState(1) call that Menu and the last test make once the
	/// menu scene is loaded.
	/// </summary>
	public class StartMenuTests
	{
		// Launches, waits for the menu, then runs on (the menu's texts are set a second after it starts).
		internal static void Menu(float after = 1.2f)
		{
			// The OpenIAB reset comes before Game.Boot, so it is already in place when PreLoader
			// starts.
			OnePF.OpenIAB.ResetForTest();
			// The loop below steps single frames until PreLoader has moved on to CS_StartMenu,
			// however many frames that takes.
			Game.Boot("PreLoader");
			while (Application.loadedLevelName != "CS_StartMenu") Engine.Frame();
			// The scenery's random delays and the daily prize, the same on every run.
			Random.InitState(1);
			// The default of 1.2 s passes the one-second text setup. Tests that pass 0.1 check
			// start-up state or act before the texts are set.
			Game.Seconds(after);
		}

		/// <summary>
		/// Arguments are split on single spaces, so "press Button 2" reaches the host as three
		/// words: press, Button and 2.
		/// </summary>
		internal static void Do(string command) { Host.Program.Run(command.Split(' ')); }
		/// <summary>
		/// Each call targets the StartMenuController object by name, with the menu method as the
		/// message.
		/// </summary>
		internal static void Send(string method) { Host.Program.Send("StartMenuController", method); }
		/// <summary>
		/// The tests treat the first AudioSource on GlobalSoundController as the menu music.
		/// </summary>
		static AudioSource Music { get { return GlobalSoundController.instance.GetComponents<AudioSource>()[0]; } }

		[Fact]
		public void MenuShowsHighScoreAndSeededCoinsWithMusicOn()
		{
			// A fresh boot stores no score or coin prefs, so these values are the game's first-run
			// defaults.
			Menu(0.1f);
			Assert.Equal("HIGH SCORE - 0", Game.Text("HighScoreText"));
			Assert.Equal("25", Game.Text("TotalCoinsText"));
			Assert.True(Music.isPlaying);
			Assert.Equal("SoundOn", Game.Find("SoundButton").GetComponent<Image>().overrideSprite.name);
		}

		[Fact]
		public void StoredScoreAndCoinsAreShownAndSoundOffKeepsTheMusicOff()
		{
			// Booting without a scene lets the prefs be set before PreLoader reads them. PreLoader
			// is then loaded by hand instead of through Menu.
			Game.Boot();
			PlayerPrefs.SetInt("HighScore", 42);
			PlayerPrefs.SetInt("Coins", 7);
			PlayerPrefs.SetInt("sound", 0);
			Engine.LoadScene("PreLoader");
			while (Application.loadedLevelName != "CS_StartMenu") Engine.Frame();
			Game.Seconds(0.1f);
			Assert.Equal("HIGH SCORE - 42", Game.Text("HighScoreText"));
			Assert.Equal("7", Game.Text("TotalCoinsText"));
			// With sound stored as 0, the music must not start at all, not just be muted.
			Assert.False(Music.isPlaying);
			Assert.Equal("SoundOff", Game.Find("SoundButton").GetComponent<Image>().overrideSprite.name);
		}

		[Fact]
		public void SoundToggleSavesPausesAndPlays()
		{
			Menu(0.1f);
			// Each toggle flips the stored flag, so the first call turns sound off and saves 0.
			// The second turns it back on and must also resume the music.
			Send("toggleSoundOnOff");
			Assert.Equal(0, PlayerPrefs.GetInt("sound"));
			Assert.False(Music.isPlaying);
			Assert.Equal("SoundOff", Game.Find("SoundButton").GetComponent<Image>().overrideSprite.name);
			Send("toggleSoundOnOff");
			Assert.Equal(1, PlayerPrefs.GetInt("sound"));
			Assert.True(Music.isPlaying);
			Assert.Equal("SoundOn", Game.Find("SoundButton").GetComponent<Image>().overrideSprite.name);
		}

		[Fact]
		public void PagesPanelExitAndTheBackKeyInTheCodesOrder()
		{
			Menu();
			Send("ShowSettingsPage");
			Assert.True(Game.Active("SettingsCanvas"));
			Assert.False(Game.Active("MainMenuCanvas"));
			// The leaderboard opens over the settings page. Escape then closes only the topmost
			// page: first the leaderboard, then settings, back to the main menu.
			Send("toggleLeaderBoardCanvas");
			Do("key Escape");
			Assert.False(Game.Active("LeaderBoardCanvas"));
			Assert.True(Game.Active("SettingsCanvas"));
			Do("key Escape");
			Assert.False(Game.Active("SettingsCanvas"));
			Assert.True(Game.Active("MainMenuCanvas"));

			Send("OnPlayClick");
			// One second lets the character page finish opening before Escape leaves it.
			Game.Seconds(1f);
			Do("key Escape");
			Game.Seconds(0.5f);
			Assert.False(Game.Active("CharacterCanvas"));
			// Leaving the character page must both disable the carousel's CharacterController and
			// bring Main Camera back.
			Assert.False(Game.Find("StartMenuController").GetComponent<CharacterController>().enabled);
			Assert.True(Game.Active("Main Camera"));

			Animator panel = Game.Find("RightPanel").GetComponent<Animator>();
			Animator rotation = Game.Find("RotationButton").GetComponent<Animator>();
			// The right panel starts raised. togglePanelRight lowers it and clears the rotation
			// button's clockwise flag together.
			Assert.True(panel.GetBool("isPanelUp"));
			Send("togglePanelRight");
			Assert.False(panel.GetBool("isPanelUp"));
			Assert.False(rotation.GetBool("isButtonClock"));

			// On the bare main menu, Escape opens the exit prompt and a second Escape closes it.
			Do("key Escape");
			Assert.True(Game.Active("ExitCanvas"));
			Do("key Escape");
			Assert.False(Game.Active("ExitCanvas"));
			Do("key Escape");
			// The quit is sent directly rather than tapped; only Engine.QuitRequested is checked.
			Send("ExitApplication");
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void SettingsReopenedWhileTheirHideClipPlaysStayOpenAndNoClipStaysCounted()
		{
			Menu();
			GameObject settings = Game.Find("SettingsCanvas");
			// Real 0.25 s show and hide clips are attached so that hiding actually plays a clip.
			// Without them, the hide-then-reopen race would not occur.
			Host.Kit.Animation(settings, Host.Kit.AnimClip("PanelShow", 0.25f), Host.Kit.AnimClip("PanelHide", 0.25f));
			settings.GetComponent<CPanel>().show = "PanelShow";
			settings.GetComponent<CPanel>().hide = "PanelHide";
			// CPanel.uiAnimation is static, so the count is recorded first and compared at the end
			// instead of being expected to be zero.
			int running = CPanel.uiAnimation;
			Send("ShowSettingsPage");
			Engine.Frame();
			// The hide is sent one frame after the show, and the reopen one frame after the hide,
			// so the reopen lands while the hide clip is still running. After 0.5 s both clips are
			// over.
			Send("hideSettingsPage");
			Engine.Frame();
			Send("ShowSettingsPage");
			Game.Seconds(0.5f);
			Assert.True(Game.Active("SettingsCanvas"));
			Assert.Equal(running, CPanel.uiAnimation);
		}

		[Fact]
		public void LanguageListSwitchesTheMenuAndIsSaved()
		{
			Menu();
			Send("ShowSettingsPage");
			Send("toggleLanguagePanel");
			Engine.Frame();
			// Rows are taken in hierarchy order from the buttons under LanguageContent, so index 0
			// is English and index 1 is German.
			GameObject[] rows = Game.Find("LanguageContent").GetComponentsInChildren<Button>().Select(b => b.gameObject).ToArray();
			Assert.Equal(new[] { "English", "German" }, rows.Select(r => r.transform.Find("LanguageName").GetComponent<Text>().text));
			Assert.Equal("LanguageRowSelected", rows[0].GetComponent<Image>().sprite.name);
			// Before any switch, the unselected row has no sprite at all. After a switch, the
			// deselected row gets the LanguageRow sprite instead.
			Assert.Null(rows[1].GetComponent<Image>().sprite);
			Assert.Equal("Settings", Game.Text("SettingHeading"));

			// Pressing the second button picks German, which is saved under CurrentLanguage. The
			// open settings page and the menu's high-score text are re-translated at once.
			Do("press Button 2");
			Assert.Equal("German", PlayerPrefs.GetString("CurrentLanguage"));
			Assert.Equal("Einstellungen", Game.Text("SettingHeading"));
			Assert.Equal("HIGHSCORE - 0", Game.Text("HighScoreText"));
			Assert.Equal("LanguageRow", rows[0].GetComponent<Image>().sprite.name);
			Assert.Equal("LanguageRowSelected", rows[1].GetComponent<Image>().sprite.name);

			// The game's texts follow the saved choice.
			LocalizationManagerInGamePlay inGame = new GameObject("InGame").AddComponent<LocalizationManagerInGamePlay>();
			// The new component needs its start to run before its strings are read.
			Game.Seconds(0.1f);
			Assert.Equal("Diese Fähigkeit ist gerade nicht verfügbar", inGame.AbilityCurrentlyNotAvailable);
		}

		[Fact]
		public void LanguageListOpenedBeforeItIsFilledHighlightsAndSwitches()
		{
			// Menu(0.1f) opens the language list before the menu's one-second text setup has run.
			// The 1.2 s wait then passes that setup with the list already open.
			Menu(0.1f);
			Send("ShowSettingsPage");
			Send("toggleLanguagePanel");
			Game.Seconds(1.2f);
			GameObject[] rows = Game.Find("LanguageContent").GetComponentsInChildren<Button>().Select(b => b.gameObject).ToArray();
			Assert.Equal(2, rows.Length);
			Assert.Equal("LanguageRowSelected", rows[0].GetComponent<Image>().sprite.name);
			Do("press Button 2");
			Assert.Equal("Einstellungen", Game.Text("SettingHeading"));
			Assert.Equal("LanguageRowSelected", rows[1].GetComponent<Image>().sprite.name);
		}

		[Theory]
		[InlineData("ChineseSimplified", "zh-CHS")]
		[InlineData("ChineseTraditional", "zh-CHT")]
		public void ChineseNamesSelectTheirCodesInGameAndSurpriseBox(string language, string code)
		{
			// No scene is loaded here; only the two localization components read the stored
			// language name.
			Game.Boot();
			PlayerPrefs.SetString("CurrentLanguage", language);
			new GameObject("InGame").AddComponent<LocalizationManagerInGamePlay>();
			Game.Seconds(0.1f);
			// Exactly one log after the first component shows that the name was turned into its
			// code, for example ChineseSimplified into zh-CHS. The count of two after the second
			// shows that the surprise box component does the same.
			Assert.Single(Engine.Logs, l => l.Contains("no language file for '" + code + "'"));
			new GameObject("Box").AddComponent<LocalizationManagerInSurpriseBox>();
			Game.Seconds(0.1f);
			Assert.Equal(2, Engine.Logs.Count(l => l.Contains("no language file for '" + code + "'")));
		}

		[Fact]
		public void CarouselShowcasesGreysLockedOnesAndPlaysWithTheChosenOne()
		{
			Menu();
			Send("OnPlayClick");
			Game.Seconds(1f);
			// After one second on the character page, Penguin, the default character, is centred
			// and playable.
			Assert.Equal("Penguin", Game.Text("CharacterNameText"));
			Assert.False(Game.Active("BuyButton"));
			Assert.True(Game.Find("CharacterPlayButton").GetComponent<Button>().interactable);
			CharacterController cc = Game.Find("StartMenuController").GetComponent<CharacterController>();
			// Locked ones are greyed, Ninja and Bowler among them under their own names.
			foreach (string locked in new[] { "Baby Seal", "Ninja", "Bowler" })
				Assert.Same(cc.returnDeactivatedSprite(locked).texture, Game.Find(locked).GetComponent<Renderer>().material.mainTexture);
			// Slot1's first child is expected to carry no texture at all.
			Assert.Null(Game.Find("Slot1").transform.GetChild(0).GetComponent<Renderer>().material.mainTexture);

			// Dragging left by one slot spacing centres the next character, Baby Seal.
			Host.Program.Drag("CharacterScroll", -Host.StartMenuScene.SlotSpacing, 0f);
			Game.Seconds(1f);
			Assert.Equal("Baby Seal", Game.Text("CharacterNameText"));
			Assert.Equal("Special Ability - Swim on Water", Game.Text("SpecialPowerText"));
			Assert.True(Game.Active("BuyButton"));
			Assert.Equal("Tap to get it (€ 1.79)", Game.Find("BuyButton").GetComponentInChildren<Text>().text);
			Assert.False(Game.Find("CharacterPlayButton").GetComponent<Button>().interactable);
			// Tapping the centre of the locked, centred character starts a purchase, which the
			// test billing logs as cancelled.
			Host.Program.Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
			Assert.True(Game.Logged("purchaseProduct sku_baby_seal: cancelled"));
			// A finger dragged across and lifted over the showcase is a swipe, not a tap.
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			// The touch begins 300 px right of centre and ends at centre. Single checks that no
			// second purchase followed the first tap's log.
			Input.SetTouch(centre + Vector2.right * 300f, TouchPhase.Began); Engine.Frame();
			Input.SetTouch(centre, TouchPhase.Moved); Engine.Frame();
			Input.SetTouch(centre, TouchPhase.Ended); Engine.Frame();
			Assert.Single(Engine.Logs, l => l.Contains("purchaseProduct sku_baby_seal"));
			// Penguin left during its replay wait; Baby Seal's clip still replays.
			Game.Seconds(3.5f);
			Assert.True(Game.Find("Baby Seal").GetComponent<Animation>().isPlaying);

			// Dragged on at 120 frames a second, Baby Seal still gets back to rest.
			Transform scroll = Game.Find("CharacterScroll").transform;
			// Twenty steps of 0.2 slot spacing move the scroll four slots in 20/120 s, about 0.17
			// s, at a short frame time. The second that follows lets the carousel settle.
			for (int i = 0; i < 20; i++) { scroll.localPosition -= new Vector3(0.2f * Host.StartMenuScene.SlotSpacing, 0f, 0f); Engine.Frame(1f / 120f); }
			Game.Seconds(1f);
			Assert.Equal(234f, Game.Find("Baby Seal").transform.localPosition.z, 3);
			Assert.Equal("Adult Seal", Game.Text("CharacterNameText"));
			// The chosen character is saved and PreLoader loads first; CS_Game follows within 3.5
			// s.
			Send("goToPlayScene");
			Engine.Frame();
			Assert.Equal("PreLoader", Application.loadedLevelName);
			Assert.Equal("Adult Seal", PlayerPrefs.GetString("CurrentCharacterName"));
			Game.Seconds(3.5f);
			Assert.Equal("CS_Game", Application.loadedLevelName);
		}
		[Fact]
		public void SceneryHopsMovesBlinksAndTheIcebergBurstsOnAClick()
		{
			Menu(0.1f);
			Transform hopper = Game.Find("Hopper").transform, ball = Game.Find("IceBall1").transform, gull = Game.Find("Seagull").transform;
			Vector3 center = Game.Find("Lighthouse").transform.position;
			float gullRadius = Vector3.Distance(gull.position, center), gullX = gull.position.x, ballX = ball.position.x;
			Game.Seconds(2f);
			// After 2 s the hopper has moved more than 3 below its start z of 13.812.
			Assert.True(hopper.position.z < 13.812f - 3f);
			Assert.True(Game.Find("Sheep").activeSelf);
			// Two seconds moving 2 to lower x means the ice ball travels about 1 unit a second.
			Assert.Equal(ballX - 2f, ball.position.x, 1);
			// The seagull keeps its distance from the lighthouse while its x changes, so it
			// circles the lighthouse.
			Assert.Equal(gullRadius, Vector3.Distance(gull.position, center), 2);
			Assert.NotEqual(gullX, gull.position.x);

			Host.Program.Send("FloodLight", "setAeroplaneStatus");
			Game.Seconds(1f);
			Assert.True(Game.Active("RedLight") || Game.Active("BlueLight"));
			Assert.True(Game.Find("AirStrip").GetComponent<AudioSource>().isPlaying);
			// The lights and siren run for less than 4 s after the signal. The blink light is also
			// off 4 s later.
			Game.Seconds(3f);
			Assert.False(Game.Active("RedLight") || Game.Active("BlueLight"));
			Assert.False(Game.Find("AirStrip").GetComponent<AudioSource>().isPlaying);
			Game.Seconds(4f);
			Assert.False(Game.Active("BlinkLight"));
			// The other characters come out after 5 to 15 s (the seal at 12.7 s on the menu's seed).
			GameObject seal = Game.Find("Walker1").GetComponent<OtherCharacterMovement>().character;
			// The clock since the seed is 0.1 + 2 + 1 + 3 + 4 = 10.1 s here, and 13.1 s after the
			// next wait. The seal's 12.7 s falls between the two.
			Assert.False(seal.activeSelf);
			Game.Seconds(3f);
			Assert.True(seal.activeSelf);

			Transform camera = Game.Find("Main Camera").transform;
			Vector3 rest = camera.localPosition;
			Do("click");
			Engine.Frame();
			// A click shakes the camera from the next frame, and within 1.1 s it returns exactly
			// to rest. The click also swaps the iceberg for its burst prefab.
			Assert.NotEqual(rest, camera.localPosition);
			Game.Seconds(1.1f);
			Assert.Equal(rest, camera.localPosition);
			Assert.Null(Game.Find("Iceberg"));
			Assert.NotNull(Game.Find("IcebergExplode(Clone)"));
			// The log check covers the whole test, including the shake and the burst.
			Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception") || l.StartsWith("Error"));
		}

		[Fact]
		public void AHopperWaitsWhileSomethingIsAheadAndGoesOnWhenItIsGone()
		{
			Menu(0.1f);
			GameObject block = new GameObject("Block");
			// The block spans z 8.8 to 9.8 (9.3 ± 0.5) across the hopper's path. The hopper must
			// wait at 13.812 - 3 = 10.812, short of it.
			block.transform.position = new Vector3(-10.6f, 0.5f, 9.3f);
			block.AddComponent<BoxCollider>().size = new Vector3(4f, 2f, 1f);
			Game.Seconds(3f);
			Assert.Equal(13.812f - 3f, Game.Find("Hopper").transform.position.z, 3);
			Object.Destroy(block);
			Game.Seconds(2.5f);
			// Once the block is gone, 2.5 s is enough for the hopper to pass below z 8.
			Assert.True(Game.Find("Hopper").transform.position.z < 8f);
		}

		[Fact]
		public void WithSoundOffTheSirenStaysSilentAndAWalkerRestsBetweenHops()
		{
			Game.Boot();
			PlayerPrefs.SetInt("sound", 0);
			Engine.LoadScene("PreLoader");
			while (Application.loadedLevelName != "CS_StartMenu") Engine.Frame();
			// The seed is set at the same point as in Menu, so the 10.5 s timing below matches the
			// menu's seed.
			Random.InitState(1);
			Game.Seconds(0.1f);
			Host.Program.Send("FloodLight", "setAeroplaneStatus");
			Game.Seconds(1f);
			Assert.True(Game.Active("RedLight") || Game.Active("BlueLight"));
			// With sound stored as 0, the siren stays silent while the lights still turn on.
			Assert.False(Game.Find("AirStrip").GetComponent<AudioSource>().isPlaying);

			// A hop takes 0.25 s and a rest 0.4 s, so two hops in the first second.
			Transform hare = Game.Find("Walker2").transform;
			// On the menu's seed the hare comes out 10.5 s in.
			Game.Seconds(10.5f);
			Assert.True(hare.GetComponent<OtherCharacterMovement>().character.activeSelf);
			Game.Seconds(1f);
			// The expected z of 13.812 - 6 is 6 below the start, which, with the two hops above,
			// is 3 per hop.
			Assert.Equal(13.812f - 6f, hare.position.z, 2);
		}
	}
}
