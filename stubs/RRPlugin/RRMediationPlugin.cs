// Stand-in for the maker's plugin kit: the ad mediation plugin (not implemented here: no ads).
using UnityEngine;

namespace RRPlugin
{
	public class RRMediationPlugin
	{
		public bool IsImplemented()
		{
			return false;
		}

		public void ShowBannerAd(bool a, bool b)
		{
			EngineHost.Output("mediation: show banner: no ad");
		}
	}
}
