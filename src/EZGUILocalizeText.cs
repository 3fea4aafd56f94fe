using UnityEngine;

namespace EldaDor.UI.Localization
{
	/// <summary>Shows the current language's text for its key in the SpriteText beside it.</summary>
	public class EZGUILocalizeText : MonoBehaviour
	{
		string m_key;
		bool started;

		/// <summary>A key set after Start shows at once (the loading screen picks its course title late).</summary>
		public string key
		{
			get { return m_key; }
			set
			{
				m_key = value;
				if (started)
					UpdateText();
			}
		}

		void Start()
		{
			started = true;
			UpdateText();
		}

		void UpdateText()
		{
			SpriteText text = GetComponent<SpriteText>();
			if (text != null && !string.IsNullOrEmpty(m_key))
				text.Text = Language.Get(m_key);
		}
	}
}
