// Stand-in for the maker's gameplay framework: the match-ready event's delegate.
namespace RR_GameplayFramework
{
	public delegate void MMReadyToLoadHandler(string level, eNetworkMode netMode);
}
