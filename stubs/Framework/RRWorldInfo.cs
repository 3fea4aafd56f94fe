// Stand-in for the maker's gameplay framework: the world (main player, pending and last game, network interface).
using System.Reflection;
using UnityEngine;
using EldaDor;

namespace RR_GameplayFramework
{
	public class RRWorldInfo
	{
		static RRWorldInfo instance;

		/// <summary>The world, made on first use. Setting it to null gives a fresh world (tests).</summary>
		public static RRWorldInfo Instance
		{
			get
			{
				if (instance == null)
					instance = new RRWorldInfo();
				return instance;
			}
			set { instance = value; }
		}

		/// <summary>Unity's quit never runs here (the main menu's exit ends the process), so this stays false.</summary>
		public static bool ApplicationQuitting;

		RRPlayer mainPlayer;
		RRGameStartInfo pendingGame;

		public RRGameResults previousGameResults;
		/// <summary>The game-mode component of the running game (kept after it ends, for the game-over scene).</summary>
		public RRGame ActiveGamePrefab { get; private set; }
		public RRMultiplayerInterface MultiplayerInterface { get; private set; }
		public bool HasNetworkInterface { get { return MultiplayerInterface != null; } }
		/// <summary>Set by the network interface while it is connected.</summary>
		public bool HasNetworkConnected { get; set; }
		public eNetworkMode NetMode { get; set; }

		public RRPlayer GetMainPlayer()
		{
			return mainPlayer;
		}

		public void SetMainPlayer(RRPlayer player)
		{
			mainPlayer = player;
		}

		public RRGameStartInfo GetPendingGame()
		{
			return pendingGame;
		}

		public void SetPendingGame(RRGameStartInfo info)
		{
			pendingGame = info;
		}

		public void SetNetworkInterface(RRMultiplayerInterface networkInterface)
		{
			MultiplayerInterface = networkInterface;
		}

		/// <summary>Disconnects the network interface, if connected, and drops it.</summary>
		public void ClearNetworkInterface()
		{
			if (MultiplayerInterface != null && HasNetworkConnected)
				MultiplayerInterface.Disconnect();
			MultiplayerInterface = null;
			HasNetworkConnected = false;
		}

		/// <summary>Only the main player is kept here, so there are no remote players to remove.</summary>
		public void RemoveRemotePlayers() { }

		/// <summary>
		/// The host calls this after each scene load. A scene loaded while a game is pending (other
		/// than that game's game-over or quit scene) is its course: the game starts there.
		/// </summary>
		public void OnLevelLoaded(string name)
		{
			if (pendingGame == null || name == pendingGame.GameOverScene || name == pendingGame.GameQuitScene)
				return;
			StartGame();
		}

		/// <summary>Ends the pending game with these results and loads its game-over scene (the host's finish command).</summary>
		public void EndGame(RRGameResults results)
		{
			if (pendingGame == null)
			{
				Debug.LogError("EndGame: no game is pending");
				return;
			}
			previousGameResults = results;
			string gameOverScene = pendingGame.GameOverScene;
			pendingGame = null;
			Application.LoadLevel(gameOverScene);
		}

		// Creates the game-mode object (kept across scene loads until the next game starts) and
		// sends OnGameInitialize to every RRFrameworkBehaviour.
		void StartGame()
		{
			if (ActiveGamePrefab != null)
				Object.Destroy(ActiveGamePrefab.gameObject);
			GameObject gameMode = new GameObject(pendingGame.GameModePrefab);
			Object.DontDestroyOnLoad(gameMode);
			ActiveGamePrefab = gameMode.AddComponent<SnowboardGame>();

			foreach (Object found in Object.FindObjectsOfType(typeof(RRFrameworkBehaviour)))
			{
				for (System.Type type = found.GetType(); type != typeof(RRFrameworkBehaviour); type = type.BaseType)
				{
					MethodInfo method = type.GetMethod("OnGameInitialize", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
					if (method == null)
						continue;
					try
					{
						method.Invoke(found, null);
					}
					catch (TargetInvocationException e)
					{
						EngineHost.Output("log: exception: " + e.InnerException.Message);
					}
					break;
				}
			}
		}
	}
}
