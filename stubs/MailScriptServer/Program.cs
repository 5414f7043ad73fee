// The feedback mail script stand-in as a program of its own: serves on 127.0.0.1 (port from the first argument, or a
// free one) with the secret key from the second argument (FeedbackForm.cs's "YOUR_SECRET_KEY" when none is given),
// prints the proxy address, then each request as it comes, until it is stopped.
using System;
using System.Threading;

namespace MailScript
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 0;
			string key = args.Length > 1 ? args[1] : "YOUR_SECRET_KEY";
			MailScriptServer server = new MailScriptServer(key, port);
			server.Start();
			Console.WriteLine("Mail script stand-in: set http_proxy=" + server.url);
			int shown = 0;
			while (true)
			{
				Thread.Sleep(200);
				lock (server.requests)
				{
					for (; shown < server.requests.Count; shown++)
						Console.WriteLine(server.requests[shown]);
				}
			}
		}
	}
}
