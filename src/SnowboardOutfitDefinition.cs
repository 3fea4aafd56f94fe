namespace EldaDor
{
	/// <summary>One outfit of a rider.</summary>
	public class SnowboardOutfitDefinition
	{
		public string LocalyticName;

		public override string ToString()
		{
			return LocalyticName;
		}
	}
}
