// Stand-in for the game's server (server_v1.request): every answer is computed from what is sent,
// kept in memory for the process's life. Only the paths the game calls are there.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace game_server
{
	public class server
	{
		public string url;
		HttpListener listener = new HttpListener();
		// device_unique_identifier -> its number, and the game_id_bundles it has sent, first seen first
		Dictionary<string, int> device_numbers = new Dictionary<string, int>();
		Dictionary<string, List<string>> device_games = new Dictionary<string, List<string>>();
		// each share: title, character_index, language; its link is /share/<index + 1>
		List<string[]> shares = new List<string[]>();

		// Port 0 picks a free port.
		public static server start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			server s = new server();
			s.url = "http://127.0.0.1:" + port;
			s.listener.Prefixes.Add(s.url + "/");
			s.listener.Start();
			new Thread(s.serve) { IsBackground = true }.Start();
			return s;
		}

		public void stop()
		{
			listener.Close();
		}

		void serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				} catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => answer(context));
			}
		}

		void answer(HttpListenerContext context)
		{
			try
			{
				NameValueCollection form = new NameValueCollection();
				if (context.Request.HttpMethod == "POST")
				{
					using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					{
						form = HttpUtility.ParseQueryString(reader.ReadToEnd());
					}
				}
				string body;
				lock (this)
				{
					body = compute(context.Request.Url.AbsolutePath, form);
				}
				if (body == null)
				{
					context.Response.StatusCode = 404;
				} else
				{
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					context.Response.ContentType = "application/json; charset=utf-8";
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				}
				context.Response.Close();
			} catch (Exception e)
			{
				Console.Error.WriteLine("game server stand-in: " + e.Message);
			}
		}

		// The answer's JSON, or null for an unknown path.
		string compute(string path, NameValueCollection form)
		{
			string device = form["device_unique_identifier"];
			string game = form["game_id_bundle"];
			if (device != null && game != null)
			{
				if (!device_games.ContainsKey(device))
				{
					device_games[device] = new List<string>();
				}
				if (!device_games[device].Contains(game))
				{
					device_games[device].Add(game);
				}
			}

			switch (path)
			{
			case "/api/UTC_time":
				DateTime now = DateTime.UtcNow;
				return JsonSerializer.Serialize(new { year = now.Year, month = now.Month, day = now.Day, hour = now.Hour, minute = now.Minute, second = now.Second });
			case "/api/device_id":
				if (string.IsNullOrEmpty(device))
				{
					return result(false, "missing field: device_unique_identifier");
				}
				if (!device_numbers.ContainsKey(device))
				{
					device_numbers[device] = device_numbers.Count + 1;
				}
				return result(true, encode64(device_numbers[device].ToString()));
			case "/api/installed_games":
				if (string.IsNullOrEmpty(device))
				{
					return result(false, "missing field: device_unique_identifier");
				}
				List<string> games = device_games.ContainsKey(device) ? device_games[device] : new List<string>();
				return result(true, encode64(string.Join("|", games)));
			case "/share/submit_content":
				foreach (string name in new string[] { "title", "character_index", "language" })
				{
					if (string.IsNullOrEmpty(form[name]))
					{
						return result(false, "missing field: " + name);
					}
				}
				shares.Add(new string[] { form["title"], form["character_index"], form["language"] });
				return result(true, url + "/share/" + shares.Count);
			}
			return null;
		}

		static string result(bool is_success, string data)
		{
			return JsonSerializer.Serialize(new { is_success = is_success, data = data });
		}

		static string encode64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}
	}
}
