using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>The how-to-play pages shown over a menu; screens treat them like a popup while they are shown.</summary>
	public class TutorialHandler : MonoBehaviour
	{
		public delegate void TutorialEventHandler();

		public static event TutorialHandler.TutorialEventHandler onTutorialOpen;
		public static event TutorialHandler.TutorialEventHandler onTutorialDone;
	}
}
