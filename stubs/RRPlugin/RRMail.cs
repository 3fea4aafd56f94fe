// Stand-in for the maker's plugin kit: the device's mail composer (prints the mail, reports success).
using UnityEngine;

namespace RRPlugin
{
	public class RRMail
	{
		public static event System.Action<string> OnEmailSharedFailedEvent;
		public static event System.Action OnEmailSharedSucceededEvent;

		public void SharePost(string subject, string body)
		{
			EngineHost.Output("mail: " + subject + " | " + body);
			if (OnEmailSharedSucceededEvent != null)
				OnEmailSharedSucceededEvent();
		}
	}
}
