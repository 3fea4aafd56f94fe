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
	public class UISoundController
	{
		public static UISoundController GetInstance() { throw new System.NotImplementedException(); }
		public AudioSource UIMusic { get; set; }
		public void AdjustUIMusicVolume() { }
		public void PauseUIMusic() { }
		public void ResumeUIMusic() { }
		public void StopUIMusic() { }
	}
}
