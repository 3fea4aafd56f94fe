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
	public struct Vector3
	{
		public static Vector3 one { get; set; }
		public static Vector3 zero { get; set; }
		public static implicit operator Vector3(Vector2 v) { throw new System.NotImplementedException(); }
		public static Vector3 operator *(Vector3 a, float d) { throw new System.NotImplementedException(); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
		public float magnitude { get; set; }
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z) { }
	}
}
