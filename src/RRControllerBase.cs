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

namespace EldaDor.LegacyInput
{
	public class RRControllerBase
	{
		public delegate void RRControllerBaiscEvent();
		public delegate void RRControllerEvent(ref eInputEvent evt);
		public delegate void RRControllerNavEvent(RRInput_Old.eInputNavigation direction, ref eInputEvent evt);
	}
}
