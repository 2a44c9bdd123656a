using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

// The host's part of the engine: loads a scene (ExampleScene.cs) as Unity would, runs the player loop at the
// fixed frame time, turns typed commands into input, and prints what the player would see and hear.
public class Example
{
	const string Help = "commands, one a line:\n" +
		"  tap NAME | touch X Y | swipe X1 Y1 X2 Y2   (screen points in pixels, 0,0 bottom left)\n" +
		"  key NAME (a KeyCode: S, Escape...) | gui LABEL | set OBJECT COMPONENT.FIELD VALUE\n" +
		"  pause | resume | wait SECONDS | help | quit";

	TextWriter output;
	bool paused;
	bool quit;
	/// <summary>
	/// Starts below any credit count, so the first frame with a base game always prints the
	/// credits.
	/// </summary>
	long shownCredits = long.MinValue;
	int frame;
	string screen;
	// texts not yet settled (unchanged for half a second): a meter counting up is printed once it shows its total
	List<KeyValuePair<int, string>> texts = new List<KeyValuePair<int, string>>();
	/// <summary>
	/// One flag per entry of ExampleScene.reelSets, added as sets appear; true while any reel of
	/// the set is not ready to spin.
	/// </summary>
	List<bool> spinning = new List<bool>();
	HashSet<string> achievementsShown = new HashSet<string>();

	public static int Main(string[] args)
	{
		if (args.Length == 3 && args[0] == "adserver")
		{
			AdServer server = AdServer.Start(args[1], int.Parse(args[2]));
			Console.WriteLine("ad server: " + args[1] + " on http://127.0.0.1:" + args[2] + "/ (Enter stops it)");
			Console.ReadLine();
			server.Stop();
			return 0;
		}
		Run(args, Console.In, Console.Out, Console.IsInputRedirected);
		return 0;
	}

	// Runs a scene ("prototype" or the game) on the given commands until quit or the end of input.
	public static void Run(string[] args, TextReader input, TextWriter output, bool echo)
	{
		Example host = new Example();
		host.output = output;
		Action<string> print = host.Print;
		// Player.Recorded is static, so the handler is removed in the finally; otherwise a later
		// Run would also print to this writer.
		Player.Recorded += print;
		try
		{
			Player.Reset();
			if (args.Length > 0 && args[0] == "prototype")
			{
				Application.isEditor = true;
				Player.LoadScene(ExampleScene.BuildPrototype);
			}
			else
			{
				Player.LoadScene(ExampleScene.BuildMain);
			}
			// One frame before any command, so the first screen and credits are printed.
			host.Frame();
			if (Application.isEditor)
			{
				Player.DrawGizmos();
				foreach (var g in Gizmos.drawn)
				{
					output.WriteLine("gizmo: wire cube at " + g.center.x + "," + g.center.y + " size " + g.size.x + "x" + g.size.y);
				}
			}
			string line;
			while (!host.quit && (line = input.ReadLine()) != null)
			{
				if (echo)
				{
					output.WriteLine("> " + line);
				}
				host.Do(line);
			}
			// int.MaxValue flushes every text still waiting, settled or not.
			host.PrintTexts(int.MaxValue);
			Player.ApplicationQuit();
		}
		finally
		{
			Player.Recorded -= print;
		}
	}

	void Print(string record)
	{
		// Keeps each record on one output line.
		record = record.Replace("\n", "\\n");
		if (record.StartsWith("text: "))
		{
			// The key is "text: NAME" up to the next ": ", e.g. "text: WinText: 50" gives "text:
			// WinText". The search starts at 6 to skip the prefix's own ": ".
			string name = record.Substring(0, record.IndexOf(": ", 6));
			// A newer value replaces the waiting one and restarts its half second.
			texts.RemoveAll(t => t.Value.StartsWith(name + ": "));
			texts.Add(new KeyValuePair<int, string>(frame, record));
			return;
		}
		output.WriteLine(record);
		// Application.Quit: the player ends after this frame
		quit = quit || record == "quit";
	}

	void Do(string line)
	{
		// A null separator splits on any whitespace.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return;
		}
		if (paused && w[0] != "resume" && w[0] != "quit" && w[0] != "help")
		{
			output.WriteLine("paused: resume first");
			return;
		}
		try
		{
			switch (w[0])
			{
			case "tap": Tap(Rest(line, 1)); break;
			case "touch": Touch(new Vector2(Num(w[1]), Num(w[2]))); break;
			case "swipe": Swipe(new Vector3(Num(w[1]), Num(w[2]), 0), new Vector3(Num(w[3]), Num(w[4]), 0)); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "gui": GUI.Click(Rest(line, 1)); Frame(); break;
			case "set": Set(w[1], w[2], Rest(line, 3)); break;
			case "pause": paused = true; Player.ApplicationPause(true); break;
			case "resume": paused = false; Player.ApplicationPause(false); break;
			case "wait": Wait(Num(w[1])); break;
			case "help": output.WriteLine(Help); break;
			case "quit": quit = true; break;
			default: output.WriteLine("unknown command: " + w[0] + " (help lists them)"); break;
			}
		}
		catch (ArgumentException e)
		{
			// The message is readable: no object of that name, or a name Enum.Parse does not know.
			output.WriteLine(e.Message);
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException || e is OverflowException)
		{
			// Too few words, unparsable numbers and bad casts end here.
			output.WriteLine("bad command: " + line + " (help lists them)");
		}
	}

	/// <summary>
	/// The line after its first `words` words, inner spaces kept: Rest("set Reel0
	/// ReelGameObject.symbolHeight 140", 3) gives "140". It throws FormatException when nothing is
	/// left, which Do reports as a bad command.
	/// </summary>
	static string Rest(string line, int words)
	{
		string rest = line.Trim();
		for (int i = 0; i < words; i++)
		{
			int space = rest.IndexOf(' ');
			rest = space < 0 ? string.Empty : rest.Substring(space + 1).TrimStart();
		}
		if (rest.Length == 0)
		{
			throw new FormatException();
		}
		return rest;
	}

	static float Num(string s)
	{
		// Invariant culture, so "1.5" parses the same in any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// One frame of the player loop, then what changed: texts, the screen (enabled cameras), credits, achievements shown, landed reels.
	void Frame()
	{
		frame++;
		// one frame, giving a web request in flight up to a frame of real time, as the player's clock would
		Player.RunUntil(() => false, Player.frameTime);
		// Prints texts unchanged for half a second of frames. At a frame time of 1/30 s that means
		// 15 or more frames back.
		PrintTexts(frame - (int)(0.5f / Player.frameTime));
		string shown = string.Join(" + ", Array.ConvertAll(Camera.allCameras, c => c.name));
		if (shown != screen)
		{
			screen = shown;
			output.WriteLine("screen: " + shown);
		}
		// UnityEngine.Object's bool test; baseGame is null in the prototype.
		if (ExampleScene.baseGame && ExampleScene.baseGame.credits != shownCredits)
		{
			shownCredits = ExampleScene.baseGame.credits;
			output.WriteLine("credits: " + shownCredits);
		}
		if (ExampleScene.baseGame)
		{
			foreach (SpriteGameObject sgo in ExampleScene.baseGame.menuScreen.gameCenter.achievementArr)
			{
				// Add is false for a name printed before, so an achievement is printed once even
				// if it is hidden and shown again.
				if (sgo.gameObject.activeSelf && achievementsShown.Add(sgo.name))
				{
					output.WriteLine("achievement: " + sgo.name);
				}
			}
		}
		for (int i = 0; i < ExampleScene.reelSets.Count; i++)
		{
			if (spinning.Count <= i)
			{
				spinning.Add(false);
			}
			bool ready = true;
			foreach (ReelGameObject rgo in ExampleScene.reelSets[i].Value)
			{
				ready = ready && rgo.ReadyToSpin();
			}
			// A set is printed once, in the frame all its reels are ready again after one was not,
			// and only if its camera is enabled.
			if (!ready)
			{
				spinning[i] = true;
			}
			else if (spinning[i])
			{
				spinning[i] = false;
				if (ExampleScene.reelSets[i].Key.enabled)
				{
					PrintReels(ExampleScene.reelSets[i].Value);
				}
			}
		}
	}

	// The texts last changed in the given frame or before.
	void PrintTexts(int lastFrame)
	{
		foreach (KeyValuePair<int, string> t in texts.FindAll(t => t.Key <= lastFrame))
		{
			output.WriteLine(t.Value);
			texts.Remove(t);
		}
	}

	// The window's top row is the reel's row -1.
	void PrintReels(ReelGameObject[] reels)
	{
		string[] rows = { "top:   ", "middle:", "bottom:" };
		for (int row = -1; row <= 1; row++)
		{
			string s = "reels " + rows[row + 1];
			foreach (ReelGameObject rgo in reels)
			{
				// Row -1..1 maps to rows[0..2]. Names are padded to 3 to keep the columns aligned.
				s += " " + rgo.GetGameObjectAtIndex(row, string.Empty).name.PadRight(3);
			}
			output.WriteLine(s.TrimEnd());
		}
	}

	void Wait(float seconds)
	{
		// Rounded to whole frames; stops early once quit is set.
		int frames = (int)Math.Round(seconds / Player.frameTime);
		for (int i = 0; i < frames && !quit; i++)
		{
			Frame();
		}
	}

	static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (UnityEngine.Object o in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			GameObject go = (GameObject)o;
			// FindObjectsOfTypeAll includes inactive objects. The first match is kept unless an
			// object of that name is active in the hierarchy; then the last active one wins.
			if (go.name == name && (found == null || go.activeInHierarchy))
			{
				found = go;
			}
		}
		if (found == null)
		{
			throw new ArgumentException("no object named " + name);
		}
		return found;
	}

	// A touch at the object's place (its mesh's centre) on the screen of the enabled camera that shows it.
	void Tap(string name)
	{
		GameObject go = Find(name);
		Vector3 at = go.transform.position;
		MeshFilter mf = go.GetComponent<MeshFilter>();
		// The average of the vertices. A centred quad averages to zero, so the tap lands on the
		// position itself.
		if (mf && mf.mesh.vertexCount > 0)
		{
			Vector3 sum = Vector3.zero;
			foreach (Vector3 v in mf.mesh.vertices)
			{
				sum += v;
			}
			// the mesh's centre, scaled as the object is (the stand-in turns nothing)
			Vector3 centre = sum * (1.0f / mf.mesh.vertexCount);
			centre.Scale(go.transform.lossyScale);
			at += centre;
		}
		foreach (Camera cam in Camera.allCameras)
		{
			Vector3 p = cam.WorldToScreenPoint(at);
			// The first enabled camera that puts the point on the screen, edges included, takes
			// the touch.
			if (p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height)
			{
				Touch(new Vector2(p.x, p.y));
				return;
			}
		}
		output.WriteLine(name + " is not on screen");
	}

	// Began in one frame, Ended in the next, then no touch.
	void Touch(Vector2 p)
	{
		Input.AddTouch(p, TouchPhase.Began);
		Frame();
		Input.AddTouch(p, TouchPhase.Ended);
		Frame();
		// A frame with no touch added, so a following touch begins fresh.
		Frame();
	}

	// The mouse held down from one point to the other over a few frames, then released.
	void Swipe(Vector3 from, Vector3 to)
	{
		// Six positions with the button held, from at i = 0 to to at i = 5. The release comes at
		// to in a seventh frame.
		for (int i = 0; i <= 5; i++)
		{
			Input.SetMouse(from + (to - from) * (i / 5.0f), true);
			Frame();
		}
		Input.SetMouse(to, false);
		Frame();
	}

	void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Frame();
		Input.SetKey(key, false);
		Frame();
	}

	// As the inspector does: a public field of a component (or of a class it derives from) by reflection.
	void Set(string objectName, string componentField, string value)
	{
		string[] cf = componentField.Split('.');
		foreach (Component c in Find(objectName).GetComponents<Component>())
		{
			// GetField also finds public fields declared on base classes. The loop matches
			// COMPONENT against the component's type or any base type name, so "MonoBehaviour.x"
			// matches any script with a public x.
			FieldInfo f = c.GetType().GetField(cf[1], BindingFlags.Public | BindingFlags.Instance);
			for (Type t = c.GetType(); t != null && f != null; t = t.BaseType)
			{
				if (t.Name == cf[0])
				{
					Type ft = f.FieldType;
					// Enums are parsed by name ignoring case, int[] as a comma list like "1,2,3",
					// and all else by Convert.ChangeType in invariant culture.
					object v = ft.IsEnum ? Enum.Parse(ft, value, true)
						: ft == typeof(int[]) ? Array.ConvertAll(value.Split(','), int.Parse)
						: Convert.ChangeType(value, ft, CultureInfo.InvariantCulture);
					f.SetValue(c, v);
					// Only the first matching component is set.
					return;
				}
			}
		}
		output.WriteLine(objectName + " has no " + componentField);
	}
}
