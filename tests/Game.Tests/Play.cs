// Test helper: each Boot is a fresh start of the game (its statics as at start, the engine reset) on this test's PlayerPrefs file, against the stand-in server in this process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	static Dictionary<FieldInfo, object> start;
	public GameServer.Server server;
	public string prefs = Path.GetTempFileName();
	public StringWriter log = new StringWriter();
	TextWriter console = Console.Out;

	public Play(bool network = true, int news = 0)
	{
		server = new GameServer.Server(GameServer.Server.FreePort(), news);
		if (network) server.Start();
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Console.SetOut(log);
		Boot(false);
	}

	public void Boot(bool frame = true)
	{
		if (start == null)
		{
			start = new Dictionary<FieldInfo, object>();
			foreach (Assembly a in new[] { typeof(BlackBox).Assembly, typeof(AdManager).Assembly })
				foreach (Type t in a.GetTypes())
					if (!t.IsGenericTypeDefinition)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral && !f.IsInitOnly) start[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> kv in start)
			kv.Key.SetValue(null, kv.Value is System.Array ? ((System.Array)kv.Value).Clone() : kv.Value is UnityScript.Lang.Array ? new UnityScript.Lang.Array(0) : kv.Value);
		Scenes.Boot(server.Url);
		if (frame) Engine.Frame();
	}

	// Runs typed lines as the Player does and returns what they showed.
	public string Do(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string l in lines) Commands.Run(l, output);
		return output.ToString();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		server.Stop();
		File.Delete(prefs);
	}
}
