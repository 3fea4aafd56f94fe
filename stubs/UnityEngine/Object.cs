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
	public class Object
	{
		public static void Destroy(Object obj) { }
		public static void DontDestroyOnLoad(Object target) { }
		public static Object FindObjectOfType(System.Type type) { throw new System.NotImplementedException(); }
		public static Object[] FindObjectsOfType(System.Type type) { throw new System.NotImplementedException(); }
		public static Object Instantiate(Object original) { throw new System.NotImplementedException(); }
		public static implicit operator bool(Object exists) { throw new System.NotImplementedException(); }
		public string name { get; set; }
	}
}
