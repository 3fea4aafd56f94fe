using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>
	/// The language tables: Resources/Language/&lt;CODE&gt;.txt, one "KEY=text" a line ("\n" in a text is a line break).
	/// Get answers from the current language, else from English, else with a text containing MISSING.
	/// </summary>
	public static class Language
	{
		static LanguageCode current = LanguageCode.EN;
		static readonly Dictionary<LanguageCode, Dictionary<string, string>> tables = new Dictionary<LanguageCode, Dictionary<string, string>>();

		public static LanguageCode CurrentLanguage()
		{
			return current;
		}

		public static void SwitchLanguage(LanguageCode code)
		{
			current = code;
		}

		public static string Get(string key)
		{
			string text;
			if (key != null && (Table(current).TryGetValue(key, out text) || Table(LanguageCode.EN).TryGetValue(key, out text)))
				return text;
			return "MISSING: " + key;
		}

		/// <summary>Numbers are written the way the current language writes them (12,500 in English, 12 500 in French).</summary>
		public static CultureInfo GetCultureForCurrentLanguage()
		{
			switch (current)
			{
				case LanguageCode.FR: return CultureInfo.GetCultureInfo("fr-FR");
				case LanguageCode.DE: return CultureInfo.GetCultureInfo("de-DE");
				case LanguageCode.IT: return CultureInfo.GetCultureInfo("it-IT");
				case LanguageCode.ES: return CultureInfo.GetCultureInfo("es-ES");
				case LanguageCode.PT: return CultureInfo.GetCultureInfo("pt-BR");
				case LanguageCode.RU: return CultureInfo.GetCultureInfo("ru-RU");
				case LanguageCode.JA: return CultureInfo.GetCultureInfo("ja-JP");
				case LanguageCode.KO: return CultureInfo.GetCultureInfo("ko-KR");
				case LanguageCode.ZH: return CultureInfo.GetCultureInfo("zh-CN");
				default: return CultureInfo.GetCultureInfo("en-US");
			}
		}

		static Dictionary<string, string> Table(LanguageCode code)
		{
			Dictionary<string, string> table;
			if (!tables.TryGetValue(code, out table))
			{
				table = new Dictionary<string, string>();
				TextAsset file = Resources.Load<TextAsset>("Language/" + code);
				if (file != null)
				{
					foreach (string line in file.text.Split('\n'))
					{
						int equals = line.IndexOf('=');
						if (equals > 0 && !line.StartsWith("#"))
							table[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).TrimEnd('\r').Replace("\\n", "\n");
					}
				}
				tables[code] = table;
			}
			return table;
		}
	}
}
