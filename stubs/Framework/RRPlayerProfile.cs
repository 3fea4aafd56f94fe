// Stand-in for the maker's gameplay framework: base of the saved profile, kept in PlayerPrefs as JSON.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace RR_GameplayFramework
{
	public class RRPlayerProfile
	{
		/// <summary>Names of the unlocked achievements (their GameObjects' names).</summary>
		public List<string> UnlockedAchievements = new List<string>();

		// Public fields and properties with a setter, of the runtime type.
		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyFields = true, IgnoreReadOnlyProperties = true };

		/// <summary>Stores the profile in PlayerPrefs under key and writes PlayerPrefs out.</summary>
		public void Save(string key)
		{
			PlayerPrefs.SetString(key, JsonSerializer.Serialize(this, GetType(), jsonOptions));
			PlayerPrefs.Save();
		}

		/// <summary>The profile stored under key (see Save), or a new one when none is stored.</summary>
		public static T Load<T>(string key) where T : RRPlayerProfile, new()
		{
			string json = PlayerPrefs.GetString(key);
			if (string.IsNullOrEmpty(json))
				return new T();
			return JsonSerializer.Deserialize<T>(json, jsonOptions);
		}
	}
}
