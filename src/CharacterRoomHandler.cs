namespace EldaDor.UI
{
	/// <summary>The character room's entry points (the room itself is not in this project).</summary>
	public class CharacterRoomHandler
	{
		/// <summary>When set, the character room opens on the board choice (and clears it).</summary>
		public static bool IsBoardStateForced;

		/// <summary>Makes the next character room open on the board choice.</summary>
		public static void ForceBoardState()
		{
			IsBoardStateForced = true;
		}
	}
}
