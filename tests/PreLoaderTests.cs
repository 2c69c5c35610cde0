// The loading screen (PreLoader), and SQLQuery on the shipped character database.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// These tests cover the loading screen's timed images, tips and target scene, and the
	/// character queries against the copied database file.
	/// </summary>
	public class PreLoaderTests
	{
		/// <summary>
		/// Both properties look the object up on each read, because each scene load makes new
		/// objects.
		/// </summary>
		static Text LoadingText { get { return Game.Find("LoadingText").GetComponent<Text>(); } }
		static string Sprite { get { return Game.Find("LoadingImage").GetComponent<Image>().sprite.name; } }

		[Fact]
		public void FirstLaunchShowsLogoThenLoadsStartMenu()
		{
			Game.Boot("PreLoader");
			Engine.Frame();
			Assert.Equal("Logo", Sprite);
			Assert.False(LoadingText.gameObject.activeInHierarchy);
			// After 1.1 s the logo gives way to the menu image and the loading text.
			Game.Seconds(1.1f);
			Assert.Equal("LoadingMenu", Sprite);
			Assert.True(LoadingText.gameObject.activeInHierarchy);
			Assert.Equal("English", PlayerPrefs.GetString("CurrentLanguage"));
			Game.Seconds(2f);
			Assert.Equal("CS_StartMenu", Application.loadedLevelName);
			// The loading scene's objects are gone, but SoundController is kept across the load.
			Assert.Null(Game.Find("LoadingScene"));
			Assert.NotNull(Game.Find("SoundController"));
			Assert.DoesNotContain(Engine.Logs, l => l.Contains("Exception"));
		}

		[Fact]
		public void ChosenCharacterLoadsGameOnceAndResetsIsLoadMenu()
		{
			Game.Boot();
			PlayerPrefs.SetInt("IsLoadMenu", 0);
			Engine.LoadScene("PreLoader");
			Game.Seconds(0.5f);
			// The first visit sets IsLoadMenu back to 1, so the second PreLoader visit goes to the
			// start menu.
			Assert.Equal(1, PlayerPrefs.GetInt("IsLoadMenu"));
			Assert.Equal("LoadingGame", Sprite);
			Assert.Equal("Loading...", LoadingText.text);
			Game.Seconds(2.5f);
			Assert.Equal("CS_Game", Application.loadedLevelName);
			Engine.LoadScene("PreLoader");
			Game.Seconds(3f);
			Assert.Equal("CS_StartMenu", Application.loadedLevelName);
		}

		[Fact]
		public void TipTextFollowsSliderBands()
		{
			Game.Boot("PreLoader");
			Slider slider = Game.Find("LoadingSlider").GetComponent<Slider>();
			Text text = LoadingText;
			var byBand = new Dictionary<int, HashSet<string>>();
			while (Application.loadedLevelName == "PreLoader")
			{
				Engine.Frame();
				if (text == null || text.text == null) continue;
				// Slider value maps to bands 1 to 5 in steps of 0.2, and the small offset puts an
				// exact edge in the lower band: 0.4 gives ceil(1.9999) = 2, 0.41 gives 3, and the
				// clamp puts 0 in band 1.
				int band = Mathf.Clamp(Mathf.CeilToInt(slider.value / 0.2f - 0.0001f), 1, 5);
				if (!byBand.ContainsKey(band)) byBand[band] = new HashSet<string>();
				byBand[band].Add(text.text);
			}
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, byBand.Keys.OrderBy(k => k));
			// Each band must keep one tip; the fifth is fixed and the first four may come in any
			// order.
			Assert.All(byBand.Values, s => Assert.Single(s));
			string[] tips = byBand.OrderBy(p => p.Key).Select(p => p.Value.Single()).ToArray();
			Assert.Equal("Planting some trees...", tips[4]);
			Assert.Equal(new[] { "Cutting ice blocks...", "Putting on gloves...", "Shoveling some snow...", "Taming the reindeer..." },
				tips.Take(4).OrderBy(t => t));
		}

		[Fact]
		public void LogoShowsOncePerLaunch()
		{
			Game.Boot("PreLoader");
			Game.Seconds(3f);
			Engine.LoadScene("PreLoader");
			Engine.Frame();
			Assert.Equal("LoadingMenu", Sprite);
			string data = Application.persistentDataPath;
			// Reset with the data path restored acts as a new launch, and the logo shows again.
			Engine.Reset();
			Application.persistentDataPath = data;
			Engine.LoadScene("PreLoader");
			Engine.Frame();
			Assert.Equal("Logo", Sprite);
		}

		static SQLQuery Query()
		{
			SQLQuery q = null;
			// The component is added inside Engine.Build, on a new Database object.
			Engine.Build(() => q = Host.Kit.Obj("Database").AddComponent<SQLQuery>());
			return q;
		}

		[Fact]
		public void DatabaseIsCopiedOnFirstUseAndReadsCharacters()
		{
			Game.Boot();
			string copy = Path.Combine(Application.persistentDataPath, "PoleJumperDB.s3db");
			// The copy must not exist before the first query and must exist after it.
			Assert.False(File.Exists(copy));
			SQLQuery q = Query();
			Dictionary<string, Character> all = q.returnCharacterList();
			Assert.True(File.Exists(copy));
			Assert.Equal(101, all.Count);
			Assert.Equal("Y", all["Penguin"].getIsCharacterActive());
			Assert.Equal(0, all["Adult Seal"].getCharacterCost());
			Character santa = q.returnCharacterDetail("Santa Claus");
			Assert.Equal(269, santa.getCharacterCost());
			Assert.Equal("N", santa.getIsCharacterActive());
			Assert.Equal(1, santa.getSpecialPower());
			// An unknown name returns null rather than throwing.
			Assert.Null(q.returnCharacterDetail("Nobody"));
			Dictionary<string, Character> boards = q.returnLeaderBoardCharacterList();
			// Only six characters have leaderboards.
			Assert.Equal(new[] { "Adult Seal", "Eskimo", "Penguin", "Reindeer", "Santa Claus", "Yeti" }, boards.Keys.OrderBy(k => k));
			Assert.Equal("leaderboard_eskimo", boards["Eskimo"].getLeaderBoardName());
		}

		[Fact]
		public void UnlockSetsYAndLastsAcrossLaunches()
		{
			Game.Boot();
			SQLQuery q = Query();
			Assert.Equal("N", q.returnCharacterDetail("Reindeer").getIsCharacterActive());
			q.updateCharacterActiveState("Reindeer");
			Assert.Equal("Y", q.returnCharacterDetail("Reindeer").getIsCharacterActive());
			string data = Application.persistentDataPath;
			Engine.Reset();
			Application.persistentDataPath = data;
			// The unlock written before the reset is read back by a new query.
			Assert.Equal("Y", Query().returnCharacterList()["Reindeer"].getIsCharacterActive());
			Assert.Equal("N", Query().returnCharacterList()["Robot"].getIsCharacterActive());
		}
	}
}
