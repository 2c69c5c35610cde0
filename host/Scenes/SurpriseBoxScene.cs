// SurpriseBox: the wheel of fortune (RotatingWheel), its texts (LocalizationManagerInSurpriseBox), the video offer
// (VideoAdSegmentInSurpriseBox), the pointer (DetectCollision), the animated pages (CPanel) and the fade (Fade).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
	public static class SurpriseBoxScene
	{
		// The wheel's sprite list: the characters of the database priced 89, 179 or 269 (the prices it can give) that
		// LocalizationManagerInSurpriseBox names as themselves.
		public const string WheelCharacters = "Arctic Hare|Baby|Baby Seal|Boy|Cariboe|Cat|Cowboy|Cash Cow|Crab|Dall Sheep|Dog|Duck|"
			+ "Duckling|Eskimo|Girl|Goat|Grandma|Grandpa|Horse|Jumping Jeremy|"
			+ "Peacock|Pig|Reindeer|Robot|Santa Claus|Scarecrow|Sheep|"
			+ "Turkey|Vampire|Walrus|Zombie|Masai Warrior|Big Mama|Fatty|Drunk|HunchBack|"
			+ "Biker|Wizard|Soldier|Gladiator|Orc|Cyclops|Angel|Coyote|Dodo|Mantis Shrimp|Mexican|Seahorse|Spider|"
			+ "American Football Player|Mouse|Sumo|Astronaut|T - Rex|Fire Dragon|Judoka|Knight|Cross Country Skier|Ghost|"
			+ "Medicine Man|Mole|Sultan|Yeti|Alien|Indian|Machiavelli|Viking|Farao|Gangster|Mummy";

		/// <summary>
		/// The distance from the wheel's centre to each panel and to the pointer.
		/// </summary>
		const float Radius = 2f;

		public static void Build()
		{
			GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(AudioSource));
			camera.tag = "MainCamera";
			// The fade sits on the camera here, not on a controller object.
			camera.AddComponent<Fade>().fadeOutTexture = new Texture2D(4, 4);

			GameObject wheel = Obj("Wheel");
			RotatingWheel rw = wheel.AddComponent<RotatingWheel>();
			// The wheel object carries both components, and the spin, back, play and dismiss
			// buttons below name their methods on it.
			LocalizationManagerInSurpriseBox texts = wheel.AddComponent<LocalizationManagerInSurpriseBox>();

			// Eight panels round the wheel, clockwise from the top; the pointer's trigger sits at the top.
			GameObject spinning = Obj("SpinningWheel", Vector3.zero, wheel.transform);
			for (int k = 1; k <= 8; k++)
			{
				// The angle drops by 45 degrees per panel: k = 1 gives 90 degrees, at (0, 2); k =
				// 3 gives 0, at (2, 0); k = 5 gives -90, at (0, -2). That order is clockwise.
				float a = (90f - (k - 1) * 45f) * Mathf.Deg2Rad;
				GameObject plane = Obj("Plane00" + k, new Vector3(Radius * Mathf.Cos(a), Radius * Mathf.Sin(a), 0f), spinning.transform);
				Obj("HolderImage", plane.transform, typeof(SpriteRenderer));
				Box(plane, new Vector3(1.52f, 1.52f, 1f));
			}
			// Sits exactly where Plane001 starts, and it has no parent, so it stays still while
			// SpinningWheel turns.
			GameObject pointer = Obj("Pointer", new Vector3(0f, Radius, 0f), null, typeof(DetectCollision));
			Box(pointer, new Vector3(0.02f, 0.02f, 1f), true);

			Transform canvas = Canvas("Canvas").transform;
			Text coins = Text("CoinCounter", canvas);
			Button spin = Button("SpinButton", canvas, wheel, "RotateTheWheel");
			Text cost = Text("SpinCost", spin.transform);
			Button back = Button("BackButton", canvas, wheel, "ReturnToMainMenu");
			// Starts hidden. The object goes to RotatingWheel, and its Text goes to the localizer
			// later.
			GameObject tap = Inactive(Text("TapToStopText", canvas).gameObject);

			GameObject win = Page("WinCanvas", canvas);
			Image charImage = Image("CharacterImage", win.transform);
			Text charName = Text("CharacterName", win.transform);
			Text won = Text("YouHaveWonText", win.transform);
			Button("PlayButton", win.transform, wheel, "goToPlayScene");
			Button("SpinAgainButton", win.transform, wheel, "DismissWinCanvas");

			GameObject prompt = Page("PromptCanvas", canvas);
			Text notEnough = Text("NotEnoughCoinText", prompt.transform);
			Button("PromptOkButton", prompt.transform, wheel, "hidePromptCanvas");

			// Must exist before the video panel's buttons that name it; its
			// VideoAdSegmentInSurpriseBox is added only afterwards.
			GameObject controller = Obj("GameController");
			GameObject video = Inactive(Obj("VideoPanel", canvas));
			Button("WatchVideoButton", video.transform, controller, "showVideo");
			// Needs no target: the listener just hides the captured video panel.
			Button("NoThanksButton", video.transform).onClick.AddListener(() => video.SetActive(false));
			GameObject noOffers = Inactive(Obj("NoOffersCanvas", canvas));
			Button("NoOffersOkButton", noOffers.transform, controller, "hideNoOfferCanvas");
			GameObject congrats = Inactive(Obj("CongratsCanvas", canvas));
			Text tenCoins = Text("TenCoinWonText", congrats.transform);
			Button("CongratsOkButton", congrats.transform, controller, "hideCongratsCanvas");

			VideoAdSegmentInSurpriseBox ads = controller.AddComponent<VideoAdSegmentInSurpriseBox>();
			ads.CoinCounter = coins.gameObject;
			ads.videoPanel = video;
			ads.congratsCanvas = congrats;
			ads.NoOffersCanvas = noOffers;

			rw.spinningWheel = spinning;
			// The sprites follow the names' order in WheelCharacters, split on '|'.
			rw.spriteList = new List<Sprite>(Sprites(WheelCharacters.Split('|')));
			rw.winCanvas = win;
			rw.promptCanvas = prompt;
			rw.characterImage = charImage.gameObject;
			rw.characterName = charName.gameObject;
			// The coin counter and the spin cost are given as Transforms, while the win image and
			// name are given as GameObjects.
			rw.coinCounter = coins.transform;
			rw.rotateButtonCost = cost.transform;
			rw.VideoPanel = video;
			rw.tapText = tap;
			rw.spinningClip = Clip("WheelSpin");
			rw.BackButton = back;
			rw.SpinButton = spin;

			// tap is the text's GameObject, so the Text component is fetched back from it.
			texts.TapToStopText = tap.GetComponent<Text>();
			texts.YouHaveWon = won;
			texts.TenCoinWonText = tenCoins;
			texts.NotEnoughCoinText = notEnough;
		}

		// A page shown and hidden by CPanel with its show and hide clips; hidden at start.
		static GameObject Page(string name, Transform canvas)
		{
			// Starts inactive, with 0.25-second show and hide clips whose names CPanel is given.
			GameObject page = Inactive(Obj(name, canvas));
			Animation(page, AnimClip("PanelShow", 0.25f), AnimClip("PanelHide", 0.25f));
			CPanel p = page.AddComponent<CPanel>();
			p.show = "PanelShow";
			p.hide = "PanelHide";
			return page;
		}
	}
}
