/*
 * Reads and writes the chosen language name under one PlayerPrefs key; a key that was never set
 * gives GetString's default, an empty string.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public static class Prefs
	{
		private const string LanguageKey = "Language";

		public static string GetLanguageValue()
		{
			return PlayerPrefs.GetString(LanguageKey);
		}

		public static void SetLanguageValue(string language)
		{
			PlayerPrefs.SetString(LanguageKey, language);
		}
	}
}
