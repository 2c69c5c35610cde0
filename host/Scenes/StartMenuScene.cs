// CS_StartMenu: the menu controller and its pages (settings, languages, leaderboards, exit, daily login, restore),
// the character carousel with its selection camera, and the menu scenery.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
	/// <summary>
	/// Build makes every object first and wires the component fields near its end, so each field
	/// points at an object that already exists.
	/// </summary>
	public static class StartMenuScene
	{
		// The carousel's models, child 0 of each slot, named as UICollision and EnableDisableCreature map them to the
		// database's names: the chest and every character. Sheep comes before Dall Sheep, as
		// returnDeactivatedSprite takes the first sprite whose name contains the model's.
		public static readonly string[] Carousel = { "Penguin", "Baby Seal", "Reindeer", "Small_chest", "Fred", "Adult seal",
			"Arctic Ermine", "Arctic Hare", "Baby", "Boy", "Cariboe", "Cat", "Cowboy", "Cash Cow", "Crab", "Sheep", "Dall Sheep", "Dog",
			"Duck", "Duckling", "Bart", "Eskimo", "WILMA", "catwoman", "SUPERMAN", "Girl", "Goat", "Grandma", "Grandpa", "HULK", "Horse",
			"Jumping Jeremy", "Hello Kitty", "captain_america", "Moose", "Peacock", "Pig", "Polar Fox", "BETTY", "Robot", "Santa Claus",
			"Scarecrow", "Seagull", "Snoopy", "Snow mouse", "Snow Rabbit", "MEGAMINDY", "Batman", "Turkey", "Vampire", "Walrus", "SPIDER",
			"White Wolf", "WOLVERINE", "Zombie", "Masai Warrior", "Flea", "Big Mama", "Fatty", "Drunk", "HunchBack", "Biker", "Wizard",
			"Soldier", "Gladiator", "Orc", "Cyclops", "Angel", "Coyote", "Dodo", "Mantis Shrimp", "Mexican", "Seahorse", "Spider",
			"American Football Player", "Mouse", "Ninja", "Sumo", "Astronaut", "Bowler", "T - Rex", "Fire Dragon", "Judoka", "Knight",
			"Cross Country Skier", "Ghost", "Medicine Man", "Mole", "Sultan", "Yeti", "Alien", "Indian", "Marilyn Monroe", "Pygmy", "Hero",
			"Machiavelli", "African Tribe Warrior", "Aboriginal", "Viking", "Farao", "Gangster", "Mummy" };
		/// <summary>
		/// Slot i sits at x = i * 10 under CharacterScroll, so Slot1 (Penguin) is at 0 and Slot4
		/// (Small_chest) at 30.
		/// </summary>
		public const float SlotSpacing = 10f;

		/// <summary>
		/// Gives CPanel empty show and hide clip names and adds no Animation, unlike
		/// SurpriseBoxScene.Page, which names PanelShow and PanelHide.
		/// </summary>
		static CPanel Panel(GameObject go)
		{
			CPanel p = go.AddComponent<CPanel>();
			p.show = p.hide = "";
			return p;
		}

		/// <summary>
		/// Keeps the sprites in the order of the names given.
		/// </summary>
		static List<Sprite> List(params string[] names) { return new List<Sprite>(Sprites(names)); }

		public static void Build()
		{
			// Tagged MainCamera so Camera.main finds it; its CameraShake also moves the iceberg
			// that Scenery parents to it.
			GameObject mainCamera = Obj("Main Camera", new Vector3(0f, 5f, -20f), null, typeof(Camera), typeof(CameraShake));
			mainCamera.tag = "MainCamera";
			Obj("GameController", null, typeof(AdjustController), typeof(FlurryUtility), typeof(FyberUserSegmentation));

			// One object carries the menu controller and the components that its buttons name by
			// method.
			GameObject smc = Obj("StartMenuController");
			StartUpMenuController menu = smc.AddComponent<StartUpMenuController>();
			CharacterController cc = smc.AddComponent<CharacterController>();
			cc.enabled = false;
			LocalizationManager lm = smc.AddComponent<LocalizationManager>();
			InAppPuchase iap = smc.AddComponent<InAppPuchase>();
			GooglePlayServiceLeaderboard gpsl = smc.AddComponent<GooglePlayServiceLeaderboard>();
			RADailyLogin daily = smc.AddComponent<RADailyLogin>();
			smc.AddComponent<Fade>().fadeOutTexture = new Texture2D(4, 4);

			// The pages.
			Transform canvas = Canvas("Canvas").transform;
			// The only page left active; every other page and the character objects start
			// inactive.
			GameObject main = Obj("MainMenuCanvas", canvas);
			Panel(main);
			Text highScore = Text("HighScoreText", main.transform);
			Text coins = Text("TotalCoinsText", main.transform);
			Image titleArt = Image("TitleArt", main.transform);
			Button("PlayButton", main.transform, smc, "OnPlayClick");
			// Its Animator and AnimationStopScript go on the button's own object, and clicking it
			// calls togglePanelRight.
			Button rotation = Button("RotationButton", main.transform, smc, "togglePanelRight");
			rotation.gameObject.AddComponent<Animator>();
			rotation.gameObject.AddComponent<AnimationStopScript>();
			GameObject right = Obj("RightPanel", main.transform, typeof(Animator));
			Button settingsButton = Button("SettingsButton", right.transform, smc, "ShowSettingsPage");
			// ButtonTween on RightPanel is given the settings button it holds.
			right.AddComponent<ButtonTween>().buttonSettings = settingsButton.gameObject;
			Button("LeaderBoardButton", right.transform, smc, "toggleLeaderBoardCanvas");
			Button("SurpriseBoxButton", right.transform, smc, "goToSurpriseBoxScreen");

			GameObject settings = Inactive(Obj("SettingsCanvas", canvas));
			Panel(settings);
			Transform st = settings.transform;
			Button sound = Button("SoundButton", st, smc, "toggleSoundOnOff");
			// Each settings label is a Text handed to LocalizationManager. Those on buttons are
			// children of the button made inline, such as RestoreText under RestoreButton.
			lm.SettingHeading = Text("SettingHeading", st);
			lm.SoundButton = Text("SoundText", sound.transform);
			lm.RestoreButton = Text("RestoreText", Button("RestoreButton", st, smc, "QueryInventory").transform);
			Button reminder = Button("ReminderButton", st, smc, "toggleOnOffReminder");
			lm.ReminderButton = Text("ReminderText", reminder.transform);
			lm.FbChallengeFriendButton = Text("ChallengeText", Button("ChallengeButton", st, smc, "challengeFriend").transform);
			lm.LanguageButton = Text("LanguageText", Button("LanguageButton", st, smc, "toggleLanguagePanel").transform);
			lm.VersionText = Text("VersionText", st);
			Button("SettingsBackButton", st, smc, "hideSettingsPage");
			// Nested in the settings page, so it can only show while settings is active.
			GameObject languages = Inactive(Obj("LanguagePanel", st));
			// Each language row is a Button holding LanguageName and NativeLanguageName.
			ScrollView(languages, "LanguageContent", Row("LanguageItem", "LanguageName", "NativeLanguageName"));

			GameObject leaderBoards = Inactive(Obj("LeaderBoardCanvas", canvas));
			lm.LeaderBoardHeading = Text("LeaderBoardHeading", leaderBoards.transform);
			Button("LeaderBoardCloseButton", leaderBoards.transform, smc, "toggleLeaderBoardCanvas");
			GameObject boards = Obj("LeaderBoardPanel", leaderBoards.transform);
			GameObject boardRow = Row("LeaderBoardItem", "CharacterName");
			// Child 0 of the row is the Button that Row made, so GameImage sits inside it beside
			// CharacterName.
			Image("GameImage", boardRow.transform.GetChild(0));
			gpsl.leaderBoardScrollView = ScrollView(boards, "LeaderBoardContent", boardRow);
			// Seven sprites in this order; Sprites looks them up by these names.
			gpsl.characterSprites = List("Top Player", "Penguin", "Adult Seal", "Eskimo", "Reindeer", "Santa Claus", "Yeti");

			GameObject exit = Inactive(Obj("ExitCanvas", canvas));
			Panel(exit);
			Button("ExitYesButton", exit.transform, smc, "ExitApplication");
			Button("ExitNoButton", exit.transform, smc, "dismissExitCanvas");

			GameObject dailyCanvas = Inactive(Obj("DailyLoginCanvas", canvas));
			Text tapTheBox = Text("TapTheBoxText", dailyCanvas.transform);
			lm.DailyLoginPrize = Text("DailyLoginPrize", dailyCanvas.transform);
			Button surprise = Button("SurpriseButton", dailyCanvas.transform, smc, "onSurpriseBoxClickedInStartMenu");
			// The box shakes with a 0.4-second clip.
			Animation(surprise.gameObject, AnimClip("ButtonShake", 0.4f));
			// The opened box: shown by the blast, it marks the prize as given.
			GameObject opened = Inactive(Obj("Image", surprise.transform));
			Obj("Particle System Yellow", opened.transform, typeof(ParticleSystem));
			Obj("Particle System Red", opened.transform, typeof(ParticleSystem));

			GameObject restore = Inactive(Obj("RestoreCanvas", canvas));
			Text("Text", restore.transform);
			Button("Button", restore.transform, smc, "dismissRestorePanel");

			// The character page.
			GameObject charUI = Inactive(Obj("CharacterUICanvas", canvas));
			Panel(charUI);
			Transform ct = charUI.transform;
			lm.CharacterHeading = Text("CharacterHeading", ct);
			lm.CharacterNameText = Text("CharacterNameText", ct);
			lm.SpecialPowerText = Text("SpecialPowerText", ct);
			GameObject infoPanel = Inactive(Obj("SpecialInfoPanel", ct));
			lm.SpecialInfoText = Text("SpecialInfoText", infoPanel.transform);
			// Made inactive after Button returns; MoneyButtonText is its child.
			GameObject buy = Inactive(Button("BuyButton", ct, smc, "buyCharacter").gameObject);
			lm.MoneyButtonText = Text("Text", buy.transform);
			GameObject play = Button("CharacterPlayButton", ct, smc, "goToPlayScene").gameObject;
			// Has no click target here; the object is only handed to CharacterController as
			// shareButton.
			GameObject share = Button("ShareButton", ct).gameObject;
			Button("BackButton", ct, smc, "backToMainMenu");
			GameObject congrats = Inactive(Obj("CongratsMenu", ct));
			cc.congratsText = Text("CongratsText", congrats.transform);
			cc.ImageToDisplay = Image("CongratsImage", congrats.transform);
			Button("CongratsOkButton", congrats.transform, smc, "HideCongratsMenu");

			// This background and the selection camera get empty-clip CPanels, like the pages.
			GameObject charBg = Inactive(Obj("CharacterBg"));
			Panel(charBg);
			// At world (0, 100, -50), 50 units behind the character canvas on z and at its height,
			// far above the main camera.
			GameObject selectionCamera = Inactive(Obj("CharacterSelectionCamera", new Vector3(0f, 100f, -50f), null, typeof(Camera)));
			Panel(selectionCamera);
			GameObject charCanvas = Inactive(Obj("CharacterCanvas", new Vector3(0f, 100f, 0f)));
			GameObject scroll = Obj("CharacterScroll", charCanvas.transform);
			CharacterSelection selection = charCanvas.AddComponent<CharacterSelection>();
			selection.scrollView = scroll;
			selection.mainCamera = selectionCamera.GetComponent<Camera>();
			GameObject showcase = Obj("Showcase", charCanvas.transform);
			// A 2 by 2 by 1 box passed true, unlike the slots' 4 by 4 by 4 boxes.
			Box(showcase, new Vector3(2f, 2f, 1f), true);
			UICollision collision = showcase.AddComponent<UICollision>();
			// UICollision shares the CharacterNameText object with LocalizationManager.
			collision.characterName = lm.CharacterNameText;
			// The scenery before the carousel: its characters share names with carousel models, and a lookup by name
			// finds the first.
			menu.MovementController = Scenery(mainCamera);
			for (int i = 0; i < Carousel.Length; i++)
			{
				// Slots are children of CharacterScroll, and selection.scrollView points at that
				// same object.
				GameObject slot = Obj("Slot" + (i + 1), new Vector3(i * SlotSpacing, 0f, 0f), scroll.transform);
				Box(slot, new Vector3(4f, 4f, 4f));
				// Every model gets the same offset under its slot, so the models keep the slots'
				// 10-unit spacing.
				GameObject model = Obj(Carousel[i], new Vector3(-1.99f, -65f, 234f), slot.transform, typeof(MeshRenderer));
				// Starts disabled.
				model.AddComponent<CharacterRotate>().enabled = false;
				// Each model gets its own one-second "Take 001" clip.
				Animation(model, AnimClip("Take 001", 1f));
				// Added after the model, so the model is already the slot's child 0.
				slot.AddComponent<EnableDisableCreature>();
			}

			// Chained assignments give several components the same object; main is shared by three
			// components.
			menu.characterCanvas = cc.CharObjCanvas = charCanvas;
			menu.mainMenuCanvas = cc.MainCanvas = daily.MainMenuCavas = main;
			menu.characterUICanvas = cc.CharUICanvas = charUI;
			menu.characterSelectionCamera = selectionCamera;
			cc.CharacterSelectionCamera = selectionCamera.GetComponent<Camera>();
			menu.MainCamera = cc.MainCamera = mainCamera;
			menu.characterBg = cc.characterBg = charBg;
			menu.settingsCanvas = settings;
			menu.leaderBoardCanvas = leaderBoards;
			menu.soundButton = sound;
			menu.offSprite = Sprite("SoundOff");
			menu.onSprite = Sprite("SoundOn");
			menu.rightPanel = (RectTransform)right.transform;
			menu.rotationButton = rotation;
			menu.ExitCanvas = exit;
			// The menu and LocalizationManager share one high-score Text.
			menu.HighScoreText = lm.HighScore = highScore;
			menu.TotalCoinsText = coins;

			cc.buyButton = buy;
			// Names follow Carousel's order, so sprite i belongs to Slot(i+1); Penguin gives
			// "Penguin_deactiveted".
			cc.deactivatedSpriteList = List(System.Array.ConvertAll(Carousel, n => n + "_deactiveted"));
			cc.playButton = play;
			cc.shareButton = share;
			cc.specialAbilityText = lm.SpecialPowerText.gameObject;
			cc.specialInfoPanel = infoPanel;
			cc.congratsMenu = congrats;
			// Only the first three carousel characters have sprites here.
			cc.characterList = List("Penguin", "Baby Seal", "Reindeer");
			cc.UICollissionObj = showcase;

			lm.TapTheBoxText = tapTheBox;
			lm.LanguagePanel = languages;
			// Parallel with localNativeLanguage: index 0 is English and English, index 1 German
			// and Deutsch.
			lm.languageString = new List<string> { "English", "German" };
			lm.localNativeLanguage = new List<string> { "English", "Deutsch" };
			lm.titleArt = titleArt;
			lm.titleArtSpriteList = List("TitleJapanese", "TitleKorean", "Title");
			// Two row sprites, plain then selected.
			lm.highlightList = List("LanguageRow", "LanguageRowSelected");

			iap.RestoreCanvas = restore;

			daily.dailyLoginCanvas = dailyCanvas;
			daily.TextToDisplay = tapTheBox.gameObject;
			daily.surpriseButton = surprise.gameObject;
			daily.blastSound = Clip("Blast");
			daily.particleEffect = opened;
			daily.reminderButton = reminder.gameObject;
			// On first, then off.
			daily.reminderBtnSprite = List("ReminderOn", "ReminderOff");

			// The friends panel is built under the same canvas as the other pages.
			FriendsPanel.Build(canvas);
		}

		// A list row prefab: a child "Button" holding the named texts.
		static GameObject Row(string name, params string[] texts)
		{
			// Made as a prefab, so it is the item the scroll views take and not a live scene
			// object.
			GameObject row = Engine.CreatePrefab(name, typeof(RectTransform));
			Button b = Button("Button", row.transform);
			// The texts are children of the button, so the button stays the row's child 0.
			foreach (string t in texts) Text(t, b.transform);
			return row;
		}

		static DynamicScrollView ScrollView(GameObject panel, string contentName, GameObject item)
		{
			// The grid content is a child of the panel, while DynamicScrollView and ScrollRect go
			// on the panel itself.
			GameObject content = Obj(contentName, panel.transform, typeof(RectTransform), typeof(GridLayoutGroup));
			DynamicScrollView view = panel.AddComponent<DynamicScrollView>();
			view.item = item;
			view.gridLayout = content.GetComponent<GridLayoutGroup>();
			view.scrollContent = (RectTransform)content.transform;
			view.scrollRect = panel.AddComponent<ScrollRect>();
			return view;
		}

		// The scenery: hopping characters, sledges and ice balls, flood lights, revolving and blinking objects,
		// traffic sound, an ice pad and the iceberg. Returns the MovementController.
		static GameObject Scenery(GameObject mainCamera)
		{
			Transform splash = Obj("Splash").transform;
			GameObject mover = Obj("MovementController", splash, typeof(AudioSource));
			ObstacleMovement obstacles = mover.AddComponent<ObstacleMovement>();
			obstacles.landScapeCamera = mainCamera;
			// ObstacleMovement is given both cameras; the portrait one starts inactive.
			obstacles.potraitCamera = Inactive(Obj("PortraitCamera", null, typeof(Camera)));
			GameObject[] moving = new GameObject[5];
			string[] names = { "Sledge1", "Sledge2", "IceBall1", "IceBall2", "IceBall3" };
			// Each of the five gets a unit box, and the array order fixes which field gets which
			// object.
			for (int i = 0; i < 5; i++) Box(moving[i] = Obj(names[i], splash), Vector3.one);
			obstacles.sledge1 = moving[0]; obstacles.sledge2 = moving[1];
			obstacles.iceBall1 = moving[2]; obstacles.iceBall2 = moving[3]; obstacles.iceBall3 = moving[4];

			CharacterMovement hopper = Obj("Hopper", splash).AddComponent<CharacterMovement>();
			GameObject[] hoppers = new GameObject[3];
			string[] kinds = { "Sheep", "Penguin", "Turkey" };
			for (int i = 0; i < 3; i++)
			{
				hoppers[i] = Obj(kinds[i], hopper.transform);
				// All three hoppers are tagged Player.
				hoppers[i].tag = "Player";
				Box(hoppers[i], Vector3.one);
			}
			hopper.Sheep = hoppers[0]; hopper.Penguin = hoppers[1]; hopper.Turkey = hoppers[2];
			string[] walkers = { "Adult seal", "Arctic Hare" };
			for (int i = 0; i < 2; i++)
			{
				OtherCharacterMovement walker = Obj("Walker" + (i + 1), splash).AddComponent<OtherCharacterMovement>();
				// Walker 1 stands at x = -4 and walker 2 at x = 3, with the same y and z.
				walker.characterDefaultPos = new Vector3(-4f + 7f * i, 0.472f, 13.812f);
				walker.character = Obj(walkers[i], walker.transform);
			}
			// Box returns a component here, so the scaler goes on its gameObject, the ice pad.
			Box(Obj("IcePad", new Vector3(-10.6f, 0.2f, 7.812f), splash), new Vector3(1f, 0.2f, 1f), true).gameObject
				.AddComponent<AutomaticScaleOnPressed>();

			FloodLight flood = Obj("FloodLight", splash).AddComponent<FloodLight>();
			// Both lights start inactive and are children of the FloodLight object.
			flood.redLight = Inactive(Obj("RedLight", flood.transform));
			flood.blueLight = Inactive(Obj("BlueLight", flood.transform));
			flood.airStrip = Obj("AirStrip", splash, typeof(AudioSource));
			flood.airStrip.GetComponent<AudioSource>().clip = Clip("Siren");
			// The siren clip is set but does not play on awake.
			flood.airStrip.GetComponent<AudioSource>().playOnAwake = false;

			GameObject center = Obj("Lighthouse", new Vector3(10f, 0f, 10f), splash);
			// Starts 4 units along x and 3 above the lighthouse it revolves around.
			Obj("Seagull", new Vector3(14f, 3f, 10f), splash).AddComponent<RARevolveAround>().ObjectToRotateAround = center.transform;
			// The blinker toggles a separate BlinkLight object.
			Obj("Blinker", splash).AddComponent<RAToggleHideObject>().targetObject = Obj("BlinkLight", splash);
			RATrafficSound traffic = Obj("Traffic", splash, typeof(AudioSource)).AddComponent<RATrafficSound>();
			traffic.soundClip = Clip("TrafficHorn");
			traffic.repeatInterval = 6f;

			// A child of the main camera, so it moves with the camera and with its shake.
			DestroyOnCLick iceberg = Obj("Iceberg", new Vector3(0f, -3f, 15f), mainCamera.transform).AddComponent<DestroyOnCLick>();
			iceberg.instantitatePos = Obj("ExplodePosition", iceberg.transform);
			// The explosion is a prefab with a ParticleSystem, kept apart from the scene's own
			// objects.
			iceberg.icebergExplodePrefab = Engine.CreatePrefab("IcebergExplode", typeof(ParticleSystem));
			// Returns the object carrying ObstacleMovement, which Build stores as
			// menu.MovementController.
			return mover;
		}
	}
}
