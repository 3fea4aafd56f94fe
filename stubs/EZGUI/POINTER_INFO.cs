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

public struct POINTER_INFO
{
	public Vector3 devicePos;
	public POINTER_INFO.INPUT_EVENT evt;
	public Vector3 origPos;
	public enum INPUT_EVENT { RELEASE, TAP }
}
