// Stand-in for the maker's plugin kit: Facebook sign-in (nobody signed in; a login does not succeed).
using UnityEngine;

namespace RRPlugin
{
	public class RRFacebook
	{
		public static event System.Action OnFacebookLoginSuccessfulEvent;

		public bool IsSessionValid()
		{
			return false;
		}

		public void LoginWithReadPermissions(string[] permissions)
		{
			EngineHost.Output("facebook: login (" + string.Join(",", permissions) + "): not signed in");
		}

		public void Logout()
		{
			EngineHost.Output("facebook: logout");
		}
	}
}
