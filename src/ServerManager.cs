using System;
using System.Collections;
using UnityEngine;

namespace EldaDor
{
	/// <summary>
	/// Talks to the game's score server: each call starts a job that sends its url-encoded data, and the job's callback
	/// gets the finished request on a later frame. Lives on a hidden object kept across scenes.
	/// </summary>
	public class ServerManager : MonoBehaviour
	{
		/// <summary>The score server (a test may point it at its own port on this machine).</summary>
		public static string SERVER_URL = "http://127.0.0.1:8088/";
		const string PAGE_LEADERBOARD = "leaderboard";
		const string PAGE_EMAIL = "email";

		static ServerManager s_instance;
		int m_lastJobId;

		public static ServerManager INSTANCE
		{
			get
			{
				if (!s_instance)
				{
					GameObject go = new GameObject("ServerManager");
					DontDestroyOnLoad(go);
					s_instance = go.AddComponent<ServerManager>();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// Sends a board query or a score (data from SCORE).
		/// </summary>
		public ServerJob UpdateLeaderBoard(string data, ServerResponseCallback callback)
		{
			return StartJob(PAGE_LEADERBOARD, data, callback);
		}

		/// <summary>
		/// Sends the player's e-mail addresses: data is "uuid#email#facebook email#hash#date", the hash being the one
		/// of the device id and the server key.
		/// </summary>
		public ServerJob UpdateEmail(string data, ServerResponseCallback callback)
		{
			return StartJob(PAGE_EMAIL, "data=" + Uri.EscapeDataString(data), callback);
		}

		ServerJob StartJob(string page, string data, ServerResponseCallback callback)
		{
			m_lastJobId++;
			ServerJob job = new ServerJob(m_lastJobId, callback);
			StartCoroutine(RunJob(job, SERVER_URL + page, data));
			return job;
		}

		IEnumerator RunJob(ServerJob job, string url, string data)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(data));
			while (!www.isDone)
			{
				yield return null;
			}
			job.Complete(www, (float)watch.Elapsed.TotalSeconds);
		}
	}
}
