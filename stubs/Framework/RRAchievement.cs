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

namespace RR_GameplayFramework
{
	public class RRAchievement : UnityEngine.MonoBehaviour
	{
		public bool UnlockableInLite;
		public bool IsUnlocked(RRPlayerProfile profile) { throw new System.NotImplementedException(); }
	}
}
