// Stand-in for the feedback mail script (MailScript.php on the game maker's web server, which FeedbackForm.cs calls):
// a small HTTP server on 127.0.0.1. It answers both as a proxy (a request line with the full URL, as a client whose
// proxy setting points here sends it) and directly. A GET of .../MailScript.php with message, subject, email, name and
// hash, where hash is the MD5 hex of email + subject + the secret key, is a sent mail: it is answered 200. A wrong
// hash is answered 403, missing fields 400, another path 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace MailScript
{
	public class MailScriptServer : IDisposable
	{
		readonly string secretKey;
		readonly TcpListener listener;
		Thread thread;

		// Every request's target and answer status, in order.
		public readonly List<string> requests = new List<string>();

		public MailScriptServer(string secretKey, int port = 0)
		{
			this.secretKey = secretKey;
			listener = new TcpListener(IPAddress.Loopback, port);
		}

		public int port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		// The address to give as the HTTP proxy (e.g. the http_proxy variable, or HttpClient.DefaultProxy).
		public string url { get { return "http://127.0.0.1:" + port + "/"; } }

		public void Start()
		{
			listener.Start();
			thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Dispose()
		{
			listener.Stop();
		}

		void Serve()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Answer(client));
			}
		}

		void Answer(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					string requestLine = ReadHead(stream);
					string[] parts = requestLine.Split(' ');
					int status;
					string body;
					if (parts.Length < 2 || parts[0] != "GET")
					{
						status = 405;
						body = "Only GET";
					}
					else
						Handle(parts[1], out status, out body);
					lock (requests)
						requests.Add(status + " " + (parts.Length > 1 ? parts[1] : requestLine));
					byte[] content = Encoding.UTF8.GetBytes(body);
					string head = "HTTP/1.1 " + status + " " + Reason(status) + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
					byte[] headBytes = Encoding.ASCII.GetBytes(head);
					stream.Write(headBytes, 0, headBytes.Length);
					stream.Write(content, 0, content.Length);
					stream.Flush();
				}
				catch (IOException)
				{
				}
			}
		}

		// Reads up to the blank line that ends the request head; gives the request line.
		static string ReadHead(NetworkStream stream)
		{
			StringBuilder head = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				head.Append((char)b);
				if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
					break;
			}
			string text = head.ToString();
			int end = text.IndexOf("\r\n");
			return end >= 0 ? text.Substring(0, end) : text;
		}

		void Handle(string target, out int status, out string body)
		{
			// A proxy request names the whole URL; a direct one only the path.
			Uri uri = new Uri(target.StartsWith("/") ? "http://127.0.0.1" + target : target);
			if (!uri.AbsolutePath.EndsWith("/MailScript.php"))
			{
				status = 404;
				body = "Not found";
				return;
			}
			Dictionary<string, string> query = new Dictionary<string, string>();
			foreach (string pair in uri.Query.TrimStart('?').Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq >= 0 ? pair.Substring(0, eq) : pair);
				query[key] = WebUtility.UrlDecode(eq >= 0 ? pair.Substring(eq + 1) : "");
			}
			foreach (string field in new string[] { "message", "subject", "email", "name", "hash" })
			{
				if (!query.ContainsKey(field) || query[field].Length == 0)
				{
					status = 400;
					body = "Missing field: " + field;
					return;
				}
			}
			if (query["hash"] != Md5(query["email"] + query["subject"] + secretKey))
			{
				status = 403;
				body = "Invalid hash";
				return;
			}
			status = 200;
			body = "Mail sent";
		}

		static string Md5(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(s)))
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}

		static string Reason(int status)
		{
			switch (status)
			{
				case 200: return "OK";
				case 400: return "Bad Request";
				case 403: return "Forbidden";
				case 404: return "Not Found";
				default: return "Method Not Allowed";
			}
		}
	}
}
