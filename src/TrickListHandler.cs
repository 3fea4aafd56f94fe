using EldaDor.LegacyInput;
using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>The trick list shown over a menu; screens treat it like a popup while it is shown.</summary>
	public class TrickListHandler : MonoBehaviour
	{
		public static event System.Action onTrickListOpen;
		public static event System.Action onTrickListDone;

		void OnEnable()
		{
			RRInput_Old.Instance.BindCancelEvent(OnBack);
			RRInput_Old.Instance.BindDeviceBackEvent(OnBack);
			if (onTrickListOpen != null)
				onTrickListOpen();
		}

		void Start()
		{
			UIButton close = Utils.FindChildByName(gameObject, "BTN_CLOSE").GetComponent<UIButton>();
			close.scriptWithMethodToInvoke = this;
			close.methodToInvoke = "Close";
		}

		void OnDisable()
		{
			RRInput_Old.Instance.UnbindCancelEvent(OnBack);
			RRInput_Old.Instance.UnbindDeviceBackEvent(OnBack);
			if (onTrickListDone != null)
				onTrickListDone();
		}

		/// <summary>The back key takes the list down (the screen below finds the key used).</summary>
		void OnBack(ref eInputEvent evt)
		{
			evt.isDirty = true;
			Close();
		}

		void Close()
		{
			Destroy(gameObject);
		}
	}
}
