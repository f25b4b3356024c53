using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and some of the scripts' fields are static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game from a fresh PlayerPrefs file and drives it through the host's commands.</summary>
static class Play
{
	public static void Start(SystemLanguage language = SystemLanguage.English, int width = 1280, int height = 720)
	{
		string previous = Environment.GetEnvironmentVariable("PLAYERPREFS");
		if (previous != null) File.Delete(previous);
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		Application.systemLanguage = language;
		Screen.width = width;
		Screen.height = height;
		Program.Start();
	}

	/// <summary>Runs the commands, one a line; returns what the last one printed.</summary>
	public static string Do(string commands)
	{
		string printed = "";
		foreach (var line in commands.Split('\n')) printed = Program.Command(line);
		return printed;
	}

	/// <summary>What the commands ask of the Binding plug-in stand-in, a line each.</summary>
	public static string Asked(string commands)
	{
		var asked = new StringWriter();
		var console = Console.Out;
		Console.SetOut(asked);
		try
		{
			Do(commands);
		}
		finally
		{
			Console.SetOut(console);
		}
		return asked.ToString();
	}

	public static GameObject Object(string name)
	{
		return Engine.Find(name);
	}

	public static string Text(string label)
	{
		return Object(label).GetComponent<UILabel>().text;
	}
}
