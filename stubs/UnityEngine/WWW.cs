// Stand-in for UnityEngine.WWW: a download. An http(s) URL is fetched with a real GET by .NET's HttpClient (the
// platform's default proxy settings apply, e.g. the http_proxy variable); a file:// URL reads the file. A coroutine
// that yields it waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		readonly string url;
		readonly Task task;
		byte[] data;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				ReadFile(new Uri(url).LocalPath);
				task = Task.CompletedTask;
			}
			else
				task = Get();
		}

		void ReadFile(string path)
		{
			try
			{
				data = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				failure = "Couldn't open file " + path;
			}
		}

		async Task Get()
		{
			try
			{
				// A client of its own, so the default proxy settings as they are now apply to this request.
				using (HttpClient client = new HttpClient())
				using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					data = body;
				}
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		bool isDone { get { return task.IsCompleted; } }

		public override bool keepWaiting { get { return !isDone; } }

		// Null when the download went well.
		public string error { get { return isDone ? failure : null; } }

		byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }

		// A clip of the downloaded WAV data: its length comes from the sample count in the file's header.
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			AudioClip clip = new AudioClip();
			clip.name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
			clip.length = WavLength(bytes);
			return clip;
		}

		static float WavLength(byte[] b)
		{
			if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
				return 0f;
			int bytesPerSecond = 0;
			for (int i = 12; i + 8 <= b.Length; )
			{
				string id = Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt " && i + 20 <= b.Length)
					bytesPerSecond = BitConverter.ToInt32(b, i + 16);
				else if (id == "data")
				{
					int available = Math.Min(size, b.Length - i - 8);
					return bytesPerSecond > 0 ? (float)available / bytesPerSecond : 0f;
				}
				i += 8 + size + (size & 1);
			}
			return 0f;
		}

		// The text made safe for a URL: UTF-8, with spaces as '+' and the rest as %xx.
		public static string EscapeURL(string s)
		{
			return System.Net.WebUtility.UrlEncode(s);
		}
	}
}
