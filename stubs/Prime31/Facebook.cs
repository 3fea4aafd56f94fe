// Stand-in for the Prime31 Facebook plugin (a sign-in service): nobody is signed in here.
using System;
using UnityEngine;

namespace Prime31
{
	public class Facebook
	{
		public static Facebook instance { get; } = new Facebook();

		/// <summary>Not signed in: every request ends with an error and no result.</summary>
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			EngineHost.Output("facebook: graph request " + httpMethod + " " + graphPath + ": not signed in");
			completionHandler("not signed in", null);
		}
	}
}
