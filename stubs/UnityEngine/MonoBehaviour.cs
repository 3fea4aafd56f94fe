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
	public class MonoBehaviour : UnityEngine.Behaviour
	{
		public static void print(object message) { }
		public void CancelInvoke(string methodName) { }
		public void Invoke(string methodName, float time) { }
		public Coroutine StartCoroutine(IEnumerator routine) { throw new System.NotImplementedException(); }
	}
}
