using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>A toggle button's highlight: shows its HOVER child instead of its NORMAL child (when it has both).</summary>
	public class UIToggleExtension : MonoBehaviour
	{
		public void SetHover()
		{
			ShowState(true);
		}

		public void SetNormal()
		{
			ShowState(false);
		}

		void ShowState(bool hover)
		{
			Transform hoverState = transform.Find("HOVER");
			Transform normalState = transform.Find("NORMAL");
			if (hoverState == null || normalState == null)
				return;
			hoverState.gameObject.SetActive(hover);
			normalState.gameObject.SetActive(!hover);
		}
	}
}
