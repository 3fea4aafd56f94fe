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
	public class RRPlugins
	{
		public static RRPlugins GetInstance() { throw new System.NotImplementedException(); }
		public RRAnalytics Analytics { get; set; }
		public RRFacebook Facebook { get; set; }
		public RRGameNetwork GameNetwork { get; set; }
		public RRIAP IAP { get; set; }
		public RRMail Mail { get; set; }
		public RRMediationPlugin MediationController { get; set; }
		public RRMobileAssociates MobileAssociates { get; set; }
		public RRRecorder Recorder { get; set; }
		public RRTwitter Twitter { get; set; }
	}
}
