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

namespace RRPlugin
{
	public static class IAPKeys
	{
		public enum ProductKeys { ANDROID_DOUBLEEXP_GEN, ANDROID_IAPBUNDLE_AMATEUR, ANDROID_IAPBUNDLE_HALLOFAME, ANDROID_IAPBUNDLE_LEGEND, ANDROID_IAPBUNDLE_MASTER, ANDROID_IAPBUNDLE_NOVICE, ANDROID_IAPBUNDLE_POSEUR, ANDROID_IAPBUNDLE_PRO, ANDROID_IAPBUNDLE_SEMIPRO, ANDROID_QUADEXP_GEN, ANDROID_UNLIMITEDEXP, ANDROID_UNLOCKBOARDS, ANDROID_UNLOCKCHARACTERS, ANDROID_UNLOCKTRACKS, LICENSE_FOR_MULTIPLAYER }
	}
}
