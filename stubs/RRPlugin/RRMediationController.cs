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

namespace RRMediation
{
	public class RRMediationController
	{
		public static RRMediationController INSTANCE { get; set; }
		public static bool IsVaild() { throw new System.NotImplementedException(); }
		public void CloseBannerAd() { }
		public bool HasRewardSupport() { throw new System.NotImplementedException(); }
		public void LockAutoUpdate() { }
		public void RequestOffer() { }
		public void RequestRichMedia(bool b) { }
		public void ShowBannerAd(bool a, bool b) { }
		public bool ShowFullScreenAd() { throw new System.NotImplementedException(); }
		public void ShowFullScreenMediumAd() { }
		public void ShowOffer() { }
		public void ShowVideoAd() { }
		public event System.Action offerRequestFailedEevent;
		public event System.Action videoAdReadyEevent;
		public event System.Action videoAdRequestCancelledEvent;
		public event System.Action videoAdRequestFailedEevent;
	}
}
