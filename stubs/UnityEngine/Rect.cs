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
	public struct Rect
	{
		public float height { get; set; }
		public float width { get; set; }
		public float x { get; set; }
		public float y { get; set; }
		public Rect(float x, float y, float width, float height) { }
		public bool Contains(Vector2 point) { throw new System.NotImplementedException(); }
		public bool Contains(Vector3 point) { throw new System.NotImplementedException(); }
	}
}
