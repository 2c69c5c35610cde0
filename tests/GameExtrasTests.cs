// CS_Game extras: power-ups, abilities, rewind, post-round banners, video ads and sharing, and the
// rules they rest on.
using System;
using System.IO;
using System.Linq;
using Host;
using RoadCrossing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test reaches CS_Game through Boot, then uses Reload to switch characters without going
	/// back through PreLoader. Assertions rest on game time run by Game.Seconds, so the waits are
	/// part of what is checked.
	/// </summary>
	public class GameExtrasTests
	{
		// The game as the menu's play button reaches it (PreLoader with IsLoadMenu 0), with saved values.
		static void Boot(string character, params (string key, object value)[] prefs)
		{
			Game.Boot();
			PlayerPrefs.SetInt("IsLoadMenu", 0);
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetString("CurrentCharacterName", character);
			// Each value picks its setter by runtime type: an int goes to SetInt, and anything
			// else is cast to string, so a value of another type throws InvalidCastException.
			foreach (var (key, value) in prefs)
				if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
			Engine.LoadScene("PreLoader");
			Game.Seconds(5f);
			Assert.Equal("CS_Game", Application.loadedLevelName);
		}

		// The same scene again with another character (as Restart reloads it), past PowerUp's one-second setup.
		static void Reload(string character)
		{
			PlayerPrefs.SetString("CurrentCharacterName", character);
			Engine.LoadScene("CS_Game");
			Game.Seconds(1.2f);
		}

		static GameObject Gc { get { return Game.Find("GameController"); } }
		static PowerUp Power { get { return PowerUp.Instance; } }
		static void Send(string method, string arg = null) { Program.Send("GameController", method, arg); }
		static Button Btn(string name) { return Game.Find(name).GetComponent<Button>(); }
		static RALane[] Lanes() { return Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<RALane>()).Where(l => l != null).ToArray(); }

		// Tap to play; an ability's tutorial is closed with its button. The player is kept from the
		// flying object (standing still or behind the camera) while a test waits.
		static GameObject Play(string character)
		{
			Send("showCharacterTutorial");
			if (Engine.AllObjects().Any(g => g.name == "OkButton" && g.activeInHierarchy)) Program.Press("OkButton");
			Game.Seconds(0.1f);
			GameObject player = Game.Find(character + "(Clone)");
			// The chained assignment sets both fields to 1000 seconds.
			player.GetComponent<RAPlayer>().idleTimeout = player.GetComponent<RAPlayer>().behindCamera = 1000f;
			return player;
		}

		// No traffic: an ability's landing place may be on a road.
		static void ClearRoads()
		{
			foreach (GameObject g in Engine.AllObjects().Where(g => g.name == "Car(Clone)" || g.name == "Sledge(Clone)")) UnityEngine.Object.Destroy(g);
		}

		static void Hit(GameObject player, string prefab = "Car")
		{
			// Copies the first object named prefab, or a clone of it, onto the player's position,
			// so the player touches a car, water or other object. The 0.1 seconds let the contact
			// happen.
			Transform t = Engine.AllObjects().First(g => g.name == prefab || g.name == prefab + "(Clone)").transform;
			UnityEngine.Object.Instantiate(t, player.transform.position, Quaternion.identity);
			Game.Seconds(0.1f);
		}

		// Presses a power-up until it answers with a message instead of a use.
		static int Charges(string method)
		{
			// No upper bound: n counts the silent presses. With two charges, presses 0 and 1 show
			// nothing and press 2 shows a message, so 2 is returned. A power-up that never answers
			// with a message keeps this loop running.
			for (int n = 0; ; n++)
			{
				// Cleared before each press so that a message left from an earlier press is not
				// taken as the answer to this one.
				Power.messageText.text = "";
				Send(method);
				Engine.RunFrames(2);
				if (Power.messageText.text != "") return n;
			}
		}

		static Transform Mini(int i) { return Game.Find("MiniBanner" + i).transform; }
		static Image MiniImage(int i) { return Mini(i).Find("Button").GetComponent<Image>(); }

		// The banners as a game over shows them (each from a fresh scene's state), the engine's random
		// numbers seeded so that the draws take the same branches on every run.
		static void ShowBanner(int seed)
		{
			// Restores every mini banner to a fresh scene's state, so a showBanner call does not
			// depend on what the previous call hid.
			foreach (Transform m in Game.Find("MiniBannerHolder").transform)
			{
				m.gameObject.SetActive(true);
				m.Find("Button").gameObject.SetActive(true);
				m.Find("Text").gameObject.SetActive(false);
			}
			// Seeded right before showBanner, so its draws follow from this seed alone.
			UnityEngine.Random.InitState(seed);
			Gc.SendMessage("showBanner");
		}

		static void Banner(int i, string sprite, int seed)
		{
			ShowBanner(seed);
			Assert.True(Mini(i).gameObject.activeSelf);
			Assert.Equal(sprite, MiniImage(i).sprite.name);
		}

		/// <summary>
		/// Goes through this banner's own Button child, since every mini banner has a child of that
		/// name.
		/// </summary>
		static void ClickMini(int i) { Mini(i).Find("Button").GetComponent<Button>().onClick.Invoke(); Game.Seconds(0.1f); }

		[Fact]
		public void FreezeSlowsEveryLaneForFifteenSecondsAndTheShieldTakesOneHit()
		{
			Boot("Goat");
			GameObject player = Play("Goat");
			RALane[] lanes = Lanes();
			float[] speeds = lanes.Select(l => l.moveSpeed.x).ToArray();
			Program.Press("FreezeButton");
			Game.Seconds(0.5f);
			// Half a second into the freeze, every lane's moveSpeed.x is 0.1 and the slow-motion
			// panel's alpha is 0.8.
			Assert.All(lanes, l => Assert.Equal(0.1f, l.moveSpeed.x));
			Assert.Equal(0.8f, Game.Find("SlowMotionPanel").GetComponent<Image>().color.a, 3);
			Assert.False(Btn("FreezeButton").interactable);
			Assert.Equal("FreezeInactive", Btn("FreezeButton").image.sprite.name);
			Game.Seconds(15f);
			// A lane can be destroyed during the 15 seconds, so only lanes still alive are
			// compared with their saved speeds.
			for (int i = 0; i < lanes.Length; i++)
				if (lanes[i] != null) Assert.Equal(speeds[i], lanes[i].moveSpeed.x);
			Assert.True(Btn("FreezeButton").interactable);
			Assert.False(Power.isSlowMotion);
			Assert.Equal(0f, Game.Find("SlowMotionPanel").GetComponent<Image>().color.a);
			// With the freeze over, a second press gets the already-used message: the Goat freezes
			// once per round.
			Program.Press("FreezeButton");
			Game.Seconds(0.1f);
			Assert.Equal("You have already used this power-up", Game.Text("MessageText"));

			// With the shield on, the first hit takes off STATUS_Prisoned and causes no game over.
			// The second hit ends the game.
			Program.Press("IceShieldButton");
			Assert.True(player.transform.Find("STATUS_Prisoned").gameObject.activeSelf);
			Hit(player);
			Game.Seconds(2f);
			Assert.False(Game.Active("GameOverCanvas"));
			Assert.False(player.transform.Find("STATUS_Prisoned").gameObject.activeSelf);
			Assert.Equal("IceShieldInactive", Btn("IceShieldButton").image.sprite.name);
			Hit(player);
			Game.Seconds(2f);
			Assert.True(Game.Active("GameOverCanvas"));
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void ChargesFollowThePriceAndTheControllerFreezes()
		{
			Boot("Penguin");
			Play("Penguin");
			Assert.Equal(0, Charges("FreezeButtonClicked"));
			Assert.Equal("This character has no power-ups", Game.Text("MessageText"));
			Assert.Equal(0, Charges("IceShieldButtonClicked"));
			Assert.Equal("IceShieldInactive", Btn("IceShieldButton").image.sprite.name);

			// The controller's own freeze needs no charge; StopSlowMotion ends the countdown.
			RALane[] lanes = Lanes();
			Send("OnFreezeBtnPressed");
			Game.Seconds(1.5f);
			Assert.All(lanes, l => Assert.Equal(0.1f, l.moveSpeed.x));
			// After 1.5 seconds of the controller's freeze, 13 whole seconds are reported left.
			// StopSlowMotion puts the count back to the full 15 and re-enables the button.
			Assert.Equal(13, Power.TimeLeftForSlowMotion());
			Send("StopSlowMotion");
			Assert.Equal(15, Power.TimeLeftForSlowMotion());
			Assert.True(Btn("FreezeButton").interactable);
			Assert.Equal(0f, Game.Find("SlowMotionPanel").GetComponent<Image>().color.a);

			Reload("Flea");   // 359: two of each
			Assert.Equal(2, Charges("FreezeButtonClicked"));
			Assert.Equal(2, Charges("IceShieldButtonClicked"));
			Reload("Reindeer");   // 269: two and one
			// Only the total of three is checked for Reindeer, so the split between freeze and
			// shield is not fixed here.
			Assert.Equal(3, Charges("FreezeButtonClicked") + Charges("IceShieldButtonClicked"));

			// 89: one power-up, the other one when the same character plays again.
			Reload("Arctic Hare");
			// The Arctic Hare has one charge in all, and either power-up may hold it. If freeze
			// took it, the shield press answers that only one can be active. Otherwise the freeze
			// press answers that it was already used. The next round gives the charge to the other
			// power-up, which 1 - freeze checks.
			int freeze = Charges("FreezeButtonClicked");
			Assert.Equal(1 - freeze, Charges("IceShieldButtonClicked"));
			Assert.Equal(freeze == 1 ? "Only one power-up can be active at a time" : "You have already used this power-up", Game.Text("MessageText"));
			Reload("Arctic Hare");
			Assert.Equal(1 - freeze, Charges("FreezeButtonClicked"));
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void TenHopAbilityRunsTenTilesOnceAfterItsTutorial()
		{
			Boot("Reindeer");
			Send("showCharacterTutorial");
			// The tutorial canvas is open before play. Play closes it with OkButton and leaves
			// only the game canvas.
			Assert.True(Game.Active("TenHopsFreeCanvas"));
			Assert.Equal("Ability active: 10 free hops!", Game.Find("TenHopsFreeCanvas").transform.Find("Text").GetComponent<Text>().text);
			GameObject player = Play("Reindeer");
			ClearRoads();
			Assert.False(Game.Active("TenHopsFreeCanvas"));
			Assert.False(Game.Active("TapToPlayCanvas"));
			Assert.True(Game.Active("GameCanvas"));

			float x = player.transform.position.x;
			Program.Press("AbilityButton");
			// While the hops run the tag is "Untagged". Two seconds later the player is 9 to 10
			// units ahead on x and tagged "Player" again, and a second use answers with a message.
			Assert.Equal("Untagged", player.tag);
			Game.Seconds(2f);
			Assert.InRange(player.transform.position.x - x, 9f, 10f);
			Assert.Equal("Player", player.tag);
			Assert.Equal("AbilityInactive", Btn("AbilityButton").image.sprite.name);
			Program.Press("AbilityButton");
			Game.Seconds(0.1f);
			Assert.Equal("This ability is not available right now", Game.Text("MessageText"));
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void TeleportFlyInvisibleAndUndergroundCarryTenTiles()
		{
			Boot("Medicine Man");
			foreach (string c in new[] { "Medicine Man", "Angel", "Ghost", "Mole" })
			{
				// The first pass reloads the Medicine Man it booted with, so all four characters
				// start from a fresh scene.
				Reload(c);
				GameObject player = Play(c);
				ClearRoads();
				Vector3 p = player.transform.position;
				Send("OnAbilityButtonClicked");
				Game.Seconds(3f);
				Assert.InRange(player.transform.position.x - p.x, 9f, 10f);
				// The scale close to 1 and the "Player" tag show that the ability restored the
				// player's normal state on landing.
				Assert.InRange(player.transform.localScale.x, 0.99f, 1.1f);
				Assert.Equal("Player", player.tag);
				// The next hop starts from the ground where the ability set the player down.
				Program.Swipe("up");
				Game.Seconds(0.3f);
				Assert.InRange(player.transform.position.x - p.x, 10f, 11f);
				Assert.Equal(0f, player.transform.position.y, 3);
			}
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void SwimThroughObstaclesAndFreeHits()
		{
			// Without an ability the tutorial chain ends at once at the run; water kills.
			Boot("Penguin");
			GameObject player = Play("Penguin");
			Assert.False(Game.Active("TapToPlayCanvas"));
			Hit(player, "Water");
			Game.Seconds(1.5f);
			Assert.True(Game.Active("GameOverCanvas"));

			Reload("Baby Seal");
			Send("showCharacterTutorial");
			Assert.True(Game.Active("SwimTutorialCanvas"));
			player = Play("Baby Seal");
			// The same water that ends the Penguin's run leaves the Baby Seal alive.
			Hit(player, "Water");
			Game.Seconds(1.5f);
			Assert.False(Game.Active("GameOverCanvas"));

			// A tree in the way shrinks away instead of sending the player back; the lane's limit does not.
			Reload("Goat");
			player = Play("Goat");
			Vector3 p = player.transform.position;
			GameObject tree = (GameObject)UnityEngine.Object.Instantiate(Game.Find("Tree"), p + Vector3.right, Quaternion.identity);
			Program.Swipe("up");
			Game.Seconds(0.3f);
			Assert.Equal(p.x + 1f, player.transform.position.x, 3);
			Assert.True(tree.transform.localScale.x < 1f);
			Game.Seconds(2f);
			Assert.True(tree == null);
			// A copy of lane 0's LimitLeft goes on the tile the player came from, so the down
			// swipe is blocked and x stays at p.x + 1.
			UnityEngine.Object.Instantiate(Gc.GetComponent<RAGameController>().lanes[0].laneObject.Find("LimitLeft").gameObject, p, Quaternion.identity);
			Program.Swipe("down");
			Game.Seconds(0.3f);
			Assert.Equal(p.x + 1f, player.transform.position.x, 3);

			// One free hit, then two.
			foreach (var (c, free) in new[] { ("Eskimo", 1), ("Flea", 2) })
			{
				Reload(c);
				player = Play(c);
				for (int i = 0; i < free; i++)
				{
					// The effect shows while a free hit remains. Eskimo passes one hit and Flea
					// two, and the next hit ends the game.
					Assert.True(Game.Find("OneHitShieldEffect").activeSelf);
					Hit(player);
					Game.Seconds(1.5f);
					Assert.False(Game.Active("GameOverCanvas"));
				}
				Assert.False(Game.Find("OneHitShieldEffect").activeSelf);
				Hit(player);
				Game.Seconds(1.5f);
				Assert.True(Game.Active("GameOverCanvas"));
			}
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void RewindBringsBackCameraAndCarsCountsDownAndResumes()
		{
			Boot("Penguin");
			GameObject player = Play("Penguin");
			Transform camera = Game.Find("Main Camera").transform;
			Game.Seconds(2f);
			Hit(player);
			Game.Seconds(2f);
			Assert.True(Game.Active("RewindButton"));
			// Follows one car clone with positive x, to show that rewind moves it away from where
			// it was at the death.
			Transform car = Engine.AllObjects().First(g => g.name.StartsWith("Car(Clone)") && g.transform.position.x > 0).transform;
			Vector3 carAtDeath = car.position, cameraAtDeath = camera.position;

			Program.Press("RewindButton");
			// Time is stopped during the rewind. It stays at 0 through the countdown 3, 2, 1 at
			// one-second steps, and is back to 1 a second after "1".
			Assert.Equal(0f, Time.timeScale);
			Assert.False(Game.Active("GameOverCanvas"));
			Assert.True(Game.Find("Main Camera").GetComponent<AssemblyCSharp.PP_SecurityCamera>().enabled);
			Game.Seconds(5.5f);
			Assert.NotEqual(carAtDeath, car.position);
			Assert.True(camera.position.x < cameraAtDeath.x);
			Game.Seconds(0.6f);
			Assert.Equal("3", Game.Text("CountDownText"));
			Assert.Equal("Player", player.tag);
			Game.Seconds(1f);
			Assert.Equal("2", Game.Text("CountDownText"));
			Game.Seconds(1f);
			Assert.Equal("1", Game.Text("CountDownText"));
			Assert.Equal(0f, Time.timeScale);
			Game.Seconds(1f);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Game.Active("TextPanel"));
			Assert.False(Power.isRewind);
			Assert.False(Game.Find("Main Camera").GetComponent<AssemblyCSharp.PP_SecurityCamera>().enabled);
			float x = player.transform.position.x;
			Program.Swipe("up");
			Game.Seconds(0.3f);
			Assert.Equal(x + 1f, player.transform.position.x, 3);

			// A player the flying object has taken is gone: no rewind at that game over.
			Reload("Penguin");
			// Play is not called, so idleTimeout and behindCamera keep their scene values, and
			// within 12 seconds the flying object takes the player. That game over offers no
			// rewind.
			Send("showCharacterTutorial");
			Game.Seconds(12f);
			Assert.True(Game.Active("GameOverCanvas") && Game.Find("Penguin(Clone)") == null);
			Assert.False(Game.Active("RewindButton"));
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void TryALockedCharacterForOneLifeThenTheBuyBanner()
		{
			Boot("Penguin", ("Coins", 10), ("TOTAL_DEATH", 1));
			// The scene's locked characters are drawn at its start: seed 3 offers Eskimo second.
			UnityEngine.Random.InitState(3);
			Reload("Penguin");
			GameObject player = Play("Penguin");
			Hit(player);
			Game.Seconds(2.5f);
			Assert.True(Game.Active("BannerPanel"));
			ShowBanner(2);
			Assert.True(Game.Active("CharacterBanner"));
			Assert.Equal("Try one of them for one life", Game.Text("TryAnyOnceText"));
			// The override sprite's name is the offered character's name. After the press,
			// CharacterForOneLife holds that name.
			string shown = Btn("Button2").image.overrideSprite.name;

			Program.Press("Button2");
			Game.Seconds(5f);
			Assert.Equal(shown, PlayerPrefs.GetString("CharacterForOneLife"));
			Assert.Equal("CS_Game", Application.loadedLevelName);
			player = Play(shown);
			// Eskimo's first hit is free.
			Assert.Equal("Eskimo", shown);
			// The first hit on Eskimo is free and the second ends the life. Then the buy banner
			// replaces the mini banners and CharacterForOneLife returns to "DEFAULT".
			for (int n = 0; n < 2; n++) { Hit(player); Game.Seconds(2.5f); }
			Assert.True(Game.Active("BuyCharacterBanner"));
			Assert.False(Game.Active("MiniBannerHolder"));
			Assert.Equal("DEFAULT", PlayerPrefs.GetString("CharacterForOneLife"));
			Assert.Equal(shown, Btn("LockCharacterButton").image.overrideSprite.name);
			int cost = new SQLQuery().returnCharacterDetail(shown).getCharacterCost();
			// The price is the cost in cents over 100 with two decimals in invariant culture; a
			// cost of 199 shows "€ 1.99".
			Assert.Equal("Tap to get it (€ " + (cost / 100f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ")", Game.Text("LockedCharacterCost"));

			// Unpaid, the press closes the banner and logs the start of the purchase, but the
			// character stays "N".
			Program.Press("LockCharacterButton");
			Game.Seconds(0.5f);
			Assert.False(Game.Active("BuyCharacterBanner"));
			Assert.True(Game.Logged("starting of buying char inapp " + shown));
			Assert.Equal("N", new SQLQuery().returnCharacterDetail(shown).getIsCharacterActive());

			// Paid, the tried character is unlocked and becomes the current one.
			PlayerPrefs.SetString("CharacterForOneLife", "Arctic Hare");
			Reload("Penguin");
			Hit(Play("Arctic Hare"));
			Game.Seconds(2.5f);
			OnePF.OpenIAB.MarkPaidForTest(InAppPuchase.SKU_ARCTIC_HARE);
			// The finally resets the paid state even if the press throws, so no later test sees a
			// paid purchase.
			try { Program.Press("LockCharacterButton"); } finally { OnePF.OpenIAB.ResetForTest(); }
			Assert.Equal("Y", new SQLQuery().returnCharacterDetail("Arctic Hare").getIsCharacterActive());
			Assert.Equal("Arctic Hare", PlayerPrefs.GetString("CurrentCharacterName"));
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void MiniBannersByCoinsGiftsHopsRateAndFacebook()
		{
			Boot("Penguin", ("Coins", 50));
			Banner(1, "WheelOfFortune", 0);
			Assert.Equal("New character", Mini(1).Find("Button/Text").GetComponent<Text>().text);

			PlayerPrefs.SetInt("Coins", 32);
			ShowBanner(4);
			// With 32 coins the banner shows 18 to go, and 50 coins brought the wheel, so the
			// wheel needs 50 coins: 50 - 32 = 18.
			Assert.Equal("18", Mini(1).Find("Text").GetComponent<Text>().text);
			Assert.Equal("coins to go", Game.Text("TextCoinsToGo"));
			Reload("Penguin");

			// A day after the first, the gift; 300 hops with the last hop gift a day old, the hop gift.
			PlayerPrefs.SetString("secondStartingDateTime", DateTime.Now.AddMinutes(-1).ToString());
			PlayerPrefs.SetInt("Hops", 300);
			PlayerPrefs.SetString("LastHop", DateTime.Now.AddDays(-1).ToString());
			Gc.SendMessage("showBanner");
			Assert.Equal("GiftAvailable", MiniImage(1).sprite.name);
			Assert.Equal("Get a free gift", Mini(1).Find("Button/Text").GetComponent<Text>().text);
			Assert.Equal("300/300 Hops", Mini(2).Find("Button/Text").GetComponent<Text>().text);
			// Taking the hop gift sets Hops to 0 and moves LastHop more than 23 hours ahead. The
			// surprise box then pays between 5 and 39 coins.
			ClickMini(2);
			Assert.True(Game.Active("DailyLoginCanvas"));
			Assert.Equal(0, PlayerPrefs.GetInt("Hops"));
			Assert.True(DateTime.Parse(PlayerPrefs.GetString("LastHop")) > DateTime.Now.AddHours(23));
			Program.Press("SurpriseButton");
			Game.Seconds(1f);
			int won = PlayerPrefs.GetInt("Coins") - 32;
			Assert.InRange(won, 5, 39);
			GameObject prize = Game.Find("SurpriseButton").transform.Find("Text").gameObject;
			Assert.True(prize.activeInHierarchy);
			Assert.Equal("Congratulations! You won " + won, prize.GetComponent<Text>().text);
			// The next tap closes the box and pays nothing more.
			Program.Press("SurpriseButton");
			Assert.False(Game.Active("DailyLoginCanvas"));
			Assert.Equal(32 + won, PlayerPrefs.GetInt("Coins"));
			// The day's gift, shown but not taken, is there the next round; taken, the next is a day away.
			PlayerPrefs.SetInt("Coins", 32);
			Gc.SendMessage("showBanner");
			Assert.Equal("GiftAvailable", MiniImage(1).sprite.name);
			// The gift shown and not taken is still offered. Taking it moves
			// secondStartingDateTime more than 23 hours ahead.
			ClickMini(1);
			Assert.True(Game.Active("DailyLoginCanvas"));
			Assert.True(DateTime.Parse(PlayerPrefs.GetString("secondStartingDateTime")) > DateTime.Now.AddHours(23));

			Banner(3, "RateUs", 0);
			ClickMini(3);
			// Rating sets rateus to 1 and logs the store page being opened.
			Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
			Assert.True(Game.Logged("Application.OpenURL https://play.google.com/store/apps/details?id=com.fentabex"));

			// Every fifth death, the Facebook challenge for a player not logged in.
			PlayerPrefs.SetInt("ADMOB_TOTAL_DEATH", 5);
			// Assigns the static instance directly, giving a controller that is not logged in for
			// the fifth-death check.
			FBController.instance = new GameObject("FBController").AddComponent<FBController>();
			Gc.SendMessage("showBanner");
			Assert.Equal("Facebook", MiniImage(3).sprite.name);
			Assert.Equal("Challenge friends", Mini(3).Find("Button/Text").GetComponent<Text>().text);

			// With 50 coins again, clicking the wheel banner loads the SurpriseBox scene.
			PlayerPrefs.SetInt("Coins", 50);
			Banner(1, "WheelOfFortune", 0);
			ClickMini(1);
			Game.Seconds(0.1f);
			Assert.Equal("SurpriseBox", Application.loadedLevelName);
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void FinishedVideoGivesTenCoinsAndEverySeventhDeathTheInterstitial()
		{
			Boot("Penguin", ("Coins", 40), ("ADMOB_TOTAL_DEATH", 7), ("TOTAL_DEATH", 2), ("NEXT_VIDEO_REST_TIME", DateTime.Now.AddHours(1).ToString()));
			Game.Seconds(3f);
			// ADMOB_TOTAL_DEATH 7 brings the interstitial within 3 seconds of the scene. The same
			// wait at 6 logs none.
			Assert.True(Game.Logged("Fyber: ShowInterstitialAd"));
			Hit(Play("Penguin"));
			Game.Seconds(2.5f);
			Banner(2, "VideoAd", 1);
			Assert.Equal("Get bonus coins", Mini(2).Find("Button/Text").GetComponent<Text>().text);
			ClickMini(2);
			Assert.True(Game.Logged("Fyber: StartBrandEngage"));
			// The finished video adds 10 coins, 40 to 50, and counts one video shown.
			Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_VIDEO_SHOWN"));
			Assert.True(Game.Active("CongratsCanvas"));
			Assert.Equal("Congratulations! You won 10 Coins", Game.Text("CongratsText"));
			Assert.False(Game.Active("MiniBannerHolder"));
			// Another finished video while the congratulations show earns nothing.
			Gc.SendMessage("showVideo");
			Game.Seconds(0.1f);
			Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
			Program.Press("CollectButton");
			Assert.False(Game.Active("CongratsCanvas"));

			// Cleared so the interstitial logged at the first boot cannot pass the later check.
			Engine.Logs.Clear();
			PlayerPrefs.SetInt("ADMOB_TOTAL_DEATH", 6);
			Reload("Penguin");
			Game.Seconds(3f);
			Assert.False(Game.Logged("Fyber: ShowInterstitialAd"));
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void VideoOfferEveryThirdDeathUpToFourVideosUntilTheRestEnds()
		{
			Boot("Penguin", ("Hops", 300), ("LastHop", DateTime.Now.AddDays(1).ToString()),
				("NEXT_VIDEO_REST_TIME", DateTime.Now.AddHours(1).ToString()), ("TOTAL_DEATH", 3), ("TOTAL_VIDEO_SHOWN", 3));
			Gc.SendMessage("showBanner");
			Assert.Equal("VideoAd", MiniImage(2).sprite.name);
			// After the rest the counters start again.
			PlayerPrefs.SetString("NEXT_VIDEO_REST_TIME", DateTime.Now.AddMinutes(-1).ToString());
			// With the rest time past, showBanner resets TOTAL_VIDEO_SHOWN to 0 and leaves
			// TOTAL_DEATH at 1, and the video banner still shows.
			Gc.SendMessage("showBanner");
			Assert.True(Mini(2).gameObject.activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_VIDEO_SHOWN"));
			Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_DEATH"));
			// And the next rest with them: four videos end the offers until it is over.
			PlayerPrefs.SetInt("TOTAL_DEATH", 3);
			PlayerPrefs.SetInt("TOTAL_VIDEO_SHOWN", 4);
			// Four videos shown within a rest hide banner two even at the third death.
			Gc.SendMessage("showBanner");
			Assert.False(Mini(2).gameObject.activeSelf);
			Assert.True(Game.NoErrors());
		}

		[Fact]
		public void ShareHidesTheMenuSavesTheScreenAndSendsTheIntent()
		{
			Boot("Penguin", ("Coins", 10));
			GameObject player = Play("Penguin");
			Hit(player);
			Game.Seconds(2.5f);
			Banner(3, "Share", 1);
			Assert.Equal("Share a snapshot", Mini(3).Find("Button/Text").GetComponent<Text>().text);
			// Invoked directly, so the check on the next line runs before a frame passes. The game
			// over canvas is hidden while the screen is saved and is back after one frame.
			Mini(3).Find("Button").GetComponent<Button>().onClick.Invoke();
			Assert.False(Game.Active("GameOverCanvas"));
			Engine.Frame();
			Assert.True(Game.Active("GameOverCanvas"));
			// Each Boot uses a new data folder, so exactly one PNG is expected there. Its first
			// four bytes are checked against the PNG header.
			string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4).ToArray());
			// The logs show the saved file's URI, the extra text and the activity start of the
			// share intent.
			Assert.True(Game.Logged("parse(\"file://" + png + "\")"));
			Assert.True(Game.Logged("putExtra(null, \"Crossy"));
			Assert.True(Game.Logged("currentActivity.Call startActivity(android.content.Intent)"));
			Assert.True(Game.NoErrors());
		}
	}
}
