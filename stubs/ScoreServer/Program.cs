// Stand-in for the game's leaderboard server (HTTP on 127.0.0.1, scores kept in memory).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

/// <summary>
/// Requests, as the game's ServerManager sends them (fields in the query string or as a url-encoded body):
///   /leaderboard  action=get  board name device                               → {"rank":"N","payload":[…]} best first
///   /leaderboard  action=post board name device score combo career char_name date → the same answer for that board
///                 (a post fills the course board, BESTCOMBO and CAREER; one entry per device, its best kept)
///   /email        data=uuid#email#fbemail#hash#date                           → OK
/// </summary>
public class ScoreServer
{
	public const int DEFAULT_PORT = 8088;
	const int MAX_ROWS = 40;

	class Entry
	{
		public string name;
		public long score;
		public string date;
		public string char_name;
	}

	readonly Dictionary<string, Dictionary<string, Entry>> m_boards = new Dictionary<string, Dictionary<string, Entry>>();
	readonly HttpListener m_listener = new HttpListener();
	Thread m_thread;

	public ScoreServer(int port)
	{
		m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public static void Main(string[] args)
	{
		ScoreServer server = new ScoreServer(DEFAULT_PORT);
		server.Start();
		Console.WriteLine("score server: http://127.0.0.1:" + DEFAULT_PORT + "/");
		server.m_thread.Join();
	}

	/// <summary>Starts answering on a background thread.</summary>
	public void Start()
	{
		m_listener.Start();
		m_thread = new Thread(Loop);
		m_thread.IsBackground = true;
		m_thread.Start();
	}

	public void Stop()
	{
		m_listener.Close();
	}

	void Loop()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = m_listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			string answer = Answer(context.Request);
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = answer.StartsWith("{") ? "application/json" : "text/plain";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	string Answer(HttpListenerRequest request)
	{
		NameValueCollection fields = HttpUtility.ParseQueryString(request.Url.Query);
		if (request.HasEntityBody)
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
			}
		}
		Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + fields);

		switch (request.Url.AbsolutePath)
		{
			case "/leaderboard":
				string board = fields["board"] ?? string.Empty;
				string key = string.IsNullOrEmpty(fields["device"]) ? fields["name"] : fields["device"];
				if (fields["action"] == "post")
				{
					string date = fields["date"] ?? DateTime.Now.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
					Submit(board, key, fields["name"], fields["score"], date, fields["char_name"]);
					Submit("BESTCOMBO", key, fields["name"], fields["combo"], date, fields["char_name"]);
					Submit("CAREER", key, fields["name"], fields["career"], date, string.Empty);
				}
				return Board(board, key);
			case "/email":
				return "OK";
			default:
				return "unknown request";
		}
	}

	void Submit(string board, string key, string name, string score, string date, string charName)
	{
		long value;
		if (string.IsNullOrEmpty(key) || !long.TryParse(score, out value))
			return;
		Dictionary<string, Entry> entries;
		if (!m_boards.TryGetValue(board, out entries))
		{
			entries = new Dictionary<string, Entry>();
			m_boards[board] = entries;
		}
		Entry entry;
		if (!entries.TryGetValue(key, out entry))
		{
			entry = new Entry();
			entry.score = long.MinValue;
			entries[key] = entry;
		}
		entry.name = name ?? string.Empty;
		if (value > entry.score)
		{
			entry.score = value;
			entry.date = date;
			entry.char_name = charName ?? string.Empty;
		}
	}

	string Board(string board, string key)
	{
		Dictionary<string, Entry> entries;
		if (!m_boards.TryGetValue(board, out entries))
			entries = new Dictionary<string, Entry>();
		List<KeyValuePair<string, Entry>> sorted = entries.OrderByDescending(pair => pair.Value.score).ToList();
		int rank = key == null ? -1 : sorted.FindIndex(pair => pair.Key == key);

		List<Dictionary<string, string>> payload = new List<Dictionary<string, string>>();
		foreach (KeyValuePair<string, Entry> pair in sorted.Take(MAX_ROWS))
		{
			Dictionary<string, string> row = new Dictionary<string, string>();
			row["name"] = pair.Value.name;
			row["score"] = pair.Value.score.ToString();
			row["date"] = pair.Value.date;
			row["char_name"] = pair.Value.char_name;
			payload.Add(row);
		}
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["rank"] = (rank + 1).ToString();
		answer["payload"] = payload;
		return JsonSerializer.Serialize(answer);
	}
}
