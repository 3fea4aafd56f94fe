// Drives the game the way the host program does and collects what it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using EldaDor;
using EldaDor.UI;
using RR_GameplayFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static readonly List<string> Lines = new List<string>();
	public static string Data;

	/// <summary>Starts the game afresh; the same data folder keeps the saved profile.</summary>
	public static List<string> Start(bool lite = false, string device = "phone", string data = null)
	{
		EngineHost.Reset();
		Lines.Clear();
		EngineHost.Output = Lines.Add;
		Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
		Host.Start(Data, lite, device);
		return Lines.ToList();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public static List<string> Do(params string[] commands)
	{
		int from = Lines.Count;
		foreach (string command in commands)
			Host.Command(command);
		return Lines.Skip(from).ToList();
	}

	public static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static SnowboardPlayerProfile Profile
	{
		get { return RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile; }
	}

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>Runs body with the game's score server on a free loopback port.</summary>
	public static void WithScoreServer(Action<string> body)
	{
		int port = FreePort();
		ScoreServer server = new ScoreServer(port);
		string url = ServerManager.SERVER_URL;
		server.Start();
		try
		{
			ServerManager.SERVER_URL = "http://127.0.0.1:" + port + "/";
			body(ServerManager.SERVER_URL);
		}
		finally
		{
			ServerManager.SERVER_URL = url;
			server.Stop();
		}
	}
}
