using System.Collections;

namespace EldaDor
{
	/// <summary>
	/// Announces an achievement on the frame after it is earned, with its EXP reward, to a screen that shows the player's
	/// progress live (the options). A screen that hears it grants the EXP itself.
	/// </summary>
	public static class SnowboardAchievementUnlockProgress
	{
		public static event System.Action<int> OnAchievementUnlocked;

		/// <summary>Raises OnAchievementUnlocked; false when no screen listens.</summary>
		public static bool AnnounceUnlock(int expReward)
		{
			if (OnAchievementUnlocked == null)
				return false;
			// Told on the next frame, after the screen's redraw that found the unlock.
			SnowboardAchievementController.instance.StartCoroutine(Announce(expReward));
			return true;
		}

		static IEnumerator Announce(int expReward)
		{
			yield return null;
			if (OnAchievementUnlocked != null)
				OnAchievementUnlocked(expReward);
		}
	}
}
