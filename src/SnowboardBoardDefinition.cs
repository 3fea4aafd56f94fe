namespace EldaDor
{
	/// <summary>A snowboard (a row of Data/BOARDS.txt).</summary>
	public class SnowboardBoardDefinition
	{
		public string ID;
		public string LocalyticName;
		/// <summary>Owned from the start.</summary>
		public bool UnlockedAtStart;
	}
}
