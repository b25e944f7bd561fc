/*
 * Flags on the command line set static options. Start then resets the host, registers the three
 * scene builders and loads scene 0. Main feeds each line of standard input to Execute until input
 * ends or quit is read. Execute strips comments and splits the line into words; Run then advances
 * frames, presses buttons, sends touches and keys, prints visible texts or changes the server
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using ParseStandIn;
using UnityEngine;
using UnityEngine.UI;

// Unity's part: starts the Parse stand-in, builds the scenes in code and runs frames on typed commands.
public static class Program
{
	public static string FbId = "100001", FbName = "Player One";

	public static void Main(string[] args)
	{
		string dataDir = "data";
		for (int i = 0; i < args.Length; i++)
		{
			// The value is the next argument, or empty when the flag comes last.
			string value = i + 1 < args.Length ? args[i + 1] : "";
			if (args[i] == "--plane-map") GameplayScene.PlaneMap = true;
			else if (args[i] == "--data") dataDir = value;
			else if (args[i] == "--server") ParseServer.StoreFile = Path.GetFullPath(value);
			else if (args[i] == "--spawn-version") GameplayScene.SpawnVersion = value == "1" ? SpawnControlV001.UseVersion.Version1 : SpawnControlV001.UseVersion.Version2;
			else if (args[i] == "--fb-id") FbId = value;
			else if (args[i] == "--fb-name") FbName = value;
			else if (args[i] == "--internet") ParseServer.InternetUp = value != "down";
			else if (args[i] == "--online") MainMenuScene.NetworkMode = value == "full" ? NetworkControllerV001.NetworkMode.OnlineFull : NetworkControllerV001.NetworkMode.OnlineHalf;
		}
		// Flags must be read before Start, because MainMenuScene reads NetworkMode when scene 0 is
		// built.
		Start(dataDir);
		string line;
		while ((line = Console.In.ReadLine()) != null && Execute(line, Console.Out)) { }
		ParseServer.Stop();
	}

	public static void Start(string dataDir)
	{
		UnityHost.Reset();
		UnityHost.DataPath = Path.GetFullPath(dataDir);
		FB.ProfileId = FbId;
		FB.ProfileName = FbName;
		ParseServer.Start();
		GameAssets.Register();
		UnityHost.RegisterScene(0, MainMenuScene.Build);
		UnityHost.RegisterScene(1, GameplayScene.Build);
		UnityHost.RegisterScene(2, LoadingScene.Build);
		UnityHost.LoadScene(0);
	}

	// one frame; while the game waits for the server, frames take their real 1/30 s so that answers arrive as on a device
	public static void Frame()
	{
		// A frame that took 10 ms sleeps 23 ms more; one that took 40 ms sleeps none, because
		// Math.Max keeps the wait at zero or above.
		long start = Stopwatch.GetTimestamp();
		UnityHost.Frame();
		if (NetworkControllerV001.instance != null && NetworkControllerV001.instance.Nowloading())
			Thread.Sleep(Math.Max(0, 33 - (int)Stopwatch.GetElapsedTime(start).TotalMilliseconds));
	}

	public static bool Execute(string line, TextWriter output)
	{
		// Everything after # is a comment: click PlayButton # go becomes click PlayButton.
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank and comment-only lines do nothing and keep the loop going.
		if (w.Length == 0) return true;
		try
		{
			Run(w, line, output);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
		{
			output.WriteLine("error: " + line.Trim() + ": " + e.Message);
		}
		// Returns false only for quit, which ends Main's loop; that happens even if the line
		// reported an error.
		return w[0] != "quit";
	}

	static void Run(string[] w, string line, TextWriter output)
	{
		switch (w[0])
		{
			case "frames":
				for (int i = int.Parse(w[1]); i > 0; i--) Frame();
				break;
			case "click":
				// The name is taken from the line, not the words, so a name with spaces survives:
				// click Play Button gives Play Button.
				string name = line.Trim().Substring(5).Trim();
				// If several active, on-screen objects share the name, the last enabled and
				// interactable button in UnityHost.Objects order is pressed.
				Button button = UnityHost.Objects.Where(go => go.name == name && go.activeInHierarchy && OnScreen(go))
					.Select(go => go.GetComponent<Button>()).LastOrDefault(b => b != null && b.enabled && b.interactable);
				if (button == null) output.WriteLine("error: no active button named " + name);
				else button.onClick.Invoke();
				break;
			case "touch": UnityHost.TouchDown(int.Parse(w[1]), Num(w[2]), Num(w[3])); break;
			case "move": UnityHost.TouchMove(int.Parse(w[1]), Num(w[2]), Num(w[3])); break;
			case "release": UnityHost.TouchUp(int.Parse(w[1])); break;
			case "key": UnityHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "texts":
				foreach (GameObject go in UnityHost.Objects.Where(go => go.activeInHierarchy && OnScreen(go)))
				{
					Text text = go.GetComponent<Text>();
					// Newlines are printed as backslash n so each text stays on one output line; a
					// null text prints as empty.
					if (text != null && text.enabled) output.WriteLine(go.name + ": " + (text.text ?? "").Replace("\n", "\\n"));
				}
				break;
			case "server":
				// up and down also clear maintenance; maintenance keeps the remaining words as its
				// message.
				if (w[1] == "up" || w[1] == "down")
				{
					ParseServer.Online = w[1] == "up";
					ParseServer.Maintenance = false;
				}
				else if (w[1] == "maintenance")
				{
					ParseServer.Maintenance = true;
					ParseServer.MaintenanceText = string.Join(" ", w.Skip(2));
				}
				else if (w[1] == "version") ParseServer.BundleVersion = int.Parse(w[2]);
				else output.WriteLine("error: unknown server state " + w[1]);
				break;
			case "internet": ParseServer.InternetUp = w[1] != "down"; break;
			case "friend": FB.Friends.Add(new KeyValuePair<string, string>(w[1], string.Join(" ", w.Skip(2)))); break;
			case "scene": UnityHost.LoadScene(int.Parse(w[1])); break;
			case "quit": break;
			default: output.WriteLine("error: unknown command " + w[0]); break;
		}
	}

	// on the 1280 x 720 screen: a UI element lies where its canvas, which covers the screen, places it; anything else maps 1:1
	static bool OnScreen(GameObject go)
	{
		Transform root = go.transform;
		while (root.parent != null) root = root.parent;
		Vector3 at = go.transform.position;
		// UI under a canvas root is placed relative to the screen centre, 640,360. An element 560
		// right of and 340 below the canvas lands at 1200,20.
		if (root is RectTransform) at = at - root.position + new Vector3(640, 360, 0);
		return at.x >= 0 && at.x <= 1280 && at.y >= 0 && at.y <= 720;
	}

	static float Num(string s)
	{
		// Invariant culture makes 1.5 parse the same under every locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
