using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
public class GooglePlayServiceLeaderboard : MonoBehaviour
{

    static System.Action<bool> callBackSuccess;

    public DynamicScrollView leaderBoardScrollView;
    public List<Sprite> characterSprites;

    // Use this for initialization
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform.
        PlayGamesPlatform.Activate();

        // The panel is filled on each language change, so the row names follow the language.
        LanguageManager.Instance.OnChangeLanguage += fillLeaderBoardPanel;
    }

    void OnDestroy()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= fillLeaderBoardPanel;
        }
    }

    // The overall board first, then one row per character that has a leaderboard.
    void fillLeaderBoardPanel(LanguageManager languageManager)
    {
        LocalizationManager LM = GetComponent<LocalizationManager>();
        leaderBoardScrollView.ClearOldElement();
        leaderBoardScrollView.AddNewElement(new LeaderBoardData(characterSprites.Find(s => s.name == "Top Player"), LM.getCharacterName("Top Player"), "YOUR_LEADERBOARD_ID"));
        foreach (Character character in new SQLQuery().returnLeaderBoardCharacterList().Values)
        {
            string name = character.getCharacterName();
            leaderBoardScrollView.AddNewElement(new LeaderBoardData(characterSprites.Find(s => s.name == name), LM.getCharacterName(name), character.getLeaderBoardName()));
        }
    }
   
    // Authenticate User
    void AuthenticateUser()
    {
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                PostScoreInLeaderBoard();
            }

        });
    }

    void AuthenticateUserForLeaderBoard(string leaderboardName)
    {
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                PostScoreInGoogleLeaderBoard(leaderboardName);
            }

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
            if (success)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
            }
        });
    }
    void PostScoreInGoogleLeaderBoard(string leaderBoardName)
    {
        int score = PlayerPrefs.GetInt(leaderBoardName);

        Social.ReportScore(score, leaderBoardName, (bool success) => {
            if (success)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardName);
            }
        });
    }
}
