// The host's part of the start: typed lines stand in for the touch screen and for looking at it.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Commands
{
	// After a press the game is given this long to answer it (a button's click sound plays before its action).
	const float Settle = 0.5f;

	// The n-th (from 1, in the order they were made) active object of that name or '/' path, as GameObject.Find finds the first.
	static GameObject Named(string name, int n = 1)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			string path = "";
			for (Transform p = t; p != null; p = p.parent) path = "/" + p.name + path;
			if ((name.StartsWith("/") ? path == name : path.EndsWith("/" + name)) && --n == 0) return t.gameObject;
		}
		throw new ArgumentException("no active object " + name);
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Press(Vector3 at, Vector3 move, int frames)
	{
		Engine.mousePosition = at;
		Engine.mouseDown = true;
		for (int i = 1; i <= frames && !Engine.quit; i++)
		{
			Engine.Frame();
			Engine.mousePosition = at + move * ((float)i / frames);
		}
		Engine.mouseDown = false;
		Engine.Run(Settle);
	}

	// Runs one typed line; what it shows goes to output.
	public static void Run(string line, TextWriter output)
	{
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		switch (a[0])
		{
			case "touch": Press(Camera.main.WorldToScreenPoint(Named(a[1], a.Length > 2 ? int.Parse(a[2]) : 1).transform.position), Vector3.zero, 3); break;
			case "drag": Press(Camera.main.WorldToScreenPoint(Named(a[1]).transform.position), new Vector3(F(a[2]), F(a[3]), 0), 10); break;
			case "key":
				Engine.keys.Add(KeyCode.Escape);
				for (int i = 0; i < 3; i++) Engine.Frame();
				Engine.keys.Clear();
				Engine.Run(Settle);
				break;
			case "wait": Engine.Run(F(a[1])); break;
			case "move": Named(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); break;
			case "texts":
				foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
					if (t.renderer == null || t.renderer.enabled) output.WriteLine(t.name + ": " + t.text.Replace("\n", " "));
				foreach (EasyFontTextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(EasyFontTextMesh)))
					if (t.renderer == null || t.renderer.enabled) output.WriteLine(t.name + ": " + t.Text.Replace("\n", " "));
				break;
			case "scene": output.WriteLine(Application.loadedLevelName); break;
			case "load": Application.LoadLevel(a[1]); Engine.Frame(); break;
			case "quit": Engine.quit = true; break;
			default: output.WriteLine("unknown command " + a[0]); break;
		}
	}
}
