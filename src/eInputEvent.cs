namespace EldaDor.LegacyInput
{
	/// <summary>One input event, passed by reference along its handlers; a handler that uses it sets isDirty.</summary>
	public struct eInputEvent
	{
		public bool isDirty;
	}
}
