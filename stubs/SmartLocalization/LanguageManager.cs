// Stand-in for SmartLocalization (localization asset): LanguageManager loads one language at a time from Resources/Language.<code>.txt (one key=value a line, "en" at first use), raises OnChangeLanguage after each change, and answers a key with its text, or with the key itself when the language lacks it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	// Lives on its own object kept across scene loads, made on first use of Instance.
	public class LanguageManager : MonoBehaviour
	{
		const string DefaultLanguage = "en";

		static LanguageManager s_Instance;

		[NonSerialized] Dictionary<string, string> m_Texts = new Dictionary<string, string>();
		[NonSerialized] string m_Language = "";

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public static bool HasInstance { get { return s_Instance != null; } }

		public static LanguageManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					GameObject go = new GameObject("LanguageManager");
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent<LanguageManager>();
					s_Instance.Load(DefaultLanguage);
				}
				return s_Instance;
			}
		}

		public string GetSystemLanguageEnglishName() { return "English"; }

		// A code without a language file keeps the current language and raises nothing.
		public void ChangeLanguage(string languageCode)
		{
			if (!Load(languageCode))
				return;
			if (OnChangeLanguage != null)
				OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string text;
			return key != null && m_Texts.TryGetValue(key, out text) ? text : key;
		}

		bool Load(string languageCode)
		{
			TextAsset file = Resources.Load<TextAsset>("Language." + languageCode);
			if (file == null)
			{
				Debug.Log("SmartLocalization: no language file for '" + languageCode + "', the language stays '" + m_Language + "'");
				return false;
			}
			Dictionary<string, string> texts = new Dictionary<string, string>();
			foreach (string raw in file.text.Split('\n'))
			{
				string line = raw.TrimEnd('\r');
				int split = line.IndexOf('=');
				if (split <= 0 || line.TrimStart().StartsWith("#"))
					continue;
				texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim().Replace("\\n", "\n");
			}
			m_Texts = texts;
			m_Language = languageCode;
			Debug.Log("SmartLocalization: language '" + languageCode + "' (" + texts.Count + " texts)");
			return true;
		}
	}
}
