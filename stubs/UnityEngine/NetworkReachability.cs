// Stand-in for Unity's NetworkReachability (engine stand-in).
namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}
