using UnityEngine;

// One row of the leaderboard panel: the character's picture, its shown name and its Google Play
// leaderboard.
public class LeaderBoardData {

	public Sprite SpriteImage;
	public string LeaderBoardName;
	public string GoogleLeaderBoardName;

	public LeaderBoardData (Sprite spriteImage, string leaderBoardName, string googleLeaderBoardName)
	{
		SpriteImage = spriteImage;
		LeaderBoardName = leaderBoardName;
		GoogleLeaderBoardName = googleLeaderBoardName;
	}
}
