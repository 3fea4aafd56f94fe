using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>
	/// A button's label and highlight: the label is the SpriteText on the button, shown in the current language
	/// from localizedText (when set); the highlight shows the button's HOVER child instead of its NORMAL child (when it has both).
	/// </summary>
	public class UIButtonExtention : MonoBehaviour
	{
		public string localizedText;

		void Start()
		{
			if (!string.IsNullOrEmpty(localizedText))
				UpdateLocalizedText();
		}

		public void UpdateLocalizedText()
		{
			SetTextByForce(Language.Get(localizedText));
		}

		public void SetTextByForce(string text)
		{
			SpriteText label = GetComponent<SpriteText>();
			if (label != null)
				label.Text = text;
		}

		public void SetHover()
		{
			UIToggleExtension.ShowState(transform, true);
		}

		public void SetNormal()
		{
			UIToggleExtension.ShowState(transform, false);
		}
	}
}
