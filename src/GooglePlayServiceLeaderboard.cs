using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
public class GooglePlayServiceLeaderboard : MonoBehaviour
{

    static System.Action<bool> callBackSuccess;

    // Use this for initialization
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform.
        PlayGamesPlatform.Activate();
    }
   
    // Authenticate User
    void AuthenticateUser()
    {
        Social.localUser.Authenticate((bool success) => {
            PostScoreInLeaderBoard();

        });
    }

    void AuthenticateUserForLeaderBoard(string leaderboardName)
    {
        Social.localUser.Authenticate((bool success) => {
            PostScoreInGoogleLeaderBoard(leaderboardName);

        });
    }
   

    // Post Users Score  in Google Player Leaderboard
    void PostScoreInLeaderBoard()
    {
        int score = PlayerPrefs.GetInt("HighScore");
        #if UNITY_ANDROID

            string leaderboardID = "YOUR_LEADERBOARD_ID";
        #else
        string leaderboardID = "";
        #endif
        Social.ReportScore(score, leaderboardID, (bool success) => {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
            Social.ShowLeaderboardUI();
        });
    }
    void PostScoreInGoogleLeaderBoard(string leaderBoardName)
    {
        int score = PlayerPrefs.GetInt(leaderBoardName);
        string leaderboardID = leaderBoardName;

        Social.ReportScore(score, leaderboardID, (bool success) => {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
            Social.ShowLeaderboardUI();
        });
    }
}
