// Stand-in for the gameplay framework's match-server client (talks to stubs/MatchServer's line protocol).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace RR_GameplayFramework
{
	/// <summary>
	/// Connects at once to the match server at the host named by the environment setting SMARTFOX_HOST (default
	/// 127.0.0.1) and the given port; the host the caller names is not used. A background thread reads the server's
	/// lines into a queue; a hidden object's Update hands them out on the main thread. RRWorldInfo.HasNetworkConnected
	/// follows the connection. When a match is found the listening screen loads the course. Only one client is live at a time: a new one
	/// closes the previous one quietly.
	/// </summary>
	public class RRSmartfoxInterface : RRMultiplayerInterface
	{
		const string HOST_VARIABLE = "SMARTFOX_HOST";
		const string DEFAULT_HOST = "127.0.0.1";
		const int ANSWER_WAIT_MS = 2000;

		/// <summary>One socket and its reader; lines from a connection that is no longer current are dropped.</summary>
		class Connection
		{
			public TcpClient tcp;
			public StreamWriter writer;
		}

		/// <summary>The hidden object's component that hands the queued lines out each frame.</summary>
		public class Dispatcher : MonoBehaviour
		{
			public RRSmartfoxInterface owner;

			void Update()
			{
				owner.Dispatch();
			}
		}

		static RRSmartfoxInterface s_current;

		readonly string m_host;
		readonly int m_port;
		readonly string m_zone;
		readonly BlockingCollection<Tuple<Connection, string>> m_inbox = new BlockingCollection<Tuple<Connection, string>>();
		readonly GameObject m_dispatcherGO;
		Connection m_connection;
		bool m_connected;
		int m_userCount;
		string m_pendingRequest;
		// Answers the server owes: to the connection attempt, LOGIN (USERS), HOST or JOIN (WAIT or LOAD).
		int m_awaiting;

		public RRSmartfoxInterface(string host, int port, string zone)
		{
			if (s_current != null)
			{
				s_current.Close();
			}
			s_current = this;

			m_host = Environment.GetEnvironmentVariable(HOST_VARIABLE);
			if (string.IsNullOrEmpty(m_host))
			{
				m_host = DEFAULT_HOST;
			}
			m_port = port;
			m_zone = zone;

			m_dispatcherGO = new GameObject("RRSmartfoxInterface");
			UnityEngine.Object.DontDestroyOnLoad(m_dispatcherGO);
			m_dispatcherGO.AddComponent<Dispatcher>().owner = this;

			Connect();
		}

		public override int UserCount()
		{
			return m_userCount;
		}

		public override void HostGame(string roomName, int gameMode, bool isPrivate)
		{
			Request("HOST\t" + roomName + "\t" + gameMode + "\t" + (isPrivate ? 1 : 0));
		}

		public override void MatchmakeJoinGame(string roomName, int gameMode, bool isPrivate, string hostName)
		{
			Request("JOIN\t" + roomName + "\t" + gameMode + "\t" + (isPrivate ? 1 : 0) + "\t" + hostName);
		}

		/// <summary>
		/// Closes the connection; when it was up, EventNetworkDisconnected fires at once.
		/// </summary>
		public override void Disconnect()
		{
			bool wasConnected = m_connected;
			Drop();
			if (wasConnected)
			{
				RaiseNetworkDisconnected();
			}
		}

		/// <summary>Sends the request now, or once connected (connecting again if the connection is gone).</summary>
		void Request(string line)
		{
			if (m_connected)
			{
				Send(line);
				return;
			}
			m_pendingRequest = line;
			if (m_connection == null)
			{
				Connect();
			}
		}

		void Connect()
		{
			Connection connection = new Connection();
			m_connection = connection;
			m_awaiting = 1;
			Thread thread = new Thread(() => Read(connection));
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>Background thread: connects, then queues every line until the connection ends.</summary>
		void Read(Connection connection)
		{
			try
			{
				connection.tcp = new TcpClient(m_host, m_port);
				connection.writer = new StreamWriter(connection.tcp.GetStream(), new UTF8Encoding(false));
				connection.writer.NewLine = "\n";
				connection.writer.AutoFlush = true;
				m_inbox.Add(Tuple.Create(connection, "CONNECTED"));
				StreamReader reader = new StreamReader(connection.tcp.GetStream(), Encoding.UTF8);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					m_inbox.Add(Tuple.Create(connection, line));
				}
			}
			catch (Exception)
			{
			}
			m_inbox.Add(Tuple.Create(connection, "CLOSED"));
		}

		/// <summary>
		/// Main thread, every frame: acts on what the server said. While an answer is owed it is waited for (a moment
		/// at most), so the frame after a request sees the answer whatever the speed of the game's clock.
		/// </summary>
		void Dispatch()
		{
			Tuple<Connection, string> item;
			while (m_inbox.TryTake(out item, m_awaiting > 0 ? ANSWER_WAIT_MS : 0))
			{
				if (item.Item1 != m_connection)
				{
					// A connection given up while it was still being made may have come up since.
					if (item.Item1.tcp != null)
					{
						item.Item1.tcp.Close();
					}
					continue;
				}
				string[] message = item.Item2.Split('\t');
				if (m_awaiting > 0)
				{
					m_awaiting--;
				}
				switch (message[0])
				{
					case "CONNECTED":
						m_connected = true;
						RRWorldInfo.Instance.HasNetworkConnected = true;
						Send("LOGIN\t" + m_zone + "\t" + PlayerName());
						RaiseNetworkConnected();
						if (m_pendingRequest != null)
						{
							Send(m_pendingRequest);
							m_pendingRequest = null;
						}
						break;
					case "CLOSED":
						if (m_connected)
						{
							Disconnect();
						}
						else
						{
							Debug.Log("match server: no connection to " + m_host + ":" + m_port);
							Drop();
						}
						break;
					case "USERS":
						m_userCount = int.Parse(message[1]);
						break;
					case "LOAD":
						eNetworkMode netMode = message[2] == "Server" ? eNetworkMode.Server : eNetworkMode.Client;
						RRWorldInfo.Instance.NetMode = netMode;
						RaiseReadyToLoad(message[1], netMode);
						break;
				}
			}
		}

		void Send(string line)
		{
			try
			{
				m_connection.writer.WriteLine(line);
				m_awaiting++;
			}
			catch (Exception)
			{
			}
		}

		void Drop()
		{
			if (m_connection != null && m_connection.tcp != null)
			{
				m_connection.tcp.Close();
			}
			m_connection = null;
			m_connected = false;
			m_awaiting = 0;
			RRWorldInfo.Instance.HasNetworkConnected = false;
			m_userCount = 0;
			m_pendingRequest = null;
		}

		/// <summary>Replaced by a newer client: closes without events and removes the hidden object.</summary>
		void Close()
		{
			Drop();
			UnityEngine.Object.Destroy(m_dispatcherGO);
		}

		static string PlayerName()
		{
			return RRWorldInfo.Instance.GetMainPlayer().Name;
		}
	}
}
