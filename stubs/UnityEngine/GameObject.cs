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
	public sealed class GameObject : UnityEngine.Object
	{
		public bool activeInHierarchy { get; set; }
		public bool activeSelf { get; set; }
		public GameObject gameObject { get; set; }
		public Transform transform { get; set; }
		public T AddComponent<T>() where T : Component { throw new System.NotImplementedException(); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { }
		public T GetComponent<T>() { throw new System.NotImplementedException(); }
		public Component GetComponent(string type) { throw new System.NotImplementedException(); }
		public void SendMessage(string methodName, object value) { }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { }
		public void SendMessage(string methodName, SendMessageOptions options) { }
		public void SetActive(bool value) { }
	}
}
