using System.Collections.Generic;
using EldaDor.LegacyInput;
using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>
	/// The popups over the menus, kept across scenes. Each popup is made from its kind's layout UI/POPUP_*.txt: a SpriteText
	/// TITLE and TEXT and its buttons, direct children of the root. A button hides the popup, then calls the named
	/// callback on the target (SendMessage): BTN_OK, BTN_YES, BTN_CONFIRM and BTN_WATCH_VIDEO the first callback,
	/// BTN_NO, BTN_CANCEL and BTN_CLOSE the second, BTN_OFFER_WALL the third. While a popup is open it takes the
	/// remote's keys (the screens find them used): left/right move between its buttons, OK presses the chosen one,
	/// back the last one.
	/// </summary>
	public class PopUpController : MonoBehaviour
	{
		public delegate void PopupEventHandler();

		public static event PopUpController.PopupEventHandler onPopupOpen;
		public static event PopUpController.PopupEventHandler onPopupDone;

		static PopUpController instance;

		/// <summary>The open popup's root object, or null.</summary>
		public GameObject ActivePopup { get; private set; }

		MonoBehaviour target;
		string[] callbacks = new string[3];
		TouchScreenKeyboard keyboard;
		int focus;
		System.Action pendingKey;

		public static PopUpController GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			instance = this;
			RRInput_Old.Instance.BindNavigateEvent(OnNavigate);
			RRInput_Old.Instance.BindOkEvent(OnOk);
			RRInput_Old.Instance.BindCancelEvent(OnBack);
			RRInput_Old.Instance.BindDeviceBackEvent(OnBack);
		}

		void OnDestroy()
		{
			if (RRInput_Old.Instance == null)
				return;
			RRInput_Old.Instance.UnbindNavigateEvent(OnNavigate);
			RRInput_Old.Instance.UnbindOkEvent(OnOk);
			RRInput_Old.Instance.UnbindCancelEvent(OnBack);
			RRInput_Old.Instance.UnbindDeviceBackEvent(OnBack);
		}

		#region Popups
		public void ShowInfoPopup(string text, string title, MonoBehaviour target, string callback, bool hideOkButton = false)
		{
			// hideOkButton: a notice the player cannot close (e.g. "please wait"), taken down by HidePopup.
			GameObject popup = Prepare("POPUP_INFO", title, text, target, callback, null);
			Child(popup, "BTN_OK").SetActive(!hideOkButton);
			Show(popup);
		}

		public void ShowSmallInfoPopup(string text, string title, MonoBehaviour target = null, string callback = null, bool hideOkButton = false)
		{
			GameObject popup = Prepare("POPUP_SMALL_INFO", title, text, target, callback, null);
			Child(popup, "BTN_OK").SetActive(!hideOkButton);
			Show(popup);
		}

		/// <summary>A value of 0 or more (a score) is shown under the text.</summary>
		public void ShowLargeInfoPopup(string text, string title, MonoBehaviour target = null, string callback = null, long value = -1)
		{
			GameObject popup = Prepare("POPUP_LARGE_INFO", title, text, target, callback, null);
			SetText(popup, "VALUE", value >= 0 ? value.ToString("N0", Language.GetCultureForCurrentLanguage()) : null);
			Show(popup);
		}

		public void ShowSmallYesNoPopup(string text, string title, MonoBehaviour target, string yesCallback, string noCallback)
		{
			Show(Prepare("POPUP_SMALL_YES_NO", title, text, target, yesCallback, noCallback));
		}

		public void ShowLargeYesNoPopup(string text, string title, MonoBehaviour target, string yesCallback, string noCallback = null, bool showPrice = false, int price = 0)
		{
			GameObject popup = Prepare("POPUP_LARGE_YES_NO", title, text, target, yesCallback, noCallback);
			SetText(popup, "PRICE", showPrice ? PriceText(price) : null);
			Show(popup);
		}

		public void ShowSmallConfirmPopup(string text, string title, MonoBehaviour target, string confirmCallback, string cancelCallback)
		{
			Show(Prepare("POPUP_SMALL_CONFIRM", title, text, target, confirmCallback, cancelCallback));
		}

		/// <summary>What is new in this version: an introduction, the list of news and a closing line.</summary>
		public void ShowContentUpdatePopup(string text1, string text2, string text3, string title, MonoBehaviour target, string callback)
		{
			GameObject popup = Prepare("POPUP_CONTENT_UPDATE", title, text1, target, callback, null);
			SetText(popup, "TEXT_LIST", text2);
			SetText(popup, "TEXT_END", text3);
			Show(popup);
		}

		/// <summary>The player lacks the EXP for something costing price: yes goes to the shop.</summary>
		public void ShowPurchaseMoney(MonoBehaviour target, string yesCallback, string noCallback, int price)
		{
			GameObject popup = Prepare("POPUP_PURCHASE_MONEY", Language.Get("popup_purchase_money_title"),
				string.Format(Language.Get("popup_purchase_money_text"), price.ToString("N0", Language.GetCultureForCurrentLanguage())),
				target, yesCallback, noCallback);
			SetText(popup, "PRICE", PriceText(price));
			Show(popup);
		}

		/// <summary>Free EXP: watch a video or go to the offer wall.</summary>
		public void ShowRewardPopup(MonoBehaviour target, string watchVideoCallback, string offerWallCallback)
		{
			GameObject popup = Prepare("POPUP_REWARD", Language.Get("reward_popup_sessionresults_title"), Language.Get("reward_popup_text"),
				target, watchVideoCallback, null);
			callbacks[2] = offerWallCallback;
			Show(popup);
		}

		/// <summary>
		/// The name box: opens the device keyboard with defaultText; when the player confirms, confirmCallback gets
		/// the typed text, when the player cancels, cancelCallback is called. titleKey and descKey are language keys.
		/// (The stand-in keyboard has one layout, so the keyboard options multiline, email and secure change nothing.)
		/// </summary>
		public void TakeUserName(string defaultText, MonoBehaviour target, string confirmCallback, string cancelCallback, bool multiline, bool email, string titleKey, string descKey, bool secure = false)
		{
			GameObject popup = Prepare("POPUP_NAME", Language.Get(titleKey), Language.Get(descKey), target, confirmCallback, cancelCallback);
			SetText(popup, "NAME_TEXT", defaultText ?? string.Empty);
			Show(popup);
			keyboard = TouchScreenKeyboard.Open(defaultText ?? string.Empty);
		}

		public bool IsPopupActive()
		{
			return ActivePopup != null;
		}

		/// <summary>Takes the open popup down without calling its callbacks.</summary>
		public void HidePopup()
		{
			if (ActivePopup == null)
				return;
			Destroy(ActivePopup);
			ActivePopup = null;
			target = null;
			pendingKey = null;
			if (keyboard != null)
				keyboard.active = false;
			keyboard = null;
			if (onPopupDone != null)
				onPopupDone();
		}

		/// <summary>Replaces the text of the open popup (a countdown).</summary>
		public void UpdateInfoText(string text)
		{
			if (ActivePopup != null)
				SetText(ActivePopup, "TEXT", text);
		}

		/// <summary>After a language change: popups are made anew each time they open, so only the open one goes.</summary>
		public void RemakePrefab()
		{
			HidePopup();
		}

		GameObject Prepare(string layout, string title, string text, MonoBehaviour target, string firstCallback, string secondCallback)
		{
			HidePopup();
			GameObject popup = Instantiate(Resources.Load<GameObject>(SnowboardConst.UI_PREFAB_BASE_PATH + layout)) as GameObject;
			popup.SetActive(false);
			popup.transform.parent = transform;
			foreach (Transform child in popup.transform)
			{
				UIButton button = child.GetComponent<UIButton>();
				if (button != null)
				{
					button.scriptWithMethodToInvoke = this;
					button.methodToInvoke = ButtonMethod(child.name);
				}
			}
			SetText(popup, "TITLE", title);
			SetText(popup, "TEXT", text);
			this.target = target;
			callbacks = new string[] { firstCallback, secondCallback, null };
			return popup;
		}

		void Show(GameObject popup)
		{
			popup.SetActive(true);
			ActivePopup = popup;
			focus = 0;
			if (RRInput_Old.AnyActiveController())
				Highlight();
			if (onPopupOpen != null)
				onPopupOpen();
		}

		static string ButtonMethod(string buttonName)
		{
			switch (buttonName)
			{
				case "BTN_NO":
				case "BTN_CANCEL":
				case "BTN_CLOSE":
					return "OnSecondButton";
				case "BTN_OFFER_WALL":
					return "OnThirdButton";
				default:
					return "OnFirstButton";
			}
		}

		void OnFirstButton()
		{
			Close(callbacks[0], null);
		}

		void OnSecondButton()
		{
			Close(callbacks[1], null);
		}

		void OnThirdButton()
		{
			Close(callbacks[2], null);
		}

		/// <summary>Hides the popup first, so a callback may open the next one.</summary>
		void Close(string callback, string text)
		{
			MonoBehaviour callbackTarget = target;
			HidePopup();
			if (callbackTarget == null || string.IsNullOrEmpty(callback))
				return;
			if (text == null)
				callbackTarget.SendMessage(callback);
			else
				callbackTarget.SendMessage(callback, text);
		}

		void Update()
		{
			if (keyboard != null)
			{
				SetText(ActivePopup, "NAME_TEXT", keyboard.text);
				if (keyboard.done)
				{
					if (keyboard.wasCanceled)
						Close(callbacks[1], null);
					else
						Close(callbacks[0], keyboard.text);
				}
			}
			// A key taken last frame acts now, when the screens have seen it used.
			if (pendingKey != null)
			{
				System.Action key = pendingKey;
				pendingKey = null;
				key();
			}
		}
		#endregion

		#region Remote keys
		void OnNavigate(RRInput_Old.eInputNavigation direction, ref eInputEvent evt)
		{
			if (ActivePopup == null)
				return;
			evt.isDirty = true;
			int count = ActiveButtons().Count;
			if (count == 0)
				return;
			int step = direction == RRInput_Old.eInputNavigation.Left || direction == RRInput_Old.eInputNavigation.Up ? -1 : 1;
			focus = Mathf.Clamp(focus + step, 0, count - 1);
			Highlight();
		}

		void OnOk(ref eInputEvent evt)
		{
			if (ActivePopup == null)
				return;
			evt.isDirty = true;
			if (keyboard != null)
			{
				pendingKey = () => Close(callbacks[0], keyboard.text);
				return;
			}
			List<UIButton> buttons = ActiveButtons();
			if (focus < buttons.Count)
				pendingKey = buttons[focus].Tap;
		}

		void OnBack(ref eInputEvent evt)
		{
			if (ActivePopup == null)
				return;
			evt.isDirty = true;
			if (keyboard != null)
			{
				pendingKey = () => Close(callbacks[1], null);
				return;
			}
			List<UIButton> buttons = ActiveButtons();
			if (buttons.Count > 0)
				pendingKey = buttons[buttons.Count - 1].Tap;
		}

		List<UIButton> ActiveButtons()
		{
			List<UIButton> buttons = new List<UIButton>();
			foreach (Transform child in ActivePopup.transform)
			{
				UIButton button = child.GetComponent<UIButton>();
				if (button != null && child.gameObject.activeSelf)
					buttons.Add(button);
			}
			return buttons;
		}

		void Highlight()
		{
			List<UIButton> buttons = ActiveButtons();
			for (int i = 0; i < buttons.Count; i++)
				buttons[i].SetControlState(i == focus ? UIButton.CONTROL_STATE.OVER : UIButton.CONTROL_STATE.NORMAL);
		}
		#endregion

		static GameObject Child(GameObject popup, string name)
		{
			return Utils.FindChildByName(popup, name);
		}

		/// <summary>Sets a text of the popup; a null text hides that text.</summary>
		static void SetText(GameObject popup, string name, string text)
		{
			GameObject go = Child(popup, name);
			go.SetActive(text != null);
			if (text != null)
				go.GetComponent<SpriteText>().Text = text;
		}

		static string PriceText(int price)
		{
			return string.Format(Language.Get("char_selection_btn_cost_exp"), price.ToString("N0", Language.GetCultureForCurrentLanguage()));
		}
	}
}
