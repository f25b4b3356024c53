// The start: hands scene 0 to the engine stand-in, loads it, then reads commands from standard input, one a
// line, and after each prints every active UILabel as "name: text" (what a player sees). The commands stand in
// for the touch screen, the back key, the physics and the UI buttons; DESIGN.md and the README list them.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		if (args.Length > 0)
		{
			var size = args[0].Split('x');
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line);
			Console.Write(Command(line));
		}
		Console.WriteLine("> quit");
		Console.Write(Command("quit"));
	}

	/// <summary>Loads scene 0 through its builder, at once.</summary>
	public static void Start()
	{
		Engine.builder = index => Scene0.Build();
		Engine.LoadLevel(0);
	}

	/// <summary>Runs one command; returns what it prints, then the active labels.</summary>
	public static string Command(string line)
	{
		var text = new StringBuilder();
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.Length > 0 ? w[0] : "")
			{
				case "wait":
					Frames(Number(w[1]) * 60);
					break;
				case "hold":
					Hold(Screen.width / 2f, Number(w[1]), Number(w[2]));
					break;
				case "press":
					Hold(Number(w[1]), Screen.height - Number(w[2]), Number(w[3]));
					break;
				case "release":
					Input.fingerOn = true;
					Input.finger.phase = TouchPhase.Ended;
					Frames(1);
					Input.fingerOn = false;
					break;
				case "key":
					Input.backKey = w[1] == "escape";
					Frames(1);
					Input.backKey = false;
					break;
				case "click":
					Find(w[1]).SendMessage(w[2]);
					Frames(1);
					break;
				case "trigger":
					Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>());
					Frames(1);
					break;
				case "collide":
					Find(w[1]).SendMessage("OnCollisionEnter", new Collision(Find(w[2])));
					Frames(1);
					break;
				case "show":
					text.Append(Show(Find(w[1])) + "\n");
					break;
				case "focus":
					Engine.Broadcast("OnApplicationFocus", false);
					Engine.Broadcast("OnApplicationFocus", true);
					break;
				case "quit":
					Engine.Broadcast("OnApplicationQuit", null);
					break;
				default:
					text.Append("unknown command; see the README\n");
					break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is MissingMethodException)
		{
			text.Append(e is IndexOutOfRangeException ? "missing argument; see the README\n" : e.Message + "\n");
		}
		return text.Append(Labels()).ToString();
	}

	/// <summary>Every active UILabel as "name: text", a line each (a line break in the text shows as \n).</summary>
	public static string Labels()
	{
		var text = new StringBuilder();
		foreach (var o in Engine.Objects)
		{
			var label = o.GetComponent<UILabel>();
			if (label && o.activeInHierarchy) text.Append(o.name + ": " + label.text.Replace("\n", "\\n") + "\n");
		}
		return text.ToString();
	}

	static void Frames(float count)
	{
		for (int i = 0; i < (int)Math.Round(count); i++) Engine.Frame();
	}

	/// <summary>A finger down at (x, y), pixels from the bottom, for that many seconds of frames.</summary>
	static void Hold(float x, float y, float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
		{
			Input.fingerOn = true;
			Input.finger = new Touch { position = new Vector2(x, y), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary };
			Engine.Frame();
		}
		Input.fingerOn = false;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		return Engine.Find(name) ?? throw new ArgumentException("no object named " + name);
	}

	static string Show(GameObject o)
	{
		var t = o.transform;
		var text = o.name + ": active " + o.activeInHierarchy + ", position " + t.position + ", euler " + t.localEulerAngles + ", scale " + t.localScale;
		var audio = o.GetComponent<AudioSource>();
		if (audio) text += string.Format(CultureInfo.InvariantCulture, ", audio {0} volume {1:0.###} playing {2}", audio.clip ? audio.clip.name : "none", audio.volume, audio.isPlaying);
		return text;
	}
}
