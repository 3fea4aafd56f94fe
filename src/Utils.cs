using UnityEngine;

namespace EldaDor.UI
{
	public static class Utils
	{
		/// <summary>Longest player name, in characters.</summary>
		const int MAX_NAME_LENGTH = 16;
		/// <summary>The name a profile shows until the player chooses one; it is not a name a player can choose.</summary>
		const string PLACEHOLDER_NAME = "PLAYER";

		/// <summary>The first object of that name below root (depth first, inactive ones included), or null.</summary>
		public static GameObject FindChildByName(GameObject root, string name)
		{
			Transform parent = root.transform;
			for (int i = 0; i < parent.childCount; i++)
			{
				GameObject child = parent.GetChild(i).gameObject;
				if (child.name == name)
					return child;
				GameObject found = FindChildByName(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The name as the player meant it: characters other than letters, digits and spaces (the text box's
		/// cursor, punctuation) removed, surrounding spaces trimmed, cut to MAX_NAME_LENGTH.
		/// </summary>
		public static string ValidateName(string name)
		{
			System.Text.StringBuilder kept = new System.Text.StringBuilder();
			foreach (char c in name ?? string.Empty)
			{
				if (char.IsLetterOrDigit(c) || c == ' ')
					kept.Append(c);
			}
			string result = kept.ToString().Trim();
			return result.Length > MAX_NAME_LENGTH ? result.Substring(0, MAX_NAME_LENGTH).Trim() : result;
		}

		/// <summary>
		/// A player name is 1 to MAX_NAME_LENGTH letters (of any script), digits and inner spaces, and not the
		/// placeholder name.
		/// </summary>
		public static bool IsValidPlayerName(string name)
		{
			return !string.IsNullOrEmpty(name) && name == ValidateName(name) && name.ToUpperInvariant() != PLACEHOLDER_NAME;
		}

		public static bool ContainsOnlyASCIICharacter(string text)
		{
			foreach (char c in text)
			{
				if (c > 127)
					return false;
			}
			return true;
		}
	}
}
