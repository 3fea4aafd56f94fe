// Stand-in for Unity's WWW (engine stand-in): a real HTTP POST; isDone on the next frame.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<Tuple<byte[], string>> request;

		/// <summary>A POST of these bytes, as a url-encoded form.</summary>
		public WWW(string url, byte[] postData)
		{
			request = EngineHost.NetworkOff
				? Task.FromResult(Tuple.Create(new byte[0], "Could not resolve host"))
				: Fetch(url, FormBytes(postData));
			EngineHost.requests.Add(this);
		}

		public bool isDone { get; private set; }

		public string text { get; private set; }

		public string error { get; private set; }

		static HttpContent FormBytes(byte[] data)
		{
			ByteArrayContent content = new ByteArrayContent(data);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			return content;
		}

		static async Task<Tuple<byte[], string>> Fetch(string url, HttpContent content)
		{
			try
			{
				using (HttpResponseMessage response = await client.PostAsync(url, content).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					string failure = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					return Tuple.Create(body, failure);
				}
			}
			catch (Exception e)
			{
				return Tuple.Create(new byte[0], e.Message);
			}
		}

		/// <summary>Called by the engine at the start of the frame after the request was made.</summary>
		internal void Finish()
		{
			Tuple<byte[], string> result = request.Result;
			text = Encoding.UTF8.GetString(result.Item1);
			error = result.Item2;
			isDone = true;
		}
	}
}
