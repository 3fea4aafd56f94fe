using System.Collections.Generic;
using UnityEngine;
using EldaDor.UI;
using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>
	/// The achievements earned and not yet shown. GetAchievement shows them one popup after the other, then
	/// raises OnAchievementQueueComplete with their summed EXP reward, which the screen grants.
	/// </summary>
	public class SnowboardAchievementController : MonoBehaviour
	{
		static SnowboardAchievementController s_instance;

		/// <summary>The controller, made on first use; it survives scene loads.</summary>
		public static SnowboardAchievementController instance
		{
			get
			{
				if (!s_instance)
				{
					GameObject go = new GameObject("SnowboardAchievementController");
					DontDestroyOnLoad(go);
					s_instance = go.AddComponent<SnowboardAchievementController>();
				}
				return s_instance;
			}
		}

		/// <summary>The EXP reward of the achievements just shown (before the EXP generators).</summary>
		public static event System.Action<int> OnAchievementQueueComplete;

		/// <summary>True while earned achievements wait to be shown.</summary>
		public bool wasAchievementAdded;

		List<RRAchievement> m_queue = new List<RRAchievement>();
		int m_expTotal;

		/// <summary>
		/// Called when an achievement is earned. Course objectives pay on the results screen and are not queued;
		/// an achievement whose EXP a screen takes at once (SnowboardAchievementUnlockProgress) isn't either.
		/// </summary>
		public static void QueueAchievement(RRAchievement achievement)
		{
			if (achievement is SnowboardObjective)
				return;
			if (SnowboardAchievementUnlockProgress.AnnounceUnlock(achievement.EXPReward))
				return;
			instance.m_queue.Add(achievement);
			instance.wasAchievementAdded = true;
		}

		/// <summary>
		/// Shows the first waiting achievement; closing its popup shows the next. After the last one the queue is
		/// complete. Nothing happens when none waits.
		/// </summary>
		public void GetAchievement()
		{
			if (m_queue.Count == 0)
				return;

			RRAchievement achievement = m_queue[0];
			SnowboardPlayerProfile profile = RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile;
			long exp = SnowboardEXPGenerator.GetEXPReward(profile, achievement.EXPReward);
			string text = Language.Get(achievement.TitleKey) + ": " + Language.Get(achievement.DescriptionKey) + " "
				+ string.Format(Language.Get("popup_experience_points_text"), exp.ToString("N0", Language.GetCultureForCurrentLanguage()));
			PopUpController.GetInstance().ShowLargeInfoPopup(text, Language.Get("achievement_unlocked_title"), this, "OnAchievementPopupClosed");
		}

		void OnAchievementPopupClosed()
		{
			if (m_queue.Count == 0)
				return;
			m_expTotal += m_queue[0].EXPReward;
			m_queue.RemoveAt(0);
			if (m_queue.Count > 0)
			{
				GetAchievement();
				return;
			}

			int exp = m_expTotal;
			m_expTotal = 0;
			wasAchievementAdded = false;
			if (OnAchievementQueueComplete != null)
				OnAchievementQueueComplete(exp);
		}

		public void ClearAchievementQueue()
		{
			m_queue.Clear();
			m_expTotal = 0;
			wasAchievementAdded = false;
		}
	}
}
