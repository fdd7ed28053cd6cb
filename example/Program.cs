// The host's part of the game: registers the scenes, loads Root (or the scene named as the
// argument, played alone) and runs frames, reading commands from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

Scenes.Register();
Player.Play(args.Length > 0 ? args[0] : "Root");
// The loop also ends when standard input runs out, and each command finishes before the next line
// is read.
for(string line; Application.isPlaying && (line = Console.ReadLine()) != null;)
{
	// Splitting into at most two parts keeps the rest of the line as one argument: "mouse 10 20"
	// gives the command mouse and the argument "10 20", which is split again below.
	string[] words = line.Trim().Split(' ', 2);
	string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
	GameObject target;
	switch(words[0])
	{
		case "wait":
			// The invariant culture makes "0.5" parse the same way under any locale.
			Player.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "key":
			// The key is down for exactly one frame and then released, whereas hold and release
			// change the key without running a frame.
			Input.SetKey(Enum.Parse<KeyCode>(arg, true), true);
			Player.Frame();
			Input.SetKey(Enum.Parse<KeyCode>(arg, true), false);
			break;
		case "hold":
		case "release":
			Input.SetKey(Enum.Parse<KeyCode>(arg, true), words[0] == "hold");
			break;
		case "wheel":
			Input.mouseScrollDelta = new Vector2(0, float.Parse(arg, CultureInfo.InvariantCulture));
			Player.Frame();
			break;
		case "mouse":
			string[] xy = arg.Split(' ');
			Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
			break;
		case "click":
		case "select":
			// GameObject.Find skips inactive objects, so a hidden target gets the message below.
			target = GameObject.Find(arg);
			if(target == null)
			{
				Console.WriteLine("no active object at " + arg);
				break;
			}
			if(words[0] == "click") target.GetComponent<Button>().onClick.Invoke();
			else EventSystem.current.SetSelectedGameObject(target);
			Player.Frame();
			break;
		case "show":
			Console.Write(Player.Dump());
			break;
		case "quit":
			return;
		case "":
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
	}
}
