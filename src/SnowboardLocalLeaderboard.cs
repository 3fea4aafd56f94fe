using System;
using System.Collections;
using UnityEngine;

namespace EldaDor
{
	/// <summary>
	/// The leaderboards of this device, kept in the saved data (PlayerPrefs): one per course (by level id), one for
	/// the best combo, one for the career. Each holds at most MAX_RECORDS records, best first. A course or combo
	/// board gets a record per session; the career board holds one record per player name, its latest total.
	/// </summary>
	public static class SnowboardLocalLeaderboard
	{
		const int MAX_RECORDS = 15;
		const string KEY_PREFIX = "LOCAL_LEADERBOARD_";
		const string BOARD_COMBO = "BESTCOMBO";
		const string BOARD_CAREER = "CAREER";

		public static ArrayList GetLocalScore(string levelId)
		{
			return Load(levelId);
		}

		public static ArrayList GetLocalCombo()
		{
			return Load(BOARD_COMBO);
		}

		public static ArrayList GetLocalCareer()
		{
			return Load(BOARD_CAREER);
		}

		public static void SaveLocalScore(string playerName, string levelId, long score, string characterKey)
		{
			Add(levelId, playerName, score, characterKey, false);
		}

		public static void SaveLocalCombo(string playerName, long combo, string characterKey)
		{
			Add(BOARD_COMBO, playerName, combo, characterKey, false);
		}

		public static void SaveLocalCareerScore(string playerName, long careerPoints)
		{
			Add(BOARD_CAREER, playerName, careerPoints, string.Empty, true);
		}

		/// <summary>
		/// A made-up full board for the debug cheat: MAX_RECORDS riders, best first, with the game's characters in turn.
		/// </summary>
		public static ArrayList GetFakeScore(string levelId)
		{
			ArrayList list = new ArrayList();
			System.Collections.Generic.List<SnowboardCharacterDefinition> characters = SnowboardGameDatabase.Instance.CharacterDefinitions;
			for (int i = 0; i < MAX_RECORDS; i++)
			{
				RecordTemplate record = new RecordTemplate();
				record.name = "RIDER " + (i + 1);
				record.score = (MAX_RECORDS - i) * 1000L;
				record.date = DateTime.Now.ToShortDateString();
				record.char_name = (characters != null && characters.Count > 0) ? characters[i % characters.Count].LeaderboardLocalizationKey : string.Empty;
				list.Add(record);
			}
			return list;
		}

		static void Add(string board, string playerName, long score, string characterKey, bool onePerPlayer)
		{
			if (score <= 0)
			{
				return;
			}
			ArrayList list = Load(board);
			if (onePerPlayer)
			{
				for (int i = list.Count - 1; i >= 0; i--)
				{
					if (((RecordTemplate)list[i]).name == playerName)
					{
						list.RemoveAt(i);
					}
				}
			}
			RecordTemplate record = new RecordTemplate();
			record.name = playerName;
			record.score = score;
			record.date = DateTime.Now.ToShortDateString();
			record.char_name = characterKey ?? string.Empty;

			// Inserted after every record at least as good, so an equal score keeps the older record ahead.
			int index = 0;
			while (index < list.Count && ((RecordTemplate)list[index]).score >= score)
			{
				index++;
			}
			list.Insert(index, record);
			if (list.Count > MAX_RECORDS)
			{
				list.RemoveRange(MAX_RECORDS, list.Count - MAX_RECORDS);
			}
			Save(board, list);
		}

		/// <summary>
		/// Saved as one line per record: score, date, character key and name, separated by tabs.
		/// </summary>
		static ArrayList Load(string board)
		{
			ArrayList list = new ArrayList();
			string saved = PlayerPrefs.GetString(KEY_PREFIX + board);
			if (string.IsNullOrEmpty(saved))
			{
				return list;
			}
			foreach (string line in saved.Split('\n'))
			{
				string[] fields = line.Split(new char[] { '\t' }, 4);
				if (fields.Length < 4)
				{
					continue;
				}
				RecordTemplate record = new RecordTemplate();
				record.score = long.Parse(fields[0]);
				record.date = fields[1];
				record.char_name = fields[2];
				record.name = fields[3];
				list.Add(record);
			}
			return list;
		}

		static void Save(string board, ArrayList list)
		{
			System.Text.StringBuilder saved = new System.Text.StringBuilder();
			foreach (RecordTemplate record in list)
			{
				saved.Append(record.score).Append('\t').Append(record.date).Append('\t').Append(record.char_name).Append('\t');
				saved.Append(record.name.Replace('\n', ' ')).Append('\n');
			}
			PlayerPrefs.SetString(KEY_PREFIX + board, saved.ToString());
			PlayerPrefs.Save();
		}
	}
}
