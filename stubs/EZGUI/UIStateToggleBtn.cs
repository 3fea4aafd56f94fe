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

public class UIStateToggleBtn : UnityEngine.MonoBehaviour
{
	public bool controlIsEnabled { get; set; }
	public string methodToInvoke;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string CurrentState() { throw new System.NotImplementedException(); }
	public bool HasState(string stateName) { throw new System.NotImplementedException(); }
	public void SetToggleState(string stateName) { }
}
