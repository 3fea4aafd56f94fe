// Stand-in for the multiplayer match server (TCP on 127.0.0.1, a line protocol of its own).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// One line a message, fields separated by tabs.
/// Client to server:
///   LOGIN zone name                  after connecting; the user is counted from then on
///   HOST room mode private(0|1)      opens a room and waits for a joiner
///   JOIN room mode private(0|1) hostName
///                                    public: a public room of that mode (mode 3 = any), same room name first;
///                                    private: the private room opened by the player named hostName
/// Server to client:
///   USERS n                          the number of logged-in users, sent to all whenever it changes
///   WAIT                             no match yet; the request stays until one comes or the client leaves
///   LOAD room Server|Client          matched: load the course (the host's room); the host is Server
/// </summary>
public class MatchServer
{
	public const int DEFAULT_PORT = 9933;
	const int ANY_MODE = 3;

	class Client
	{
		public TcpClient tcp;
		public StreamWriter writer;
		public string name;
		public bool loggedIn;
		// The pending HOST or JOIN request, or null.
		public string[] request;
	}

	readonly object m_lock = new object();
	readonly List<Client> m_clients = new List<Client>();
	readonly TcpListener m_listener;

	public MatchServer(int port)
	{
		m_listener = new TcpListener(IPAddress.Loopback, port);
	}

	/// <summary>The port listened on (useful after starting on port 0).</summary>
	public int Port
	{
		get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
	}

	public static void Main(string[] args)
	{
		MatchServer server = new MatchServer(DEFAULT_PORT);
		server.Start();
		Console.WriteLine("match server: 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts accepting on a background thread.</summary>
	public void Start()
	{
		m_listener.Start();
		Thread thread = new Thread(AcceptLoop);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		m_listener.Stop();
		lock (m_lock)
		{
			foreach (Client client in m_clients)
				client.tcp.Close();
		}
	}

	void AcceptLoop()
	{
		while (true)
		{
			TcpClient tcp;
			try
			{
				tcp = m_listener.AcceptTcpClient();
			}
			catch (Exception)
			{
				return;
			}
			Client client = new Client();
			client.tcp = tcp;
			client.writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
			client.writer.AutoFlush = true;
			client.writer.NewLine = "\n";
			lock (m_lock)
			{
				m_clients.Add(client);
			}
			Thread thread = new Thread(() => ReadLoop(client));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	void ReadLoop(Client client)
	{
		try
		{
			StreamReader reader = new StreamReader(client.tcp.GetStream(), Encoding.UTF8);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				Console.WriteLine((client.name ?? "?") + ": " + line);
				lock (m_lock)
				{
					Handle(client, line.Split('\t'));
				}
			}
		}
		catch (Exception)
		{
		}
		client.tcp.Close();
		lock (m_lock)
		{
			m_clients.Remove(client);
			if (client.loggedIn)
				SendUserCount();
		}
	}

	void Handle(Client client, string[] message)
	{
		switch (message[0])
		{
			case "LOGIN":
				client.name = message.Length > 2 ? message[2] : string.Empty;
				client.loggedIn = true;
				SendUserCount();
				break;
			case "HOST":
			case "JOIN":
				client.request = message;
				Client other = m_clients.Where(c => c != client && c.request != null).OrderByDescending(c => c.request[1] == message[1]).FirstOrDefault(c => message[0] == "HOST" ? Matches(client, c) : Matches(c, client));
				if (other == null)
				{
					Send(client, "WAIT");
					break;
				}
				Client host = message[0] == "HOST" ? client : other;
				Client joiner = host == client ? other : client;
				string room = host.request[1];
				host.request = null;
				joiner.request = null;
				Send(host, "LOAD\t" + room + "\tServer");
				Send(joiner, "LOAD\t" + room + "\tClient");
				break;
		}
	}

	/// <summary>Whether the joiner's pending request takes the host's room.</summary>
	bool Matches(Client host, Client joiner)
	{
		string[] h = host.request;
		string[] j = joiner.request;
		if (h[0] != "HOST" || j[0] != "JOIN")
			return false;
		if (j[3] == "1")
			return h[3] == "1" && string.Equals(host.name, j[4], StringComparison.OrdinalIgnoreCase);
		return h[3] == "0" && (j[2] == h[2] || j[2] == ANY_MODE.ToString());
	}

	void SendUserCount()
	{
		int count = m_clients.Count(c => c.loggedIn);
		foreach (Client client in m_clients.Where(c => c.loggedIn))
			Send(client, "USERS\t" + count);
	}

	void Send(Client client, string line)
	{
		try
		{
			client.writer.WriteLine(line);
		}
		catch (Exception)
		{
		}
	}
}
