// Stand-in for Unity's PlayerPrefs (engine stand-in): one file prefs.txt in EngineHost.DataPath, "key=s:text" per line.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(EngineHost.DataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					Load();
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static void Save()
		{
			// Unity also writes the prefs to disk when the application quits; in this stub the
			// file changes only when Save is called.
			if (values == null)
				return;
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllLines(FilePath, values.Select(p => Escape(p.Key) + "=s:" + Escape(p.Value)));
		}

		internal static void ClearCache()
		{
			values = null;
		}

		static void Load()
		{
			values = new Dictionary<string, string>();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string key = null;
				StringBuilder text = new StringBuilder();
				for (int i = 0; i < line.Length; i++)
				{
					if (line[i] == '\\' && i + 1 < line.Length)
					{
						char next = line[++i];
						text.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next);
					}
					else if (line[i] == '=' && key == null)
					{
						key = text.ToString();
						text.Clear();
					}
					else
						text.Append(line[i]);
				}
				string value = text.ToString();
				if (key == null || value.Length < 2)
					continue;
				values[key] = value.Substring(2);
			}
		}

		static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\=");
		}
	}
}
