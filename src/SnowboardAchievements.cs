using EldaDor.UI;
using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>
	/// An achievement of Data/ACHIEVEMENTS.txt: earned when a count of the profile reaches Count. Collections with
	/// Count 0 ask for all of it. In the Lite build only the ones unlockable in Lite can be earned.
	/// </summary>
	public class SnowboardAchievement : RRAchievement
	{
		public enum eKind { Sessions, CareerPoints, Courses, Objectives, Boards, Riders }

		public eKind Kind;
		/// <summary>For Sessions: the sessions of this mode (Any: every course type).</summary>
		public eSnowboardGameMode Mode;
		public long Count;

		protected override bool IsConditionMet(RRPlayerProfile profile)
		{
			if (SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite && !UnlockableInLite)
				return false;

			SnowboardPlayerProfile snowboardProfile = (SnowboardPlayerProfile)profile;
			SnowboardGameDatabase database = SnowboardGameDatabase.Instance;
			switch (Kind)
			{
			case eKind.Sessions: return GetSessions(snowboardProfile) >= Count;
			case eKind.CareerPoints: return snowboardProfile.GetCareerPoints() >= Count;
			case eKind.Courses: return Reached(database.GetUnlockedLevelCountForProgress(snowboardProfile), database.GetLevelCountForProgress());
			case eKind.Objectives: return Reached(database.GetTotalUnlockedObjectiveCount(snowboardProfile), database.GetTotalObjectiveCount());
			case eKind.Boards: return Reached(database.GetUnlockedBoardCountForProgress(), database.GetBoardCountForProgress());
			default: return Reached(database.GetUnlockedCharacterCountForProgress(), database.GetCharacterCountForProgress());
			}
		}

		int GetSessions(SnowboardPlayerProfile profile)
		{
			switch (Mode)
			{
			case eSnowboardGameMode.Freestyle: return profile.CompletedFreestyleSessions;
			case eSnowboardGameMode.BigAir: return profile.CompletedBigairSessions;
			case eSnowboardGameMode.Halfpipe: return profile.CompletedHalfpipeSessions;
			case eSnowboardGameMode.Multiplayer: return profile.CompletedMultiplayerSessions;
			default: return profile.CompletedFreestyleSessions + profile.CompletedBigairSessions + profile.CompletedHalfpipeSessions;
			}
		}

		bool Reached(int count, int total)
		{
			return count >= (Count > 0 ? Count : total);
		}
	}

	/// <summary>
	/// One of a course's five objectives (Data/OBJECTIVES.txt). The course's game lists the objectives a session
	/// met in its results (SnowboardPlayerResults.unlockedObjectives); the first check after that records it.
	/// Objectives pay their EXP on the results screen, not as achievements.
	/// </summary>
	public class SnowboardObjective : RRAchievement
	{
		/// <summary>The target shown in the description, e.g. the score to reach.</summary>
		public long Value;

		public string GetDescription()
		{
			return string.Format(Language.Get(DescriptionKey), Value.ToString("N0", Language.GetCultureForCurrentLanguage()));
		}

		protected override bool IsConditionMet(RRPlayerProfile profile)
		{
			RRGameResults results = RRWorldInfo.Instance.previousGameResults;
			if (results == null)
				return false;
			foreach (RRPlayerResults player in results.PlayerStateList)
			{
				SnowboardPlayerResults local = player as SnowboardPlayerResults;
				if (local != null && !local.isRemote && local.unlockedObjectives.Contains(gameObject.name))
					return true;
			}
			return false;
		}
	}
}
