using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using EldaDor;
using EldaDor.UI;
using EldaDor.LegacyInput;
using EldaDor.UI.Localization;
using RR_GameplayFramework;
using RRPlugin;

namespace EldaDor
{
	public class SnowboardPlayerResults : RR_GameplayFramework.RRPlayerResults
	{
		public bool HasUnlockedItem;
		public bool HasUnlockedObjective;
		public int UnlockedItemCount;
		public int UnlockedObjectiveCount;
		public int bestCombo;
		public bool expWasConsumed;
		public bool hasCompletedTrack;
		public bool hasDisconnectedFromMultiplayerGame;
		public float longestAir;
		public float longestGrab;
		public float longestSlide;
		public string name;
		public int numberOfTricks;
		public long score;
		public int tricksBailed;
		public int tricksLanded;
		public List<string> unlockedObjectives;
		public SnowboardPlayerResults(string name, bool isRemote, long score, int bestCombo, float longestAir, float longestGrab, float longestSlide, int numberOfTricks, int tricksBailed, bool hasCompletedTrack) { }
	}
}
