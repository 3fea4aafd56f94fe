using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>
	/// One control of a screen's gamepad navigation graph: its neighbours in each direction (each list in order
	/// of preference) and the name of the screen method OK calls.
	/// </summary>
	public class UIButtonNavigation
	{
		public GameObject owner;
		public GameObject[] left;
		public GameObject[] right;
		public GameObject[] up;
		public GameObject[] down;
		public string CallBack;
		public NavigationAction selectAction;
		public NavigationAction deselectAction;
	}
}
