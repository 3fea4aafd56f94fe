// Stand-in for the maker's build information (this is a content build).
namespace RR_BuildInfo
{
	public class RRBuildInfo
	{
		static RRBuildInfo info = new RRBuildInfo();

		public static RRBuildInfo GetInfo()
		{
			return info;
		}

		public bool IsContentBuild { get { return true; } }
	}
}
