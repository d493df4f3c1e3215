// Stand-in for the SmartLocalization package's LanguageManager: it wakes with its default language
// loaded; ChangeLanguage loads that language's file of keys and texts shipped with the game
// (Resources/Languages/<language>.txt, "key = text" a line, "\n" for a line break), and a language
// with no file leaves the loaded one in place; GetTextValue answers from it.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();
		readonly HashSet<string> missing = new HashSet<string>();
		const string DefaultLanguage = "en";

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null) instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
				return instance;
			}
		}

		void Awake()
		{
			Load(DefaultLanguage);
		}

		public void ChangeLanguage(string language)
		{
			if (Load(language)) Debug.Log("Language: " + language);
			else Debug.LogWarning("No language file for " + language);
		}

		bool Load(string language)
		{
			TextAsset file = Resources.Load("Languages/" + language) as TextAsset;
			if (file == null) return false;
			texts.Clear();
			foreach (string line in file.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.StartsWith("#"))
					texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
			return true;
		}

		public string GetTextValue(string key)
		{
			string text;
			if (texts.TryGetValue(key, out text)) return text;
			if (missing.Add(key)) Debug.LogWarning("No text for key " + key);
			return null;
		}
	}
}
