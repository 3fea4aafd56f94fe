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

namespace UnityEngine
{
	public class Transform : UnityEngine.Component
	{
		public Vector3 localPosition { get; set; }
		public Transform parent { get; set; }
		public Vector3 position { get; set; }
		public Transform Find(string name) { throw new System.NotImplementedException(); }
		public Transform FindChild(string name) { throw new System.NotImplementedException(); }
	}
}
