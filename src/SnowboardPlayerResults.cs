using System.Collections.Generic;
using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>One rider's results in a session, as the course's game reports them.</summary>
	public class SnowboardPlayerResults : RRPlayerResults
	{
		public string name;
		public long score;
		public int bestCombo;
		public float longestAir;
		public float longestGrab;
		public float longestSlide;
		public int numberOfTricks;
		public int tricksLanded;
		public int tricksBailed;
		public bool hasCompletedTrack;
		public bool hasDisconnectedFromMultiplayerGame;
		/// <summary>Names of the course objectives met for the first time in this session.</summary>
		public List<string> unlockedObjectives = new List<string>();
		/// <summary>Items (riders, outfits, boards) the session unlocked.</summary>
		public int UnlockedItemCount;
		/// <summary>Set by the results screen once the session's EXP is granted.</summary>
		public bool expWasConsumed;

		public SnowboardPlayerResults(string name, bool isRemote, long score, int bestCombo, float longestAir, float longestGrab, float longestSlide, int numberOfTricks, int tricksBailed, bool hasCompletedTrack)
		{
			this.name = name;
			this.isRemote = isRemote;
			this.score = score;
			this.bestCombo = bestCombo;
			this.longestAir = longestAir;
			this.longestGrab = longestGrab;
			this.longestSlide = longestSlide;
			this.numberOfTricks = numberOfTricks;
			this.tricksBailed = tricksBailed;
			this.hasCompletedTrack = hasCompletedTrack;
		}

		public int UnlockedObjectiveCount { get { return unlockedObjectives.Count; } }
		public bool HasUnlockedObjective { get { return UnlockedObjectiveCount > 0; } }
		public bool HasUnlockedItem { get { return UnlockedItemCount > 0; } }
	}
}
