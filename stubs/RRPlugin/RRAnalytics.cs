// Stand-in for the maker's plugin kit: the analytics service (prints each event).
using System.Collections.Generic;
using UnityEngine;

namespace RRPlugin
{
	public class RRAnalytics
	{
		public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
		{
			List<string> pairs = new List<string>();
			if (parameters != null)
			{
				foreach (KeyValuePair<string, string> pair in parameters)
					pairs.Add(pair.Key + "=" + pair.Value);
			}
			EngineHost.Output("analytics: " + eventName + " {" + string.Join(",", pairs) + "}");
		}
	}
}
