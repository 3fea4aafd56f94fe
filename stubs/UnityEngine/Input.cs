// Stand-in for Unity's Input (engine stand-in): keys, touches and joysticks come from EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static HashSet<string> pendingKeys = new HashSet<string>();
		static HashSet<string> keys = new HashSet<string>();
		internal static readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();
		static Touch[] current = new Touch[0];

		public static int touchCount { get { return current.Length; } }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		public static Touch GetTouch(int index) { return current[index]; }

		/// <summary>Key names: "up", "down", "left", "right", "return", "escape".</summary>
		public static bool GetKeyDown(string name) { return keys.Contains(name); }

		public static string[] GetJoystickNames() { return EngineHost.Joysticks.ToArray(); }

		internal static void NextFrame()
		{
			keys = pendingKeys;
			pendingKeys = new HashSet<string>();
			current = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			keys.Clear();
			touchFrames.Clear();
			current = new Touch[0];
		}
	}
}
