// Stand-in for Unity's PlayerPrefs (engine stand-in): one file prefs.txt in EngineHost.DataPath, "key=i:5" / "f:1.5" / "s:text" per line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(EngineHost.DataPath, "prefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					Load();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			if (values == null)
				return;
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllLines(FilePath, values.Select(p => Escape(p.Key) + "=" + Encode(p.Value)));
		}

		internal static void ClearCache()
		{
			values = null;
		}

		static void Load()
		{
			values = new Dictionary<string, object>();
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
				string data = value.Substring(2);
				if (value[0] == 'i')
					values[key] = int.Parse(data, CultureInfo.InvariantCulture);
				else if (value[0] == 'f')
					values[key] = float.Parse(data, CultureInfo.InvariantCulture);
				else
					values[key] = data;
			}
		}

		static string Encode(object value)
		{
			if (value is int)
				return "i:" + ((int)value).ToString(CultureInfo.InvariantCulture);
			if (value is float)
				return "f:" + ((float)value).ToString("R", CultureInfo.InvariantCulture);
			return "s:" + Escape((string)value);
		}

		static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\=");
		}
	}
}
