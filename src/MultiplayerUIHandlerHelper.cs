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
		/// The connection type the screen reopens with: Online unless something sets it (nothing does), so the
		/// screen always reopens online.
		/// </summary>
		public eMMType LAST_CONNECTION_TYPE = eMMType.Online;
	}
}
