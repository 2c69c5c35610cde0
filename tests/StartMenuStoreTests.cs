// The start menu's purchases, daily login and reminders, Google Play leaderboards.
using System;
using System.Linq;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.StartMenuTests;

namespace Tests
{
	/// <summary>
	/// These tests cover purchases, restore, the daily prize and reminders, and the leaderboard
	/// rows, driven through messages to the start menu controller.
	/// </summary>
	public class StartMenuStoreTests
	{
		/// <summary>
		/// Each check uses a new query object, so it reads the stored database state.
		/// </summary>
		static string Status(string name) { return new SQLQuery().returnCharacterDetail(name).getIsCharacterActive(); }

		// Opens the carousel and brings the given slot (0-based) to the showcase.
		static void Showcase(int slot)
		{
			Send("OnPlayClick");
			Game.Seconds(1f);
			// A drag of -slot times the spacing brings that slot to the showcase; slot 1 is one
			// spacing left.
			Host.Program.Drag("CharacterScroll", -slot * Host.StartMenuScene.SlotSpacing, 0f);
			Game.Seconds(1f);
		}

		[Fact]
		public void PurchasesUnlockCharactersAddCoinsAndTrackRevenueAndRestoreWalksTheOwnedList()
		{
			Menu();
			Showcase(1);
			Send("buyCharacter");
			// With no paid mark, the purchase logs as cancelled and nothing unlocks.
			Assert.True(Game.Logged("purchaseProduct sku_baby_seal: cancelled"));
			Assert.Equal("N", Status("Baby Seal"));
			Assert.False(Game.Active("CongratsMenu"));

			// Once the SKU is marked paid, the same call unlocks Baby Seal, opens the
			// congratulations menu, hides the buy button and logs the revenue events.
			OpenIAB.MarkPaidForTest("sku_baby_seal");
			Send("buyCharacter");
			Assert.Equal("Y", Status("Baby Seal"));
			Assert.True(Game.Active("CongratsMenu"));
			Assert.Equal("Congratulations! You won Baby Seal", Game.Text("CongratsText"));
			Assert.Equal("Baby Seal", Game.Find("CongratsImage").GetComponent<Image>().sprite.name);
			Assert.Null(Game.Find("Baby Seal").GetComponent<Renderer>().material.mainTexture);
			Assert.False(Game.Active("BuyButton"));
			Assert.True(Game.Logged("Adjust: trackEvent YOUR_EVENT_TOKEN revenue 1.9511 USD"));
			Assert.True(Game.Logged("Flurry: LogEvent Tracking Revenue"));

			Send("HideCongratsMenu");
			// From slot 1, two more spacings left shows the coin pack, one back shows Reindeer,
			// and one forward the pack again.
			Host.Program.Drag("CharacterScroll", -2 * Host.StartMenuScene.SlotSpacing, 0f);
			Game.Seconds(1f);
			Assert.Equal("Tap to get it (€ 5)", Game.Find("BuyButton").GetComponentInChildren<Text>().text);
			// Reindeer, shown on the way to the pack, is still bought under its own name.
			Host.Program.Drag("CharacterScroll", Host.StartMenuScene.SlotSpacing, 0f);
			Game.Seconds(1f);
			Send("buyCharacter");
			Assert.True(Game.Logged("purchaseProduct sku_reindeer: cancelled"));
			Host.Program.Drag("CharacterScroll", -Host.StartMenuScene.SlotSpacing, 0f);
			Game.Seconds(1f);
			OpenIAB.MarkPaidForTest("sku_small_box");
			Send("buyCharacter");
			// 500 coins on top of the starting 25 gives 525, both in prefs and on screen.
			Assert.Equal(525, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("525", Game.Text("TotalCoinsText"));
			Assert.Equal("Congratulations! You won 500 Coins", Game.Text("CongratsText"));
			Assert.True(Game.Logged("Fyber: SPUser iap amount 5.45"));

			Send("QueryInventory");
			Assert.True(Game.Active("RestoreCanvas"));
			// One owned item is being restored; the final text and the button are expected within
			// 2 s.
			Assert.Equal("Restoring purchases... 1/1", Game.Text("Text"));
			Game.Seconds(2f);
			Assert.True(Game.Logged("char Name Baby Seal"));
			Assert.Equal("Purchases restored", Game.Text("Text"));
			Assert.True(Game.Find("RestoreCanvas").transform.Find("Button").gameObject.activeSelf);
		}

		[Theory]
		[InlineData("Jumping Jeremy", "sku_jumping_jeremy")]
		[InlineData("Snoopy Dog", "sku_snoppy_dog")]
		[InlineData("Flying Superhero", "sku_flying_superhero")]
		public void PaidPurchasesUnlockTheDatabasesName(string name, string sku)
		{
			Menu();
			Showcase(0);
			OpenIAB.MarkPaidForTest(sku);
			// The name is passed as is; the status is then read under the database name, whatever
			// the SKU's spelling.
			Game.Find("StartMenuController").SendMessage("buyCharacterInApp", name);
			Assert.Equal("Y", Status(name));
			Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception"));
		}

		static void LaunchWithDates(DateTime first, int reminder = 1)
		{
			Game.Boot();
			OpenIAB.ResetForTest();
			PlayerPrefs.SetInt("ShowReminder", reminder);
			PlayerPrefs.SetString("firstStartingDateTime", first.ToString());
			// The second date is six hours after the first, the same gap that Menu gives on a
			// first launch.
			PlayerPrefs.SetString("secondStartingDateTime", first.AddHours(6).ToString());
			Engine.LoadScene("PreLoader");
			while (Application.loadedLevelName != "CS_StartMenu") Engine.Frame();
			// Waits for the start menu, then 1.2 s for the daily check.
			Game.Seconds(1.2f);
		}

		[Fact]
		public void DailyPrizeAfterSixHoursOnceAndTheReminderToggle()
		{
			// Seven hours back puts now past the second date, so the prize is due and the second
			// date moves more than 5 hours ahead.
			LaunchWithDates(DateTime.Now.AddHours(-7));
			Assert.True(Game.Active("DailyLoginCanvas"));
			Assert.True(Game.Logged("CallStatic startAlarm(1, "));
			Assert.True(DateTime.Parse(PlayerPrefs.GetString("secondStartingDateTime")) > DateTime.Now.AddHours(5));
			Send("onSurpriseBoxClickedInStartMenu");
			int prize = PlayerPrefs.GetInt("Coins") - 25;
			// The prize is checked to lie between 5 and 39 coins.
			Assert.InRange(prize, 5, 39);
			Assert.Equal((25 + prize).ToString(), Game.Text("TotalCoinsText"));
			Assert.Equal("Congratulations! You won " + prize, Game.Text("DailyLoginPrize"));
			Assert.False(Game.Active("TapTheBoxText"));
			Game.Seconds(0.5f);
			Assert.True(Game.Find("Particle System Red").GetComponent<ParticleSystem>().isPlaying);
			// A second tap only closes the canvas; the coins stay the same.
			Send("onSurpriseBoxClickedInStartMenu");
			Assert.False(Game.Active("DailyLoginCanvas"));
			Assert.Equal(25 + prize, PlayerPrefs.GetInt("Coins"));

			Send("toggleOnOffReminder");
			Assert.Equal(0, PlayerPrefs.GetInt("ShowReminder"));
			Assert.Equal("ReminderOff", Game.Find("ReminderButton").GetComponent<Image>().sprite.name);
			Assert.True(Game.Logged("AlarmReceiver.CallStatic CancelNotification(1)"));
			Send("toggleOnOffReminder");
			Assert.Equal(1, PlayerPrefs.GetInt("ShowReminder"));
			Assert.Equal("ReminderOn", Game.Find("ReminderButton").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void NoPrizeOnFirstLaunchOrBeforeSixHours()
		{
			Menu();
			Assert.False(Game.Active("DailyLoginCanvas"));
			DateTime first = DateTime.Parse(PlayerPrefs.GetString("firstStartingDateTime"));
			Assert.Equal(first.AddHours(6), DateTime.Parse(PlayerPrefs.GetString("secondStartingDateTime")));
			// Five hours back is not yet past the second date, and reminder 0 shows the off
			// sprite.
			LaunchWithDates(DateTime.Now.AddHours(-5), 0);
			Assert.False(Game.Active("DailyLoginCanvas"));
			Assert.Equal("ReminderOff", Game.Find("ReminderButton").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void PauseSchedulesTheComebackNotificationUnlessRemindersAreOff()
		{
			Menu();
			Assert.True(Game.Logged("Android: new com.zenvafen.notification.AlarmReceiver()"));
			Assert.Single(Engine.Logs, l => l.Contains("CallStatic startAlarm(1, \"\", \"Crossy Slopes Snowy Road\", \"Collect your daily login prize !! \", 21600, 21600)"));
			Do("pause");
			// After one pause, two comeback alarms have been logged.
			Assert.Equal(2, Engine.Logs.Count(l => l.Contains("CallStatic SetPlayerComebackAlarm(1, \"Crossy Slopes Snowy Road\", \"null\", 21600)")));
			Send("toggleOnOffReminder");
			// With reminders off, a pause adds no comeback alarm.
			Do("pause");
			Assert.Equal(2, Engine.Logs.Count(l => l.Contains("SetPlayerComebackAlarm")));
			Send("toggleOnOffReminder");
			// Turning reminders back on starts the alarm again, making two.
			Assert.Equal(2, Engine.Logs.Count(l => l.Contains("CallStatic startAlarm")));
		}

		[Fact]
		public void LeaderboardPanelListsTheBoardsAndPostsTheStoredScore()
		{
			// The reported scores are cleared so that the two expected entries are the only ones.
			PlayGamesPlatform.ReportedScores.Clear();
			Menu();
			PlayerPrefs.SetInt("HighScore", 17);
			PlayerPrefs.SetInt("leaderboard_eskimo", 9);
			Send("toggleLeaderBoardCanvas");
			Engine.Frame();
			Button[] rows = Game.Find("LeaderBoardContent").GetComponentsInChildren<Button>();
			Assert.Equal(new[] { "Top Players", "Penguin", "Adult Seal", "Eskimo", "Reindeer", "Santa Claus", "Yeti" },
				rows.Select(r => r.transform.Find("CharacterName").GetComponent<Text>().text));
			Assert.Equal("Eskimo", rows[3].transform.Find("GameImage").GetComponent<Image>().sprite.name);
			// The Top Players row posts HighScore, 17, and the Eskimo row posts its own pref, 9,
			// then opens that board.
			rows[0].onClick.Invoke();
			rows[3].onClick.Invoke();
			Assert.Equal(new[] { "YOUR_LEADERBOARD_ID:17", "leaderboard_eskimo:9" },
				PlayGamesPlatform.ReportedScores.Select(s => s.LeaderboardId + ":" + s.Score));
			Assert.True(Game.Logged("PlayGames: ShowLeaderboardUI 'leaderboard_eskimo'"));
		}

		[Fact]
		public void LeaderboardNamesFollowTheLanguage()
		{
			Menu();
			Game.Find("StartMenuController").SendMessage("SwitchLanguage", "German");
			Engine.Frame();
			// Passing true includes inactive rows, since the panel was never opened.
			Button[] rows = Game.Find("LeaderBoardContent").GetComponentsInChildren<Button>(true);
			Assert.Equal(new[] { "Top-Spieler", "Pinguin", "Erwachsene Robbe", "Eskimo", "Rentier", "Weihnachtsmann", "Yeti" },
				rows.Select(r => r.transform.Find("CharacterName").GetComponent<Text>().text));
		}
	}
}
