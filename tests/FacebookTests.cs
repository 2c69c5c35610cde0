/*
 * Tests the friends panel. After login, the local user is listed once with the saved high score, a
 * gold medal and a profile picture. Medals go only to row indices 0 to 2. Both tests first call
 * Menu, which boots a fresh engine, builds the panel under a canvas and runs two frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class FacebookTests
	{
		static void Menu()
		{
			Game.Boot();
			Engine.Build(() => Host.FriendsPanel.Build(Host.Kit.Canvas("Canvas").transform));
			Engine.RunFrames(2);
		}

		/// <summary>
		/// Counts only active instantiated rows, named with "(Clone)", so the prefab the panel
		/// copies is left out.
		/// </summary>
		static GameObject[] Rows() { return Engine.AllObjects().Where(g => g.name == "FriendRow(Clone)" && g.activeInHierarchy).ToArray(); }

		[Fact]
		public void ChallengeFriend_LogsInAndListsHighScoreWithFirstMedal()
		{
			Menu();
			PlayerPrefs.SetInt("HighScore", 42);
			Assert.False(FBController.instance.returnLogedInStatus());
			FBController.instance.LoginViaFB();
			Engine.RunFrames(2);
			GameObject row = Assert.Single(Rows());
			Assert.Equal(Facebook.Unity.FB.LocalUserName, row.transform.GetChild(1).GetComponent<Text>().text);
			// The score is shown with two leading spaces, so 42 reads as "  42".
			Assert.Equal("  42", row.transform.GetChild(2).GetComponent<Text>().text);
			Image medal = row.GetComponent<PlayersPanel>().medal;
			Assert.True(medal.gameObject.activeSelf);
			Assert.Equal("GoldMedal", medal.sprite.name);
			Assert.NotNull(row.GetComponent<PlayersPanel>().profilePicture.sprite);
			Assert.True(FBController.instance.returnLogedInStatus());
		}

		[Fact]
		public void Medals_OnlyFirstThreeRanks()
		{
			Menu();
			Sprite[] medals = DynamicScrollViewContent.instance.medalImages;
			GameObject row = (GameObject)Object.Instantiate(DynamicScrollViewContent.instance.scrollItem);
			PlayersPanel p = row.GetComponent<PlayersPanel>();
			// Index 2 gets the bronze sprite and index 3 hides the medal, so only the first three
			// ranks show one.
			p.ActivateMedal(2, medals);
			Assert.Equal("BronzeMedal", p.medal.sprite.name);
			p.ActivateMedal(3, medals);
			Assert.False(p.medal.gameObject.activeSelf);
		}
	}
}
