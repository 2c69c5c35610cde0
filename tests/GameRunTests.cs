// CS_Game: a run, pause, the flying object, the first-run tutorial, and the
// player's rules they rest on.
using System.Linq;
using Host;
using RoadCrossing;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts from a fresh boot and drives the game through messages, buttons, swipes and
	/// simulated seconds, then checks PlayerPrefs, UI text and object positions against what a
	/// player would see.
	/// </summary>
	public class GameRunTests
	{
		// The game as the menu's play button reaches it: PreLoader with IsLoadMenu 0.
		static void BootGame(string character = "Penguin", bool tutorialDone = true)
		{
			// The prefs are written after Boot and before PreLoader loads, so the loading screen
			// finds IsLoadMenu 0 and goes on to CS_Game rather than the start menu, as the
			// assertion five seconds later requires.
			Game.Boot();
			PlayerPrefs.SetInt("IsLoadMenu", 0);
			// The coin checks below count from this 25: "25" on the tap screen, then 26 after one
			// pickup.
			PlayerPrefs.SetInt("Coins", 25);
			PlayerPrefs.SetString("CurrentCharacterName", character);
			// Leaving Tutorial unset shows the first-run tutorial section instead of the normal
			// start section.
			if (tutorialDone) PlayerPrefs.SetInt("Tutorial", 1);
			Engine.LoadScene("PreLoader");
			Game.Seconds(5f);
			Assert.Equal("CS_Game", Application.loadedLevelName);
		}

		/// <summary>
		/// Splits on single spaces, so "button Submit" reaches Program.Run as two arguments.
		/// </summary>
		static void Cmd(string line) { Program.Run(line.Split(' ')); }
		/// <summary>
		/// Callers check the canvases straight after this, so the 0.1 s wait must be enough for the
		/// tap-to-play switch.
		/// </summary>
		static void Play() { Program.Send("GameController", "showCharacterTutorial"); Game.Seconds(0.1f); }
		/// <summary>
		/// The 0.3 s wait is taken as long enough for one hop to land, so hops can be chained in
		/// loops.
		/// </summary>
		static void Hop(string direction = "up") { Program.Swipe(direction); Game.Seconds(0.3f); }
		static GameObject Player(string character = "Penguin") { return Game.Find(character + "(Clone)"); }
		static RAGameController Controller() { return Game.Find("GameController").GetComponent<RAGameController>(); }
		/// <summary>
		/// LINQ First throws if no lane in the controller's list has that name.
		/// </summary>
		static Transform Lane(string name) { return Controller().lanes.First(l => l.laneObject.name == name).laneObject; }
		/// <summary>
		/// Only cars and sledges are counted; the tutorial test destroys all of them to clear the
		/// way forward.
		/// </summary>
		static GameObject[] Traffic() { return Engine.AllObjects().Where(g => g.name == "Car(Clone)" || g.name == "Sledge(Clone)").ToArray(); }

		// A road lane's car drives onto the player.
		static void HitByCar(GameObject player)
		{
			// The first moving object of the RoadLane serves as a template, and its clone is
			// placed on the player's tile so that it counts as a hit.
			Transform car = Lane("RoadLane").GetComponent<RALane>().movingObjects[0];
			Object.Instantiate(car, player.transform.position, Quaternion.identity);
			Game.Seconds(0.1f);
		}

		[Fact]
		public void RunFromTapToGameOverThenRestartAndMenu()
		{
			BootGame();
			Assert.True(Game.Active("TapToPlayText"));
			Assert.Equal("25", Game.Text("CoinsText"));
			Play();
			Assert.False(Game.Active("TapToPlayCanvas"));
			Assert.True(Game.Active("GameCanvas"));

			GameObject player = Player();
			Transform camera = Game.Find("CameraOrbit").transform;
			// An upward hop adds 1 to x, so x is the forward axis and z is the sideways axis in
			// the tests that follow.
			float x0 = player.transform.position.x, camera0 = camera.position.x;
			Hop();
			Assert.Equal(x0 + 1f, player.transform.position.x, 3);
			Assert.Equal("1", Game.Text("HopScoreText"));
			Assert.Equal(1, PlayerPrefs.GetInt("Hops"));
			Game.Seconds(0.5f);
			// The camera is checked only after a further 0.5 s, because it trails the player.
			Assert.True(camera.position.x > camera0 + 0.5f);
			float farthestLane = Engine.AllObjects().Where(g => g.name.EndsWith("Lane(Clone)")).Max(g => g.transform.position.x);
			// After one hop, the lanes must already reach more than 18 units past the camera.
			Assert.True(farthestLane - camera.position.x > 18f);

			// A coin on the player's tile is counted and removed.
			Transform coin = Controller().objectDrops[0].droppedObject;
			// The coin is cloned onto the player's tile so that it gets picked up.
			Object picked = Object.Instantiate(coin, player.transform.position, Quaternion.identity);
			Game.Seconds(0.1f);
			Assert.Equal("26", Game.Text("CoinsText"));
			// Unity's overloaded == null is true for a destroyed object, so this shows the pickup
			// removed the coin.
			Assert.True(picked == null);

			HitByCar(player);
			// The second hit comes before game over: the canvas must still be hidden straight
			// after it and must appear only within the next second.
			HitByCar(player);
			Assert.False(Game.Active("GameOverCanvas"));
			Game.Seconds(1f);
			Assert.True(Game.Active("GameOverCanvas"));
			Assert.False(Game.Active("GameCanvas"));
			// One forward hop gives a score of 1, which is saved as the high score, the penguin's
			// leaderboard pref and one death; the 26 coins are kept.
			Assert.Equal("Score: 1", Game.Text("ScoreText"));
			Assert.Equal("New high score: 1", Game.Text("HighScoreText"));
			Assert.Equal(26, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
			Assert.Equal(1, PlayerPrefs.GetInt("leaderboard_penguin"));
			Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_DEATH"));
			Game.Seconds(1f);
			// One more second on, either banner is accepted.
			Assert.True(Game.Active("MiniBannerHolder") || Game.Active("CharacterBanner"));

			// Submit plays again: the same scene afresh, the old high score kept.
			Cmd("button Submit");
			Game.Seconds(0.5f);
			Assert.Equal("CS_Game", Application.loadedLevelName);
			Assert.True(Game.Active("TapToPlayText"));
			Play();
			// The start's side limit sends a hop back, as the lanes' limits do.
			for (int i = 0; i < 9; i++) Hop("left");
			Assert.Equal(4.2f, Player().transform.position.z, 3);
			HitByCar(Player());
			Game.Seconds(1f);
			// This run has no forward hop, so the stored 1 stays and the label loses its "New"
			// prefix.
			Assert.Equal("High score: 1", Game.Text("HighScoreText"));
			Assert.Equal(2, PlayerPrefs.GetInt("TOTAL_DEATH"));
			Cmd("button Cancel");
			Game.Seconds(0.1f);
			Assert.Equal("CS_StartMenu", Application.loadedLevelName);
			// The logs are joined into the failure message so that any error shows in the report.
			Assert.True(Game.NoErrors(), string.Join("\n", Engine.Logs));
		}

		// A swipe as a finger makes it, moving over several frames before it lifts, hops its way.
		[Fact]
		public void SwipeMovingOverSeveralFramesHopsItsWay()
		{
			BootGame();
			Play();
			Vector3 p = Player().transform.position;
			// Four Moved frames of 50 px each and an Ended touch at 200 px left make a drag spread
			// over frames, not a single jump.
			Vector2 c = new Vector2(540f, 960f);
			Input.SetTouch(c, TouchPhase.Began);
			Engine.Frame();
			for (int i = 1; i <= 4; i++) { Input.SetTouch(c + Vector2.left * 50f * i, TouchPhase.Moved); Engine.Frame(); }
			Input.SetTouch(c + Vector2.left * 200f, TouchPhase.Ended);
			Game.Seconds(0.3f);
			// A left swipe is a sideways step: x is unchanged and z grows by 1.
			Assert.Equal(p.x, Player().transform.position.x, 3);
			Assert.Equal(p.z + 1f, Player().transform.position.z, 3);
		}

		// New lanes follow their weights: the road, last in the list with 3 of its 6 entries, is about half.
		[Fact]
		public void NewLanesFollowTheirWeightsUpToTheLastEntry()
		{
			BootGame();
			int roads = Engine.AllObjects().Count(g => g.name == "RoadLane(Clone)");
			// Asks for 400 lanes; with the road at 3 of 6 entries, about 200 are expected, and the
			// range 180 to 220 allows for chance.
			Controller().SendMessage("CreateLane", 400);
			Assert.InRange(Engine.AllObjects().Count(g => g.name == "RoadLane(Clone)") - roads, 180, 220);
		}

		[Fact]
		public void PauseAndResumeByButtonAndBackKey()
		{
			BootGame();
			Play();
			RASwipe swipe = Game.Find("CameraOrbit").GetComponent<RASwipe>();
			Assert.True(swipe.enabled);
			Program.Press("PauseButton");
			Game.Seconds(0.1f);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Game.Active("PauseCanvas"));
			Assert.False(Game.Active("GameCanvas"));
			Assert.False(swipe.enabled);
			float x = Player().transform.position.x;
			// Ten paused seconds must leave the player alive and in place, with no flying object.
			Game.Seconds(10f);
			Assert.True(Player() != null && Player().transform.position.x == x && !Game.Active("FlyingObject"));

			Cmd("button Cancel");
			Game.Seconds(0.1f);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Game.Active("PauseCanvas"));
			Assert.True(Game.Active("GameCanvas"));
			Assert.True(swipe.enabled);

			// No wait follows the key, so the pause must take effect within Cmd itself.
			Cmd("key Escape");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Game.Active("PauseCanvas"));
			Program.Press("ResumeButton");
			Game.Seconds(0.1f);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Game.Active("GameCanvas"));
		}

		[Fact]
		public void StandingStillSendsTheFlyingObject()
		{
			BootGame();
			Play();
			Hop();
			// After one hop, 6 s idle brings no flying object but 8.5 s does, so the idle limit
			// lies between the two.
			Game.Seconds(6f);
			Assert.False(Game.Active("FlyingObject"));
			Game.Seconds(2.5f);
			Assert.True(Game.Active("FlyingObject"));
			// The flying object takes the player away, and game over follows within 3 s with the
			// score of 1 kept.
			Assert.True(Player() == null);
			Game.Seconds(3f);
			Assert.True(Game.Active("GameOverCanvas"));
			Assert.False(Game.Active("FlyingObject"));
			Assert.Equal("Score: 1", Game.Text("ScoreText"));
			Assert.True(Game.NoErrors(), string.Join("\n", Engine.Logs));
		}

		[Fact]
		public void FirstRunTutorialIsCrossedOnceAndPowerUpPagesTurn()
		{
			BootGame(tutorialDone: false);
			Assert.True(Game.Active("TutorialSection"));
			Assert.False(Game.Active("StartSection"));
			Play();
			Assert.True(Game.Active("TutorialCanvas0"));
			Hop();
			Assert.False(Game.Active("TutorialCanvas0"));
			Assert.True(Game.Active("TutorialCanvas1"));
			// Six right hops end at z -5.8, so hops past that side limit are sent back.
			for (int i = 0; i < 6; i++) Hop("right");
			Assert.Equal(-5.8f, Player().transform.position.z, 3);
			for (int i = 0; i < 5; i++) Hop("left");
			// Back five and forward six keeps canvas 1 up and Tutorial at 0; the traffic is then
			// cleared so the next forward hop cannot be hit.
			for (int i = 0; i < 6; i++) Hop();
			Assert.True(Game.Active("TutorialCanvas1"));
			Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
			foreach (GameObject car in Traffic()) Object.Destroy(car);
			Hop();
			// 1 + 6 + 1 forward hops give the score of 8.
			Assert.Equal("8", Game.Text("HopScoreText"));
			Assert.False(Game.Active("TutorialCanvas1"));
			Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

			// The power-up pages: opened from the game (time and swipes stop), turned by their arrows, closed.
			RASwipe swipe = Game.Find("CameraOrbit").GetComponent<RASwipe>();
			float x = Player().transform.position.x;
			Program.Press("PowerUpInfoButton");
			// A hop sent while the pages are open must not move the player.
			Hop();
			Assert.Equal(0f, Time.timeScale);
			Assert.False(swipe.enabled);
			Assert.Equal(x, Player().transform.position.x);
			Program.Press("NextButton1");
			Assert.Equal(-763.5f, Game.Find("ScrollPanel").transform.localPosition.x);
			Program.Press("NextButton2");
			Assert.True(Game.Active("Arrow3") && !Game.Active("Arrow2"));
			Program.Press("BackButton3");
			Assert.True(Game.Active("Arrow2"));
			Program.Press("CloseButton");
			Assert.False(Game.Active("PowerUpTutorialCanvas"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(swipe.enabled);

			// Later runs start on the normal section.
			HitByCar(Player());
			Game.Seconds(1f);
			Cmd("button Submit");
			Game.Seconds(0.5f);
			Assert.True(Game.Active("StartSection"));
			Assert.False(Game.Active("TutorialSection"));
			Play();
			Assert.False(Game.Active("TutorialCanvas0"));
		}
	
		[Fact]
		public void TreesSendTheHopBackWaterKillsOnlySwimlessCharactersRestartReloads()
		{
			BootGame();
			Play();
			GameObject player = Player();
			Vector3 start = player.transform.position;
			GameObject tree = Engine.AllObjects().First(g => g.name == "Tree" && g.activeInHierarchy);
			// A tree one unit ahead blocks the hop: the position is unchanged and the score stays
			// 0.
			tree.transform.position = start + new Vector3(1f, 0.5f, 0f);
			Hop();
			Assert.Equal(start, player.transform.position);
			Assert.Equal("0", Game.Text("HopScoreText"));

			// A pond beside the player: a hop into it drowns the penguin.
			Transform water = Lane("WaterLane");
			// A WaterLane clone at the player's x means a sideways hop lands in water.
			Object.Instantiate(water, new Vector3(start.x, 0f, 0f), Quaternion.identity);
			Hop("right");
			Game.Seconds(1f);
			Assert.True(Game.Active("GameOverCanvas"));
			// The game-over restart button plays again through the loading screen.
			Program.Press("RestartButton");
			Game.Seconds(0.1f);
			Assert.Equal("PreLoader", Application.loadedLevelName);
			Game.Seconds(5f);
			Assert.Equal("CS_Game", Application.loadedLevelName);

			// BootGame restarts everything, this time with Baby Seal chosen.
			BootGame("Baby Seal");
			Play();
			// OkButton is pressed before the seal is looked up.
			Program.Press("OkButton");
			Game.Seconds(0.1f);
			player = Player("Baby Seal");
			Object.Instantiate(water, new Vector3(player.transform.position.x, 0f, 0f), Quaternion.identity);
			Hop("right");
			// Two hops into the water bring no game over, and the seal ends at z -2.8.
			Hop("right");
			Game.Seconds(2f);
			Assert.False(Game.Active("GameOverCanvas"));
			Assert.Equal(-2.8f, player.transform.position.z, 3);
		}

		[Fact]
		public void FallingBehindTheCameraSendsTheFlyingObjectSoonerThanStandingStill()
		{
			BootGame();
			Play();
			// The three back hops leave the score at 0 but add 3 to Hops, so Hops counts every
			// hop.
			for (int i = 0; i < 3; i++) Hop("down");
			Assert.Equal("0", Game.Text("HopScoreText"));
			Assert.Equal(3, PlayerPrefs.GetInt("Hops"));
			Game.Seconds(1.5f);
			// Within 1.5 s the flying object comes, well before the idle limit of over 6 s.
			Assert.True(Game.Active("FlyingObject"));
		}
	}
}
