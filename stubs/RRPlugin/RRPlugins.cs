// Stand-in for the maker's plugin kit: the entry point holding every service stand-in.
namespace RRPlugin
{
	public class RRPlugins
	{
		static RRPlugins instance;

		public static RRPlugins GetInstance()
		{
			if (instance == null)
				instance = new RRPlugins();
			return instance;
		}

		public RRAnalytics Analytics = new RRAnalytics();
		public RRFacebook Facebook = new RRFacebook();
		public RRGameNetwork GameNetwork = new RRGameNetwork();
		public RRIAP IAP = new RRIAP();
		public RRMail Mail = new RRMail();
		public RRMediationPlugin MediationController = new RRMediationPlugin();
		public RRMobileAssociates MobileAssociates = new RRMobileAssociates();
		public RRRecorder Recorder = new RRRecorder();
		public RRTwitter Twitter = new RRTwitter();
	}
}
