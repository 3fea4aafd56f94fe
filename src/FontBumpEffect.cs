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

namespace EldaDor.UI
{
	public class FontBumpEffect : UnityEngine.MonoBehaviour
	{
		public float m_bumpScale;
		public FontBumpEffect.eBumpDirection m_direction;
		public bool m_looping;
		public float m_totalBumpTime;
		public enum eBumpDirection { ALL }
	}
}
