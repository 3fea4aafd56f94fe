// Stand-in for the maker's ad mediation: no mediation is available (INSTANCE stays null).
namespace RRMediation
{
	public class RRMediationController
	{
		/// <summary>Always null: no mediation here, so the instance members are never reached.</summary>
		public static RRMediationController INSTANCE { get { return null; } }

		public static bool IsVaild()
		{
			return INSTANCE != null;
		}

		public event System.Action offerRequestFailedEevent;
		public event System.Action videoAdReadyEevent;
		public event System.Action videoAdRequestCancelledEvent;
		public event System.Action videoAdRequestFailedEevent;

		public void CloseBannerAd() { }
		public bool HasRewardSupport() { return false; }
		public void LockAutoUpdate() { }
		public void RequestOffer() { }
		public void RequestRichMedia(bool b) { }
		public void ShowBannerAd(bool a, bool b) { }
		public bool ShowFullScreenAd() { return false; }
		public void ShowFullScreenMediumAd() { }
		public void ShowOffer() { }
		public void ShowVideoAd() { }
	}
}
