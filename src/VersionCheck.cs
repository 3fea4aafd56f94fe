using UnityEngine;

namespace EldaDor
{
	/// <summary>
	/// Checks whether a newer version of the game is out. No store can be asked from here, so a check only
	/// records when it ran and the running build counts as the newest.
	/// </summary>
	public class VersionCheck
	{
		static VersionCheck instance;

		float lastCheckTime;

		public static void CreateVersionCheck()
		{
			instance = new VersionCheck();
			instance.UpdateVersionCheck();
		}

		public static VersionCheck GetInstance()
		{
			return instance;
		}

		public void UpdateVersionCheck()
		{
			lastCheckTime = Time.time;
		}
	}
}
