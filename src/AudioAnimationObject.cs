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
	public class AudioAnimationObject
	{
		public float m_rotationScale;
		public Vector3 m_scaleFactor;
		public float m_scaleSmoothing;
		public int m_spectrum;
		public float m_spectrumCap;
		public AudioAnimationObject(Transform target) { }
	}
}
