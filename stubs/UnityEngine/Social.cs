// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): forwards to the active platform (Google Play Games once activated); before that, sign-in and scores fail.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform s_Active;

		public static ISocialPlatform Active
		{
			get { return s_Active ?? (s_Active = new NoPlatform()); }
			set { s_Active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		// The platform until one is activated: nothing signs in, no score is taken.
		class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social: no platform active, sign-in fails");
				if (callback != null) callback(false);
			}

			public void ReportScore(long score, string board, Action<bool> callback)
			{
				Debug.Log("Social: no platform active, score " + score + " not reported");
				if (callback != null) callback(false);
			}
		}
	}
}
