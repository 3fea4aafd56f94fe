// Stand-in for Unity's Application (engine stand-in).
namespace UnityEngine
{
	public static class Application
	{
		public static NetworkReachability internetReachability
		{
			get { return EngineHost.NetworkOff ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static string loadedLevelName { get; internal set; } = "";

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL(string url)
		{
			EngineHost.Output("open url: " + url);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			EngineHost.levelToLoad = name;
		}
	}
}
