// Stand-in for the Flurry analytics plugin (namespace Analytics: app usage analytics): the session start, user id and every event are logged; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
	public enum LogLevel { All }

	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);
		void StartSession(string iosApiKey, string androidApiKey);
		void LogUserID(string userId);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
	}

	// One component of type T, on its own object kept across scene loads, made on first use.
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T s_Instance;

		public static T Instance
		{
			get
			{
				if (s_Instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent<T>();
				}
				return s_Instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		static void Log(string message) { Debug.Log("Flurry: " + message); }

		public void SetLogLevel(LogLevel level) { Log("SetLogLevel " + level); }

		// The game runs as Android, so the Android key is the one used.
		public void StartSession(string iosApiKey, string androidApiKey) { Log("StartSession key '" + androidApiKey + "'"); }

		public void LogUserID(string userId) { Log("LogUserID " + userId); }

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			string values = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
			Log("LogEvent " + eventName + " {" + values + "}");
		}
	}
}
