namespace EldaDor.UI
{
	/// <summary>What the track selection keeps across scene loads.</summary>
	public class TrackSelectionHandlerHelper
	{
		/// <summary>The track shown when the player left for the shop.</summary>
		public string lastTrackID;
		/// <summary>Set when the player left for the shop from the track selection.</summary>
		public bool HasSelection;
		/// <summary>A track was unlocked in the last session; NEW_UNLOCKED_TRACK is its id.</summary>
		public bool SESSION_HAS_NEW_TRACK;
		public string NEW_UNLOCKED_TRACK;
	}
}
