// Stand-in for the Facebook SDK for Unity (Facebook.Unity: sign-in, Graph API scores and profile pictures): log-in succeeds for one local user, a posted score is kept for this run and listed by the scores call, pictures are blank textures.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST }

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	public static class FB
	{
		internal const string LocalUserId = "100000000000001", LocalUserName = "Local Player";

		// The scores posted through /me/scores, by user id (the app's scores on the server).
		static readonly Dictionary<string, long> s_Scores = new Dictionary<string, long>();

		public static bool IsLoggedIn { get; private set; }

		public static void Init()
		{
			// Each Init leaves the user logged out here; the Facebook SDK restores a saved session
			// during Init, so IsLoggedIn can be true right after it.
			IsLoggedIn = false;
			Debug.Log("Facebook: initialized");
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			IsLoggedIn = true;
			Debug.Log("Facebook: logged in as " + LocalUserName + " (" + string.Join(",", permissions) + ")");
			// The callback runs before this call returns and no login dialog is shown; in the SDK
			// the answer comes later, after the user acts.
			callback(new Result(null, new Dictionary<string, object> { { "user_id", LocalUserId } }));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			string path = query.Split('?')[0];
			Debug.Log("Facebook: " + method + " " + query);
			Result r;
			if (!IsLoggedIn) r = new Result("not logged in", null);
			else if (method == HttpMethod.POST && path == "/me/scores")
			{
				s_Scores[LocalUserId] = long.Parse(formData["score"]);
				r = new Result(null, new Dictionary<string, object> { { "success", true } });
			}
			else if (method == HttpMethod.GET && path.EndsWith("/scores"))
			{
				var data = new List<object>();
				foreach (KeyValuePair<string, long> s in s_Scores)
					data.Add(new Dictionary<string, object> { { "score", s.Value }, { "user", new Dictionary<string, object> { { "name", LocalUserName }, { "id", s.Key } } } });
				data.Sort((a, b) => ((long)((Dictionary<string, object>)b)["score"]).CompareTo((long)((Dictionary<string, object>)a)["score"]));
				r = new Result(null, new Dictionary<string, object> { { "data", data } });
			}
			else if (method == HttpMethod.GET && path.EndsWith("/picture")) r = new Result(null, null) { Texture = new Texture2D(128, 128) };
			else r = new Result("unsupported request " + query, null);
			// The callback runs before API returns; the SDK answers later, when the web request
			// completes.
			callback(r);
		}

		class Result : IGraphResult, ILoginResult
		{
			public Result(string error, IDictionary<string, object> dict) { Error = error; ResultDictionary = dict; }
			public string Error { get; }
			public IDictionary<string, object> ResultDictionary { get; }
			public Texture2D Texture { get; set; }
		}
	}
}
