// Stand-in for the game's server, run as a program: answers are computed from what is sent; only
// what the game calls is there. Port: the first argument, else GAME_SERVER_PORT, else 8787.
using System;
using System.Threading;

namespace game_server
{
	static class program
	{
		static void Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			server s = server.start(string.IsNullOrEmpty(port) ? 8787 : int.Parse(port));
			Console.WriteLine("game server stand-in on " + s.url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
