// Test helper: a fresh game for each test (the game's statics as at start, a new PlayerPrefs file) and the stand-in server in this process.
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
	public StringWriter output = new StringWriter();

	public Play(bool network = true, int news = 0)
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
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		if (network) { server = new GameServer.Server(GameServer.Server.FreePort(), news); server.Start(); }
	}

	public string Url { get { return server != null ? server.Url : "http://127.0.0.1:9/"; } }

	public void Boot() { Scenes.Boot(Url); Engine.Frame(); }

	// Runs typed lines as the Player does and returns what they showed.
	public string Do(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string l in lines) Commands.Run(l, output);
		return output.ToString();
	}

	public void Dispose()
	{
		if (server != null) server.Stop();
		File.Delete(prefs);
	}
}
