// The start: plays the game as the phone would, against the server given with --server, reading typed touches from standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string server = "http://127.0.0.1:8080/";
		string market = null;
		for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--server") server = args[i + 1]; else if (args[i] == "--market") market = args[i + 1];
		Scenes.Boot(server);
		if (market != null) Scenes.Market((SelectMarket)Enum.Parse(typeof(SelectMarket), market));
		UnityEngine.Engine.Frame();
		string line;
		while (!UnityEngine.Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Commands.Run(line, Console.Out); }
			catch (Exception e) { Console.WriteLine(e.Message); }
		}
		return 0;
	}
}
