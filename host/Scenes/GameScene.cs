// CS_Game: the run. The game controller and its helpers, the camera rig with the swipe, death fog and
// flying object, the start and tutorial sections, lane, obstacle, coin, effect and character prefabs,
// and the canvases (tap to play, game, pause, game over with banners, tutorials, gift, congratulations).
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using RoadCrossing;
using RoadCrossing.Types;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
	public static class GameScene
	{
		public static void Build()
		{
			// Tagged GameController so that the coin prefab's touch function reaches it, since
			// that function targets this tag; most buttons below also send their messages to this
			// object.
			GameObject gc = Obj("GameController");
			gc.tag = "GameController";
			gc.AddComponent<AudioSource>();
			gc.AddComponent<EventManager>();
			gc.AddComponent<LocalizationManagerInGamePlay>();
			FyberVideoAdController fyber = gc.AddComponent<FyberVideoAdController>();
			gc.AddComponent<FyberUserSegmentation>();
			gc.AddComponent<InAppPuchase>();
			// Fade gets a blank 4×4 texture, like the other placeholder art made through Kit.
			gc.AddComponent<Fade>().fadeOutTexture = new Texture2D(4, 4);
			BannerController banner = gc.AddComponent<BannerController>();
			// RAGameController and PowerUp share this object with the other scripts, so a
			// SendMessage from a button wired to gc goes to every script on it, not only the
			// controller.
			RAGameController game = gc.AddComponent<RAGameController>();
			PowerUp power = gc.AddComponent<PowerUp>();

			// The camera rig follows the player. It is turned so that the flying object's resting
			// place (GameOver puts it at local (-17.11, 2.62, -10.28)) lies straight behind along x.
			GameObject orbit = Obj("CameraOrbit", new Vector3(-0.835f, 0f, -0.8f));
			orbit.transform.rotation = Quaternion.Euler(0f, 31f, 0f);
			orbit.AddComponent<AudioSource>().clip = Clip("GameMusic");
			RASwipe swipe = orbit.AddComponent<RASwipe>();
			swipe.enabled = false;
			// In the orbit's frame the camera sits 4 back and 7 up, yawed 90° to face +x and
			// pitched 55° down; its view axis meets the ground about 7 / tan 55° ≈ 4.9 further on,
			// near local x 0.9.
			GameObject cam = Obj("Main Camera", new Vector3(-4f, 7f, 0f), orbit.transform, typeof(Camera));
			cam.tag = "MainCamera";
			cam.transform.localRotation = Quaternion.Euler(55f, 90f, 0f);
			// When the camera is orthographic, 4.5 is half the view's height in world units.
			cam.GetComponent<Camera>().orthographicSize = 4.5f;
			cam.AddComponent<PP_SecurityCamera>().enabled = false;
			cam.AddComponent<RACamera>();
			// A 1×6×40 trigger 9 units back along the rig's x; as the orbit's child it moves with
			// the rig, and the controller later looks it up by the name DeathFog.
			Box(Obj("DeathFog", new Vector3(-9f, 0f, 0f), orbit.transform), new Vector3(1f, 6f, 40f), true);
			GameObject snow = Inactive(Obj("Snow", new Vector3(4f, 6f, 0f), orbit.transform, typeof(ParticleSystem)));
			GameObject flying = Inactive(Obj("FlyingObject", new Vector3(-17.11f, 2.62f, -10.28f), orbit.transform, typeof(RAFlyingObject), typeof(MeshRenderer)));

			// Sections: the start area, the first-run tutorial's six tiles, the Christmas start.
			GameObject start = Obj("StartSection");
			// The start and Christmas grounds share x0 −1.5 and length 2, so their tiles are
			// centred at x −0.5; the tutorial's length 8 centres its tile at x 2.5.
			Ground("Ground", start.transform, -1.5f, 2);
			GameObject tutorial = Inactive(Obj("TutorialSection"));
			Ground("Ground", tutorial.transform, -1.5f, 8);
			GameObject christmas = Inactive(Obj("ChristmasSection"));
			Ground("Ground", christmas.transform, -1.5f, 2);

			// Scene effects the controller and PowerUp move onto the player.
			GameObject iceShield = Inactive(Obj("IceShieldEffect", null, typeof(ParticleSystem)));
			// Unlike the three shield effects this one stays active, parked 20 units below the
			// ground instead.
			GameObject flyingEffect = Obj("FlyingEffect", new Vector3(0f, -20f, 0f), null, typeof(ParticleSystem));
			GameObject oneHit = Inactive(Obj("OneHitShieldEffect", null, typeof(ParticleSystem)));
			GameObject fiveHit = Inactive(Obj("FiveHitShieldEffect", null, typeof(ParticleSystem)));

			// ---------------------------------------------------------------- canvases
			Transform tapCanvas = Canvas("TapToPlayCanvas").transform;
			GameObject tapPanel = Obj("TapToPlayPanel", tapCanvas);
			Button("TapToPlayButton", tapPanel.transform, gc, "showCharacterTutorial");
			GameObject tapContainer = Obj("TapCanvasContainer", tapPanel.transform);
			// Kit.Animation turns playAutomatically off, so the looping toggle clip runs only when
			// a script plays it.
			Animation(tapContainer, AnimClip("toggle", 1f, WrapMode.Loop));
			Text tapText = Text("TapToPlayText", tapContainer.transform, "Tap to play");
			tapText.gameObject.AddComponent<RATextByPlatform>();

			Transform gameCanvas = Panel("GameCanvas");
			// CoinsText becomes the controller's scoreText further down, while the game-over
			// ScoreText becomes textScore; the two names are easy to swap when editing.
			Text coins = Text("CoinsText", gameCanvas);
			Text hops = Text("HopScoreText", gameCanvas, "0");
			Button pauseBtn = Button("PauseButton", gameCanvas, gc, "Pause");
			Button freezeBtn = Button("FreezeButton", gameCanvas, gc, "FreezeButtonClicked");
			Button shieldBtn = Button("IceShieldButton", gameCanvas, gc, "IceShieldButtonClicked");
			Button abilityBtn = Button("AbilityButton", gameCanvas, gc, "OnAbilityButtonClicked");
			Image slowPanel = Image("SlowMotionPanel", gameCanvas);
			// Transparent white, so the panel is present but unseen until its colour's alpha is
			// raised.
			slowPanel.color = new Color(1f, 1f, 1f, 0f);
			GameObject topPanel = Inactive(Obj("TopMessagePanel", gameCanvas));
			// TopIn, the first clip, becomes the Animation's default clip; both clips last 0.4 s
			// and play once.
			Animation(topPanel, AnimClip("TopIn", 0.4f), AnimClip("TopOut", 0.4f));
			Text message = Text("MessageText", topPanel.transform);
			GameObject textPanel = Inactive(Obj("TextPanel", gameCanvas));
			Text countDown = Text("CountDownText", textPanel.transform);

			Transform pauseCanvas = Panel("PauseCanvas");
			Text pauseHeading = Text("PauseHeading", pauseCanvas, "Paused");
			Button("ResumeButton", pauseCanvas, gc, "Unpause");
			Button("HomeButton", pauseCanvas, gc, "ReturnToMainMenu");

			Transform overCanvas = Panel("GameOverCanvas");
			RALoadLevel loader = overCanvas.gameObject.AddComponent<RALoadLevel>();
			Text overHeading = Text("GameOverHeading", overCanvas, "Game Over");
			Text scoreText = Text("ScoreText", overCanvas);
			Text highText = Text("HighScoreText", overCanvas);
			// These two buttons have no gc target, so Kit adds no SendMessage listener; instead
			// they call the RALoadLevel on this same canvas directly.
			Button("RestartButton", overCanvas).onClick.AddListener(loader.RestartLevel);
			Button("MenuButton", overCanvas).onClick.AddListener(loader.LoadMainMenu);
			Button("CharacterButton", overCanvas, gc, "goToCharacterSelectionPage");
			Button("SurpriseBoxButton", overCanvas, gc, "ReturnToCharacterSelect");
			GameObject rewind = Button("RewindButton", overCanvas, gc, "rewindTime").gameObject;
			GameObject bannerPanel = Obj("BannerPanel", overCanvas);
			GameObject mini = Obj("MiniBannerHolder", bannerPanel.transform);
			// Three identical mini banners, each with two children named Text: an active one
			// inside its button and an inactive one holding TextCoinsToGo, so lookups by name must
			// pick the right level.
			for (int i = 1; i <= 3; i++)
			{
				GameObject m = Image("MiniBanner" + i, mini.transform).gameObject;
				Button inner = Button("Button", m.transform);
				inner.image.sprite = Sprite("BannerButton");
				// inner is declared inside the loop, so each lambda sends its own button's
				// GameObject, which lets the receiver tell the three banners apart.
				inner.onClick.AddListener(() => gc.SendMessage("OnBannerClicked", inner.gameObject));
				Text("Text", inner.transform);
				Text("TextCoinsToGo", Inactive(Text("Text", m.transform).gameObject).transform);
			}
			GameObject charBanner = Inactive(Obj("CharacterBanner", bannerPanel.transform));
			Text tryOnce = Text("TryAnyOnceText", charBanner.transform);
			// Button1 shows the second locked character and Button2 the first (createLockedCharacterList).
			Button b1 = TryButton("Button1", charBanner.transform, gc, 2);
			Button b2 = TryButton("Button2", charBanner.transform, gc, 1);
			Button b3 = TryButton("Button3", charBanner.transform, gc, 3);
			GameObject buyBanner = Inactive(Obj("BuyCharacterBanner", bannerPanel.transform));
			Button lockBtn = Button("LockCharacterButton", buyBanner.transform, gc, "OnBuyButtonClicked");
			Text lockCost = Text("LockedCharacterCost", buyBanner.transform);

			// The congratulations and daily-login canvases are plain canvases, hidden with
			// SetActive rather than through CPanel.
			GameObject congrats = Inactive(Canvas("CongratsCanvas").gameObject);
			Text congratsText = Text("CongratsText", congrats.transform);
			Button("CollectButton", congrats.transform, gc, "toggleCongratsCanvas");

			GameObject daily = Inactive(Canvas("DailyLoginCanvas").gameObject);
			Button surprise = Button("SurpriseButton", daily.transform, gc, "onSurpriseBoxClicked");
			Animation(surprise.gameObject, AnimClip("ButtonShake", 0.4f));
			// The prize: shown by the blast, it marks the gift as given.
			GameObject particles = Inactive(Text("Text", surprise.transform).gameObject);
			GameObject toDisplay = Text("TextToDisplay", daily.transform, "Tap the box to open it").gameObject;
			// Both particle systems sit under the inactive prize text, so they stay hidden until
			// that object is activated.
			Obj("Particle System Yellow", particles.transform, typeof(ParticleSystem));
			Obj("Particle System Red", particles.transform, typeof(ParticleSystem));

			// First-run tutorial: 0 "swipe to hop" at the start, 1 while crossing the section.
			List<Transform> tutorialCanvas = new List<Transform>();
			for (int i = 0; i < 2; i++)
			{
				GameObject t = Inactive(Canvas("TutorialCanvas" + i).gameObject);
				Text("TutorialText", t.transform, i == 0 ? "Swipe to hop" : "Keep going!");
				tutorialCanvas.Add(t.transform);
			}

			// Power-up tutorial pages (freeze, ice shield, ten hops) opened from the game canvas.
			GameObject puTutorial = Inactive(Canvas("PowerUpTutorialCanvas").gameObject);
			// The button that opens this tutorial is placed on the game canvas, because the
			// tutorial canvas itself starts hidden.
			Button("PowerUpInfoButton", gameCanvas, gc, "openPowerUpTutorial");
			GameObject scroll = Obj("ScrollPanel", new Vector3(-253f, 0f, 0f), puTutorial.transform);
			Text freezeText = Text("FreezeText", Obj("Page1", scroll.transform).transform);
			Text shieldText = Text("IceShieldText", Obj("Page2", scroll.transform).transform);
			Text tenHopsText = Text("TenHopsText", Obj("Page3", scroll.transform).transform);
			GameObject arrow1 = Obj("Arrow1", puTutorial.transform);
			// Only Arrow1 starts active, so at first NextButton1 and CloseButton are the only
			// reachable controls; each arrow object holds the buttons for leaving its page.
			GameObject arrow2 = Inactive(Obj("Arrow2", puTutorial.transform));
			GameObject arrow3 = Inactive(Obj("Arrow3", puTutorial.transform));
			// SendMessage takes these method strings as written, so each must match the receiving
			// method's name letter for letter, spelling included.
			Button("NextButton1", arrow1.transform, gc, "moveToSecondTutorialPowerUp");
			Button("BackButton2", arrow2.transform, gc, "moveToFirstTutoiralPowerUp");
			Button("NextButton2", arrow2.transform, gc, "moveToThirdTutorialPowerUp");
			Button("BackButton3", arrow3.transform, gc, "moveToSecondPowerUpFromBack");
			Button("CloseButton", puTutorial.transform, gc, "closePowerUpTurorial");

			// Ability tutorials: each one's button closes it and starts the run.
			Text[] heads = new Text[5], texts = new Text[5];
			GameObject[] abilityCanvas = new GameObject[5];
			string[] abilityNames = { "SwimTutorialCanvas", "FreeOneHitCanvas", "TwoHitFreeCanvas", "TenHopsFreeCanvas", "MoveThroughObstacleCanvas" };
			for (int i = 0; i < 5; i++)
			{
				// c is a new variable on each pass, so each OkButton's lambda hides its own canvas
				// before telling gc to resume.
				GameObject c = abilityCanvas[i] = Inactive(Canvas(abilityNames[i]).gameObject);
				heads[i] = Text("Heading", c.transform);
				texts[i] = Text("Text", c.transform);
				Button("OkButton", c.transform).onClick.AddListener(() => { c.SetActive(false); gc.SendMessage("resumeGameAfterPowerUpTutorial"); });
			}

			// ---------------------------------------------------------------- prefabs
			GameObject coinEffect = Effect("CoinEffect", 1f);
			// Its touch function targets the GameController tag rather than Player and sends
			// ChangeScore with parameter 1.
			GameObject coin = Prefab("Coin", new Vector3(0.5f, 0.5f, 0.5f), "ChangeScore", 1f, "GameController");
			coin.GetComponent<RABlock>().removeAfterTouches = 1;
			// The death effect is CoinEffect, whose RARemoveAfter gets a removeAfter of 1.
			coin.GetComponent<RABlock>().deathEffect = coinEffect.transform;
			coin.GetComponent<RABlock>().soundHit = Clip("CoinPickup");

			GameObject road = LanePrefab("RoadLane");
			RALane roadLane = road.GetComponent<RALane>();
			// LanePrefab leaves every lane with no moving objects and a zero count; the road
			// overrides both, giving the count and the speed each as a Vector2 pair.
			roadLane.movingObjectsNumber = new Vector2(1f, 3f);
			// Car and Sledge are both built by Car, so they share size, crash sound, Die touch
			// function and colour list.
			roadLane.movingObjects = new[] { Car("Car"), Car("Sledge") };
			roadLane.moveSpeed = new Vector2(1f, 2.5f);
			GameObject forest = LanePrefab("ForestLane");
			// Trees stand at four z positions inside the limits at 5.2 and −6.8; each is 0.8 deep,
			// so between the trees at −2.8 and 1.2 the strip from −2.4 to 0.8 stays open.
			foreach (float z in new[] { -4.8f, -2.8f, 1.2f, 3.2f })
				Block("Tree", forest.transform, new Vector3(0f, 0.5f, z), new Vector3(0.8f, 1f, 0.8f), "CancelMove", 0f).AddComponent<RARandomizeColor>().colorList = new[] { new Color(0.1f, 0.5f, 0.2f), new Color(0.2f, 0.6f, 0.3f) };
			GameObject water = LanePrefab("WaterLane");
			// The first water trigger spans z −8.8 to −1.8 and the second 0.7 to 6.7, leaving a
			// dry strip from −1.8 to 0.7 across the lane.
			Block("Water", water.transform, new Vector3(0f, 0f, -5.3f), new Vector3(1f, 0.2f, 7f), "DieInWater", 1f);
			Block("Water", water.transform, new Vector3(0f, 0f, 3.7f), new Vector3(1f, 0.2f, 6f), "DieInWater", 1f);

			// One prefab per character, named as the database names them: any may be chosen in the
			// menu or tried for one life from the banner.
			string[] characters = CharacterNames();
			List<Transform> players = new List<Transform>();
			foreach (string name in characters)
			{
				// Each prefab takes its character's name, has a solid (non-trigger) 0.6 box and is
				// tagged Player, the tag that lane blocks and cars target by default.
				GameObject p = Engine.CreatePrefab(name, typeof(MeshRenderer), typeof(RAPlayer));
				p.tag = "Player";
				Box(p, new Vector3(0.6f, 0.6f, 0.6f));
				Inactive(Obj("STATUS_Prisoned", p.transform, typeof(ParticleSystem)));
				players.Add(p.transform);
			}

			// ---------------------------------------------------------------- the controller
			game.AllPlayerObjectArray = players.ToArray();
			game.cameraObject = orbit.transform;
			// CreateLane never picks the weighted list's last entry, so the road comes last with three.
			game.lanes = new[]
			{
				new Lane { laneObject = water.transform, laneChance = 1, itemChance = 0f },
				new Lane { laneObject = forest.transform, laneChance = 2, itemChance = 0.3f },
				new Lane { laneObject = road.transform, laneChance = 3, itemChance = 0.3f },
			};
			game.christmasSafeLane = new Lane[0];
			// The only drop is the coin, with chance 1 and character name Default.
			game.objectDrops = new[] { new ObjectDrop { droppedObject = coin.transform, dropChance = 1, characterName = "Default" } };
			game.scoreText = coins.transform;
			// Transform.Find searches direct children by name, and DeathFog is one; renaming that
			// object breaks this lookup.
			game.deathLineObject = orbit.transform.Find("DeathFog");
			game.gameCanvas = gameCanvas;
			game.pauseCanvas = pauseCanvas;
			game.gameOverCanvas = overCanvas;
			game.tapToPlayCanvas = tapCanvas;
			game.tapToPlayPanel = tapPanel.transform;
			game.soundLevelUp = Clip("LevelUp");
			game.soundGameOver = Clip("GameOver");
			game.button_container_Play2Pause_pauseBtn = pauseBtn.transform;
			game.congratsCanvas = congrats;
			game.bannerPanel = bannerPanel;
			game.christmasSection = christmas;
			game.TutorialSection = tutorial;
			game.flyingObjectSound = Clip("FlyingObject");
			game.IceShieldEffect = iceShield;
			game.currentScore = hops.transform;
			game.tutorialCanvas = tutorialCanvas;
			game.mainMenuLevelName = "CS_StartMenu";
			game.MainCamera = cam;
			game.FlyingObject = flying;
			game.snowPrefab = snow;
			game.startSection = start;
			game.tapCanvasContainer = tapContainer.transform;
			game.textHighScore = highText.transform;
			game.textScore = scoreText.transform;
			game.PowerUpTutorialCanvas = puTutorial;
			game.scrollPanel = scroll;
			game.arrowObject1 = arrow1;
			game.arrowObject2 = arrow2;
			game.arrowObject3 = arrow3;
			game.AboriginalClip = Clip("Aboriginal");
			game.AfricanTribeClip = Clip("AfricanTribe");
			game.AngelClip = Clip("Angel");
			game.FaraoClip = Clip("Farao");
			game.MexicanClip = Clip("Mexican");
			game.tapToPlayText = tapText;
			game.GamePauseHeading = pauseHeading;
			game.GameOverHeading = overHeading;
			game.TutorialFreezeText = freezeText;
			game.TutorialShieldText = shieldText;
			game.TutorialTenHopsText = tenHopsText;
			game.SurpriseBoxText = congratsText;

			// The swipe sends MovePlayer to the GameController's transform and is given the game
			// canvas's Canvas component.
			swipe.functionTarget = gc.transform;
			swipe.functionName = "MovePlayer";
			swipe.gameCanvas = gameCanvas.GetComponent<Canvas>();
			// The video-ad controller and the game controller get the same congratulations canvas
			// object.
			fyber.congratsCanvas = congrats;

			// ---------------------------------------------------------------- power-ups
			power.freezeSound = new[] { Clip("FreezeStart"), Clip("HeartBeat"), Clip("FreezeEnd") };
			power.rewindTimeSound = Clip("RewindTime");
			power.iceShieldSound = Clip("IceShield");
			power.oneHitSound = Clip("OneHit");
			power.landSlideSound = Clip("LandSlide");
			power.SlowMotionPanel = slowPanel.gameObject;
			power.slowMotionButton = freezeBtn;
			power.gameoverCanvas = overCanvas.gameObject;
			power.gameMenuCanvas = gameCanvas.gameObject;
			power.TextPanel = textPanel;
			power.countDownText = countDown;
			power.MainCamera = cam.GetComponent<Camera>();
			power.CameraOrbit = orbit;
			power.EarthStormEffect = Effect("EarthStormEffect", 2f);
			power.SuddenIceFallEffect = Effect("SuddenIceFallEffect", 2f);
			power.TeleportationEnd = Effect("TeleportationEnd", 2f);
			power.InvisibleResurection = Effect("InvisibleResurection", 2f);
			// Unlike the four effects above, WaterEffect is made without an RARemoveAfter.
			power.WaterEffect = Engine.CreatePrefab("WaterEffect", typeof(ParticleSystem));
			power.FlyingEffect = flyingEffect;
			power.freezeButton = freezeBtn.gameObject;
			power.iceShieldButton = shieldBtn.gameObject;
			power.activeButtonSet = Sprites("FreezeActive", "IceShieldActive", "AbilityActive");
			power.deactiveButtonSet = Sprites("FreezeInactive", "IceShieldInactive", "AbilityInactive");
			// The three buttons start with the active sprites; indices 0, 1 and 2 are freeze, ice
			// shield and ability in both the active and the inactive set.
			freezeBtn.image.sprite = power.activeButtonSet[0];
			shieldBtn.image.sprite = power.activeButtonSet[1];
			abilityBtn.image.sprite = power.activeButtonSet[2];
			power.topMessagePanel = topPanel;
			power.messageText = message;
			power.rewindButton = rewind;
			power.swimTutorialCanvas = abilityCanvas[0];
			power.freeOneHitCanvas = abilityCanvas[1];
			power.twoHitFreeCanvas = abilityCanvas[2];
			power.tenHopsFreeCanvas = abilityCanvas[3];
			power.moveThroughObstacleCanvas = abilityCanvas[4];
			power.fiveHitShieldEffect = fiveHit;
			power.oneHitShieldEffectObject = oneHit;
			// These strings are written as character names; a name absent from the character CSV
			// has no prefab in this scene.
			power.charactersWithSwimAbility = new List<string> { "Baby Seal", "Seahorse" };
			power.charactersWithGoThroughObstAbility = new List<string> { "Goat" };
			power.charactersWithOneHitFreeAbility = new List<string> { "Eskimo" };
			power.charactersWithTwoHitFreeAbility = new List<string> { "Flea" };
			power.charactersWithFlyAbility = new List<string> { "Angel" };
			power.charactersWithTeleportAbility = new List<string> { "Medicine Man" };
			power.charactersWithRunAbility = new List<string> { "Reindeer" };
			power.charactersWithInvisibleAbility = new List<string> { "Ghost" };
			power.charactersWithUndergroundAbility = new List<string> { "Mole" };
			power.AbilityButton = abilityBtn;
			// heads and texts follow the abilityNames order, so index 0 is the swim canvas and
			// index 4 the move-through-obstacle canvas.
			power.TutorialSwimTextHeading = heads[0];
			power.TutorialFreeHitHeading = heads[1];
			power.TutorialTwoFreeHitHeading = heads[2];
			power.TutorialTenHopsFreeHeading = heads[3];
			power.TutorialMoveThroughObstacleHeading = heads[4];
			power.SwimText = texts[0];
			power.FreeHitText = texts[1];
			power.TwoFreeHitText = texts[2];
			power.TenHopsFreeText = texts[3];
			power.MoveThroughObstacleText = texts[4];

			// ---------------------------------------------------------------- banners
			banner.CharacterBanner = charBanner;
			banner.MiniBannerHolder = mini;
			banner.BuyCharacterBanner = buyBanner;
			banner.TryAnyOnceText = tryOnce;
			banner.wheelOfFortuneSprite = Sprite("WheelOfFortune");
			banner.shareSprite = Sprite("Share");
			banner.giftAvailableSprite = Sprite("GiftAvailable");
			banner.giftUnavailableSprite = Sprite("GiftUnavailable");
			banner.videoAdSprite = Sprite("VideoAd");
			banner.rateUsSprite = Sprite("RateUs");
			banner.facebookSprite = Sprite("Facebook");
			banner.bannerColorSprite = new List<Sprite>(Sprites("BannerBlue", "BannerGreen", "BannerOrange", "BannerPink"));
			banner.surpriseButton = surprise.gameObject;
			banner.dailyLoginCanvas = daily;
			// MainMenuCavas gets the game-over canvas, the same object as the controller's
			// gameOverCanvas.
			banner.MainMenuCavas = overCanvas.gameObject;
			banner.TextToDisplay = toDisplay;
			// The inactive prize text under the surprise button, which holds the two particle
			// systems.
			banner.particleEffect = particles;
			banner.gameCanvas = gameCanvas.gameObject;
			banner.Button1 = b1;
			banner.Button2 = b2;
			banner.Button3 = b3;
			// Sprites named after each character, in the same order as the player prefabs.
			banner.characterList = new List<Sprite>(Sprites(characters));
			banner.lockCharacterBtn = lockBtn;
			banner.lockedCharacterCost = lockCost;
		}

		// Every character of the shipped list, for the sprites named after them.
		static string[] CharacterNames()
		{
			// Resources.Load returns null for a missing asset and reading its text then throws, so
			// this scene cannot be built without the file.
			string csv = Resources.Load<TextAsset>("NorthPoleEscapeCharacter").text;
			// Splits on newlines, skips the header row, keeps each row's first comma field trimmed
			// and drops empty names; a header, then Goat,100, then a blank line gives just Goat.
			return csv.Split('\n').Skip(1).Select(l => l.Split(',')[0].Trim()).Where(n => n.Length > 0).ToArray();
		}

		// A canvas that CPanel shows and hides without clips; hidden until the game shows it.
		static Transform Panel(string name)
		{
			Canvas c = Canvas(name);
			CPanel p = c.gameObject.AddComponent<CPanel>();
			p.show = p.hide = string.Empty;
			// Deactivated after CPanel is added, so the canvas starts hidden with its component
			// already in place.
			c.gameObject.SetActive(false);
			return c.transform;
		}

		static Button TryButton(string name, Transform parent, GameObject gc, int number)
		{
			Button b = Button(name, parent);
			// number is a parameter, so each lambda keeps the value given for its own button.
			b.onClick.AddListener(() => gc.SendMessage("reloadGameWithCharacterNumber", number));
			return b;
		}

		// Ground tiles along x from x0, wide along z, with the lanes' side limits along its length.
		static void Ground(string name, Transform parent, float x0, float length)
		{
			// The tile is centred half its length past x0 and scaled to that length in x, 0.1 in y
			// and 16 in z.
			GameObject g = Obj(name, new Vector3(x0 + length / 2f, -0.05f, 0f), parent, typeof(MeshRenderer));
			g.transform.localScale = new Vector3(length, 0.1f, 16f);
			// The limits are children of the section, not of the tile, so its scale doesn't
			// stretch them; their 1-deep boxes span z 4.7 to 5.7 and −7.3 to −6.3, leaving 11
			// units between.
			Block("LimitLeft", parent, new Vector3(x0 + length / 2f, 0.5f, 5.2f), new Vector3(length, 1f, 1f), "CancelMove", 0f);
			Block("LimitRight", parent, new Vector3(x0 + length / 2f, 0.5f, -6.8f), new Vector3(length, 1f, 1f), "CancelMove", 0f);
		}

		// A lane one tile wide, with limits at both sides that no ability passes. Its RALane removes
		// it in the death fog; only roads get moving objects.
		static GameObject LanePrefab(string name)
		{
			GameObject lane = Engine.CreatePrefab(name, typeof(MeshRenderer));
			// The lane's own box is solid, not a trigger, 1 long in x and 16 wide in z.
			Box(lane, new Vector3(1f, 0.1f, 16f));
			RALane ra = lane.AddComponent<RALane>();
			ra.movingObjects = new Transform[0];
			ra.movingObjectsNumber = Vector2.zero;
			// Same z positions as the section limits, but each box is only 1 unit long, covering
			// one lane tile.
			Block("LimitLeft", lane.transform, new Vector3(0f, 0.5f, 5.2f), Vector3.one, "CancelMove", 0f);
			Block("LimitRight", lane.transform, new Vector3(0f, 0.5f, -6.8f), Vector3.one, "CancelMove", 0f);
			return lane;
		}

		// An obstacle that runs one touch function when the player enters it.
		static GameObject Block(string name, Transform parent, Vector3 position, Vector3 size, string function, float parameter, string target = "Player")
		{
			GameObject b = Obj(name, position, parent, typeof(MeshRenderer));
			// Each block is a trigger with exactly one touch function; targetTag defaults to
			// Player.
			Box(b, size, true);
			b.AddComponent<RABlock>().touchFunctions = new[] { new TouchFunction { functionName = function, functionParameter = parameter, targetTag = target } };
			return b;
		}

		static GameObject Prefab(string name, Vector3 size, string function, float parameter, string target)
		{
			// Like Block, but made as a prefab root with no parent or position.
			GameObject p = Engine.CreatePrefab(name, typeof(MeshRenderer));
			Box(p, size, true);
			p.AddComponent<RABlock>().touchFunctions = new[] { new TouchFunction { functionName = function, functionParameter = parameter, targetTag = target } };
			return p;
		}

		static Transform Car(string name)
		{
			// Cars are 1.6 long in z, target Player and call Die with parameter 1.
			GameObject car = Prefab(name, new Vector3(0.8f, 1f, 1.6f), "Die", 1f, "Player");
			car.GetComponent<RABlock>().soundHit = Clip("Crash");
			car.AddComponent<RARandomizeColor>().colorList = new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.8f), new Color(0.9f, 0.8f, 0.1f) };
			return car.transform;
		}

		static GameObject Effect(string name, float seconds)
		{
			GameObject e = Engine.CreatePrefab(name, typeof(ParticleSystem));
			// Each effect prefab's RARemoveAfter gets the given seconds as removeAfter: 1 for the
			// coin effect, 2 for the power-up effects.
			e.AddComponent<RARemoveAfter>().removeAfter = seconds;
			return e;
		}
	}
}
