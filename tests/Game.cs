// Test helper: a fresh engine, a fresh data folder (PlayerPrefs and the database copy) and the host's scenes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Tests run one at a time, as the assembly attribute sets, because the engine, PlayerPrefs and
	/// Random are static and shared. Every test starts with Boot.
	/// </summary>
	public static class Game
	{
		public static void Boot(string scene = null)
		{
			Engine.EchoLogs = false;
			Engine.Reset();
			// A new GUID folder per boot gives each test an empty prefs file and database copy.
			// Reload then drops prefs cached from the previous folder.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			PlayerPrefs.Reload();
			// Seed 0 makes random draws repeat on every run unless a test reseeds.
			UnityEngine.Random.InitState(0);
			Host.Scenes.RegisterAll();
			if (scene != null) Engine.LoadScene(scene);
		}

		public static void Seconds(float s) { Engine.RunSeconds(s); }

		public static GameObject Find(string name) { return Engine.AllObjects().FirstOrDefault(g => g.name == name); }

		public static bool Logged(string part) { return Engine.Logs.Any(l => l.Contains(part)); }

		public static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }

		public static bool Active(string name) { GameObject g = Find(name); return g != null && g.activeInHierarchy; }

		/// <summary>
		/// Any log line starting with "Error" or "Exception" makes this false.
		/// </summary>
		public static bool NoErrors() { return !Engine.Logs.Any(l => l.StartsWith("Error") || l.StartsWith("Exception")); }
	}
}
