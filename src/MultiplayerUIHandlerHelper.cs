namespace EldaDor.UI
{
	/// <summary>
	/// What the multiplayer screen keeps between visits.
	/// </summary>
	public class MultiplayerUIHandlerHelper
	{
		public eConnectionMode GUEST_CONNECTION_MODE = eConnectionMode.Public;
		public eConnectionMode HOST_CONNECTION_MODE = eConnectionMode.Public;
		public string HOST_NAME = string.Empty;
		public eMMState LAST_SESSION_TYPE = eMMState.none;

		/// <summary>
		/// The panel the screen reopens on: the host panel after hosting, else the join panel.
		/// </summary>
		public eMMType LAST_CONNECTION_TYPE
		{
			get { return LAST_SESSION_TYPE == eMMState.host ? eMMType.Local : eMMType.Online; }
		}
	}
}
