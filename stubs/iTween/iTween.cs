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

public class iTween
{
	public static Hashtable Hash(params object[] args) { throw new System.NotImplementedException(); }
	public static void MoveTo(GameObject target, Hashtable args) { }
}
