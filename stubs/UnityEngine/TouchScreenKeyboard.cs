// Stand-in for Unity's TouchScreenKeyboard (engine stand-in): the host types into Current, then sets done.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;

		/// <summary>The open keyboard (not done yet), or null.</summary>
		public static TouchScreenKeyboard Current
		{
			get { return open != null && !open.done ? open : null; }
		}

		public static TouchScreenKeyboard Open(string text)
		{
			open = new TouchScreenKeyboard { text = text ?? "" };
			return open;
		}

		public string text { get; set; }

		public bool done { get; set; }

		public bool wasCanceled { get; set; }

		public bool active
		{
			get { return !done; }
			set { if (!value) done = true; }
		}

		internal static void Reset()
		{
			open = null;
		}
	}
}
