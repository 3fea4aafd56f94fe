namespace EldaDor.LegacyInput
{
	/// <summary>The events of a game controller (the input bindings of RRInput_Old take these).</summary>
	public class RRControllerBase
	{
		public delegate void RRControllerBaiscEvent();
		public delegate void RRControllerEvent(ref eInputEvent evt);
		public delegate void RRControllerNavEvent(RRInput_Old.eInputNavigation direction, ref eInputEvent evt);
	}
}
