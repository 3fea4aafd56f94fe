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
	public class PopUpController
	{
		public static PopUpController GetInstance() { throw new System.NotImplementedException(); }
		public static event PopUpController.PopupEventHandler onPopupDone;
		public static event PopUpController.PopupEventHandler onPopupOpen;
		public void HidePopup() { }
		public bool IsPopupActive() { throw new System.NotImplementedException(); }
		public void RemakePrefab() { }
		public void ShowContentUpdatePopup(string text1, string text2, string text3, string title, MonoBehaviour target, string callback) { }
		public void ShowInfoPopup(string text, string title, MonoBehaviour target, string callback, bool flag = false) { }
		public void ShowLargeInfoPopup(string text, string title, MonoBehaviour target = null, string callback = null, long value = -1) { }
		public void ShowLargeYesNoPopup(string text, string title, MonoBehaviour target, string yesCallback, string noCallback = null, bool showPrice = false, int price = 0) { }
		public void ShowPurchaseMoney(MonoBehaviour target, string yesCallback, string noCallback, int price) { }
		public void ShowRewardPopup(MonoBehaviour target, string watchVideoCallback, string offerWallCallback) { }
		public void ShowSmallConfirmPopup(string text, string title, MonoBehaviour target, string confirmCallback, string cancelCallback) { }
		public void ShowSmallInfoPopup(string text, string title, MonoBehaviour target = null, string callback = null, bool flag = false) { }
		public void ShowSmallYesNoPopup(string text, string title, MonoBehaviour target, string yesCallback, string noCallback) { }
		public void TakeUserName(string defaultText, MonoBehaviour target, string confirmCallback, string cancelCallback, bool flagA, bool flagB, string titleKey, string descKey, bool flagC = false) { }
		public void UpdateInfoText(string text) { }
		public delegate void PopupEventHandler();
	}
}
