// Stand-in for the Unity engine (UnityEngine): static services (Random, PlayerPrefs, Screen, Resources).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {

	// One shared generator. Range(int, int) never returns max; Range(float, float) and value can return max.
	public static class Random {
		static System.Random s_Rng = new System.Random();
		static readonly object s_Lock = new object();

		public static void InitState(int seed) {
			lock (s_Lock) {
				s_Rng = new System.Random(seed);
			}
		}

		// 0..1, both ends included.
		public static float value {
			get {
				lock (s_Lock) return s_Rng.Next(16777217) / 16777216f;
			}
		}

		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		public static int Range(int min, int max) {
			if (min == max) return min;
			lock (s_Lock) {
				if (min < max) return (int)s_Rng.NextInt64(min, max);
				// min > max: from above max up to min.
				return (int)s_Rng.NextInt64((long)max + 1, (long)min + 1);
			}
		}
	}

	// Saved settings: a file playerprefs.txt in Application.persistentDataPath, one "key<TAB>type<TAB>value" a line
	// (type int, float or string; tab, newline and backslash escaped with a backslash). Written on every change.
	public static class PlayerPrefs {
		const string FileName = "playerprefs.txt";

		struct Entry {
			public string type;
			public string value;
		}

		static readonly object s_Lock = new object();
		static Dictionary<string, Entry> s_Prefs;
		static string s_LoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		// Loaded lazily, and again when the data folder changed.
		static Dictionary<string, Entry> Prefs {
			get {
				string path = FilePath;
				if (s_Prefs == null || s_LoadedFrom != path) {
					s_Prefs = Load(path);
					s_LoadedFrom = path;
				}
				return s_Prefs;
			}
		}

		static Dictionary<string, Entry> Load(string path) {
			var prefs = new Dictionary<string, Entry>();
			if (!File.Exists(path)) return prefs;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				prefs[Unescape(parts[0])] = new Entry { type = parts[1], value = Unescape(parts[2]) };
			}
			return prefs;
		}

		static void Write() {
			string path = FilePath;
			var sb = new StringBuilder();
			foreach (var kv in Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)) {
				sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.type).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			if (s.IndexOf('\\') < 0) return s;
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, string type, string value) {
			lock (s_Lock) {
				Prefs[key] = new Entry { type = type, value = value };
				Write();
			}
		}

		// A key saved with another type reads as the default, as in Unity.
		static bool TryGet(string key, string type, out string value) {
			lock (s_Lock) {
				Entry e;
				if (key != null && Prefs.TryGetValue(key, out e) && e.type == type) {
					value = e.value;
					return true;
				}
				value = null;
				return false;
			}
		}

		public static void SetInt(string key, int value) {
			Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value) {
			Set(key, "string", value ?? "");
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string s;
			int v;
			return TryGet(key, "int", out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			string s;
			return TryGet(key, "string", out s) ? s : defaultValue;
		}

		// For the host's `prefs` command and tests: every key (sorted) with its value as text.
		internal static IEnumerable<KeyValuePair<string, string>> All() {
			lock (s_Lock) {
				return Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)
					.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.value)).ToList();
			}
		}

		// Drops the cache: the next call reads the file again.
		internal static void Reload() {
			lock (s_Lock) {
				s_Prefs = null;
				s_LoadedFrom = null;
			}
		}
	}

	// A portrait phone screen, 1080 x 1920.
	public static class Screen {
		public static int width { get; } = 1080;
		public static int height { get; } = 1920;
		public static ScreenOrientation orientation { get; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	// Assets under <Application.dataPath>/Resources. Only text assets exist: <path>.txt|.csv|.bytes|.json|.xml,
	// path without extension, matched without regard to case as Unity does.
	public static class Resources {
		static readonly string[] s_TextExtensions = { ".txt", ".csv", ".bytes", ".json", ".xml" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance) {
			if (string.IsNullOrEmpty(path) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = FindFile(path.Replace('\\', '/').Trim('/'));
			if (file == null) return null;
			return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
		}

		static string FindFile(string path) {
			string root = Path.Combine(Application.dataPath, "Resources");
			foreach (string ext in s_TextExtensions) {
				string exact = Path.Combine(root, path + ext);
				if (File.Exists(exact)) return exact;
			}
			if (!Directory.Exists(root)) return null;
			foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)) {
				string ext = Path.GetExtension(file);
				if (!s_TextExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase)) continue;
				string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
				rel = rel.Substring(0, rel.Length - ext.Length);
				if (string.Equals(rel, path, StringComparison.OrdinalIgnoreCase)) return file;
			}
			return null;
		}

		// Nothing is kept in memory, so there is nothing to unload.
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation { progress = 1f, isDone = true };
		}
	}
}
