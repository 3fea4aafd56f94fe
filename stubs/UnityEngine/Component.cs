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
	public class Component : UnityEngine.Object
	{
		public GameObject gameObject { get; set; }
		public Renderer renderer { get; set; }
		public Transform transform { get; set; }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { }
		public T GetComponent<T>() { throw new System.NotImplementedException(); }
		public void SendMessage(string methodName) { }
		public void SendMessage(string methodName, object value) { }
	}
}
