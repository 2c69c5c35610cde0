// Stand-in for Google Play Games (GooglePlayGames: sign-in and leaderboards): sign-in succeeds, reported scores are recorded in PlayGamesPlatform.ReportedScores and logged, leaderboard screens are logged.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public struct ReportedScore
		{
			public string LeaderboardId;
			public long Score;
		}

		// Every score the game reported while signed in, oldest first (tests read and clear it).
		public static readonly List<ReportedScore> ReportedScores = new List<ReportedScore>();

		public static bool DebugLogEnabled;

		static PlayGamesPlatform s_Instance;

		readonly LocalUser m_LocalUser = new LocalUser();

		public static PlayGamesPlatform Instance
		{
			get { return s_Instance ?? (s_Instance = new PlayGamesPlatform()); }
		}

		static void Log(string message) { Debug.Log("PlayGames: " + message); }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			// The configuration is ignored here; the plugin builds its client from it.
			s_Instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Log("activated");
			return Instance;
		}

		public ILocalUser localUser { get { return m_LocalUser; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!m_LocalUser.authenticated)
			{
				Log("not signed in, score " + score + " for '" + board + "' not reported");
				if (callback != null) callback(false);
				return;
			}
			ReportedScores.Add(new ReportedScore { LeaderboardId = board, Score = score });
			Log("ReportScore " + score + " to '" + board + "'");
			if (callback != null) callback(true);
		}

		public void ShowLeaderboardUI(string leaderboardId) { Log("ShowLeaderboardUI '" + leaderboardId + "'"); }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			/// <summary>
			/// Sign-in succeeds at once here, with no sign-in screen; the plugin can fail or be
			/// cancelled by the user.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Log("signed in");
				if (callback != null) callback(true);
			}
		}
	}
}
