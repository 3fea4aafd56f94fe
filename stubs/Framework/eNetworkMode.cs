// Stand-in for the maker's gameplay framework: which side of a match this game is.
namespace RR_GameplayFramework
{
	public enum eNetworkMode { Client, Server }
}
