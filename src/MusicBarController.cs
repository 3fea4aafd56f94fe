using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>The bar naming the menu music: shown for ANIM_TIMER (its slide) plus HIDE_TIMER seconds, then hidden.</summary>
	public class MusicBarController : MonoBehaviour
	{
		public float ANIM_TIMER;
		public float HIDE_TIMER;

		public void UpdateMusicText(string text)
		{
			SetText(transform, text);
		}

		public void ShowText()
		{
			gameObject.SetActive(true);
			BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
			CancelInvoke("HideText");
			Invoke("HideText", ANIM_TIMER + HIDE_TIMER);
		}

		void HideText()
		{
			gameObject.SetActive(false);
		}

		static void SetText(Transform parent, string text)
		{
			SpriteText label = parent.GetComponent<SpriteText>();
			if (label != null)
				label.Text = text;
			for (int i = 0; i < parent.childCount; i++)
				SetText(parent.GetChild(i), text);
		}
	}
}
