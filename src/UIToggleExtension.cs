using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>A toggle button's highlight: shows its HOVER child instead of its NORMAL child (when it has both).</summary>
	public class UIToggleExtension : MonoBehaviour
	{
		public void SetHover()
		{
			ShowState(transform, true);
		}

		public void SetNormal()
		{
			ShowState(transform, false);
		}

		/// <summary>Shows the control's HOVER or NORMAL child (buttons share this).</summary>
		internal static void ShowState(Transform control, bool hover)
		{
			Transform hoverState = control.Find("HOVER");
			Transform normalState = control.Find("NORMAL");
			if (hoverState == null || normalState == null)
				return;
			hoverState.gameObject.SetActive(hover);
			normalState.gameObject.SetActive(!hover);
		}
	}
}
