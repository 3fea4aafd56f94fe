namespace EldaDor
{
	/// <summary>
	/// One leaderboard row. char_name is the localization key of the rider's character (empty on the career board).
	/// </summary>
	public class RecordTemplate
	{
		public string name;
		public long score;
		public string date;
		public string char_name;
	}
}
