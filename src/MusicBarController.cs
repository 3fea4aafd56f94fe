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

namespace EldaDor.UI
{
	public class MusicBarController : UnityEngine.MonoBehaviour
	{
		public float ANIM_TIMER;
		public float HIDE_TIMER;
		public void ShowText() { }
		public void UpdateMusicText(string text) { }
	}
}
