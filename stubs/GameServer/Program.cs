// Stand-in for the game's HTTP server (not the real one): starts it from the command line and runs until killed.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		// dotnet run --project stubs/GameServer -- --port 8080 [--news N]
		static void Main(string[] args)
		{
			int port = 8080, news = 0;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				if (args[i] == "--news") news = int.Parse(args[i + 1]);
			}
			Server server = new Server(port, news);
			server.Start();
			Console.WriteLine(server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
