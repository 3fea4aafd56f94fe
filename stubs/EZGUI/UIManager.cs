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

public class UIManager
{
	public static UIManager instance { get; set; }
	public bool blockInput;
	public EZCameraSettings[] uiCameras;
	public void ClearInputLock() { }
	public void LockInput() { }
	public void UnlockInput() { }
	public void UnlockInput(bool b) { }
}
