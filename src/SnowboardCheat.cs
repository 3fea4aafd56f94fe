using System.Collections.Generic;
using UnityEngine;

namespace EldaDor
{
	/// <summary>The debug console: cheats exist while the screen that registers them is up.</summary>
	public static class SnowboardCheat
	{
		static Dictionary<string, System.Action> s_cheats = new Dictionary<string, System.Action>();

		public static void AddCheat(string name, System.Action cheat)
		{
			s_cheats[name] = cheat;
		}

		public static void RemoveCheat(string name)
		{
			s_cheats.Remove(name);
		}

		/// <summary>Runs the cheat registered under the name (the console's command).</summary>
		public static void Run(string name)
		{
			System.Action cheat;
			if (s_cheats.TryGetValue(name, out cheat))
				cheat();
			else
				Debug.Log("no cheat named " + name);
		}
	}
}
