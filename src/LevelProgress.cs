namespace EldaDor
{
	/// <summary>The player's record on one course.</summary>
	public class LevelProgress
	{
		public long highScore;
		/// <summary>Set once this course's results have unlocked (or tried to unlock) the next course.</summary>
		public bool hasCheckedNextLevelConditions;
	}
}
