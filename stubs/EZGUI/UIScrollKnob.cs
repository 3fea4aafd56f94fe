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

public class UIScrollKnob : UnityEngine.MonoBehaviour
{
	public void SetControlState(UIButton.CONTROL_STATE s) { }
}
