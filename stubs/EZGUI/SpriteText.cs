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

public class SpriteText : UnityEngine.MonoBehaviour
{
	public string Text { get; set; }
	public void Hide(bool tf) { }
}
