// Stand-in for the maker's plugin kit: Twitter sign-in and posting (nobody signed in; a login does not succeed).
using UnityEngine;

namespace RRPlugin
{
	public class RRTwitter
	{
		/// <summary>Tests only: a player signed in, whose posts go through. Nothing else may set it.</summary>
		public static bool TestSignedIn;

		public static event System.Action<string> OnLoginSucceededEvent;
		public static event System.Action<string> OnRequestDidFailEvent;
		public static event System.Action<object> OnRequestDidFinishEvent;

		public bool IsLoggedIn()
		{
			return TestSignedIn;
		}

		public void Login()
		{
			EngineHost.Output("twitter: login: not signed in");
		}

		public void Logout()
		{
			EngineHost.Output("twitter: logout");
		}

		public void PostStatusUpdate(string status)
		{
			if (TestSignedIn)
			{
				EngineHost.Output("twitter: post " + status);
				if (OnRequestDidFinishEvent != null)
					OnRequestDidFinishEvent(status);
				return;
			}
			EngineHost.Output("twitter: post " + status + ": not signed in");
			if (OnRequestDidFailEvent != null)
				OnRequestDidFailEvent("not signed in");
		}
	}
}
