// Stand-in for the gameplay framework's multiplayer interface (the base of its match-server clients).
using System;

namespace RR_GameplayFramework
{
	/// <summary>
	/// A client of a match server. Its events fire on the main thread: connected, disconnected, a match found
	/// (mmReadyToLoadEvent with the course and this side's network mode), then the course starting to load.
	/// </summary>
	public abstract class RRMultiplayerInterface
	{
		public static event Action EventNetworkConnected;
		public static event Action EventNetworkDisconnected;
		public static event Action EventLoadingMultiplayerLevel;
		public static event MMReadyToLoadHandler mmReadyToLoadEvent;

		public bool isWaitingMode;

		public abstract int UserCount();
		public abstract void HostGame(string roomName, int gameMode, bool isPrivate);
		public abstract void MatchmakeJoinGame(string roomName, int gameMode, bool isPrivate, string hostName);
		public abstract void Disconnect();

		protected static void RaiseNetworkConnected()
		{
			if (EventNetworkConnected != null)
				EventNetworkConnected();
		}

		protected static void RaiseNetworkDisconnected()
		{
			if (EventNetworkDisconnected != null)
				EventNetworkDisconnected();
		}

		protected static void RaiseReadyToLoad(string level, eNetworkMode netMode)
		{
			if (mmReadyToLoadEvent != null)
				mmReadyToLoadEvent(level, netMode);
			if (EventLoadingMultiplayerLevel != null)
				EventLoadingMultiplayerLevel();
		}
	}
}
