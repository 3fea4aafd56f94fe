using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>How the SpriteText beside it wraps a text too long for its box, and its colour.</summary>
	public class RRTextController : MonoBehaviour
	{
		public enum eWrapMode { newline, cutend }

		public RRTextController.eWrapMode m_wrapMode;

		public void SetColor(Color color)
		{
			SpriteText text = GetComponent<SpriteText>();
			if (text != null)
				text.SetColor(color);
		}
	}
}
