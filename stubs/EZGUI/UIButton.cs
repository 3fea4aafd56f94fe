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

public class UIButton : UnityEngine.MonoBehaviour
{
	public bool controlIsEnabled { get; set; }
	public float height;
	public string methodToInvoke;
	public MonoBehaviour scriptWithMethodToInvoke;
	public Vector3 touchScaleFactor;
	public float width;
	public Vector3 GetCenterPoint() { throw new System.NotImplementedException(); }
	public void SetControlState(UIButton.CONTROL_STATE s) { }
	public void SetInputDelegate(EZInputDelegate del) { }
	public enum CONTROL_STATE { NORMAL, OVER }
}
