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

namespace RRPlugin
{
	public class RRRecorder
	{
		public static event System.Action OnRecorderHideEvent;
		public bool Enabled { get; set; }
		public bool IsSupported() { throw new System.NotImplementedException(); }
		public void SetMetadata(Dictionary<string, object> metadata) { }
		public void ShowSharingModal() { }
		public void StartRecording() { }
		public void StopRecording() { }
	}
}
