namespace EldaDor.UI
{
	/// <summary>What a navigation entry does to its control when the gamepad focus arrives or leaves.</summary>
	public enum NavigationAction { HighLightItem }
}
