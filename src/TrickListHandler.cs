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
			if (onTrickListOpen != null)
				onTrickListOpen();
		}

		void OnDisable()
		{
			if (onTrickListDone != null)
				onTrickListDone();
		}
	}
}
