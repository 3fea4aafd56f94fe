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
	public class RRInput_Old
	{
		public static RRInput_Old Instance { get; set; }
		public static bool AnyActiveController() { throw new System.NotImplementedException(); }
		public void BindCancelEvent(RRControllerBase.RRControllerEvent e) { }
		public void BindDeviceBackEvent(RRControllerBase.RRControllerEvent e) { }
		public void BindNavigateEvent(RRControllerBase.RRControllerNavEvent e) { }
		public void BindOkEvent(RRControllerBase.RRControllerEvent e) { }
		public void BindUpdateEvent(RRControllerBase.RRControllerBaiscEvent e) { }
		public void UnbindCancelEvent(RRControllerBase.RRControllerEvent e) { }
		public void UnbindDeviceBackEvent(RRControllerBase.RRControllerEvent e) { }
		public void UnbindNavigateEvent(RRControllerBase.RRControllerNavEvent e) { }
		public void UnbindOkEvent(RRControllerBase.RRControllerEvent e) { }
		public void UnbindUpdateEvent(RRControllerBase.RRControllerBaiscEvent e) { }
		public enum eInputNavigation { Up, Down, Left, Right }
	}
}
