using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// Unity's part: starts the Parse stand-in, builds the scenes in code and runs frames on typed commands.
public static class Program
{
	public static string FbId = "100001", FbName = "Player One";

	public static void Main(string[] args)
	{
		string dataDir = "data";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") dataDir = args[i + 1];
			else if (args[i] == "--fb-id") FbId = args[i + 1];
			else if (args[i] == "--fb-name") FbName = args[i + 1];
			else if (args[i] == "--internet") ParseStandIn.ParseServer.InternetUp = args[i + 1] != "down";
			else if (args[i] == "--online") MainMenuScene.NetworkMode = args[i + 1] == "full" ? NetworkControllerV001.NetworkMode.OnlineFull : NetworkControllerV001.NetworkMode.OnlineHalf;
		}
		Start(dataDir);
		string line;
		while ((line = Console.In.ReadLine()) != null && Execute(line, Console.Out)) { }
		ParseStandIn.ParseServer.Stop();
	}

	public static void Start(string dataDir)
	{
		UnityHost.Reset();
		UnityHost.DataPath = Path.GetFullPath(dataDir);
		FB.ProfileId = FbId;
		FB.ProfileName = FbName;
		ParseStandIn.ParseServer.Start();
		GameAssets.Register();
		UnityHost.RegisterScene(0, MainMenuScene.Build);
		UnityHost.RegisterScene(1, GameplayScene.Build);
		UnityHost.RegisterScene(2, LoadingScene.Build);
		UnityHost.LoadScene(0);
	}

	// one frame; while the game waits for the server, frames take their real 1/30 s so that answers arrive as on a device
	public static void Frame()
	{
		long start = Stopwatch.GetTimestamp();
		UnityHost.Frame();
		if (NetworkControllerV001.instance != null && NetworkControllerV001.instance.Nowloading())
			Thread.Sleep(Math.Max(0, 33 - (int)Stopwatch.GetElapsedTime(start).TotalMilliseconds));
	}

	public static bool Execute(string line, TextWriter output)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			Run(w, line, output);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
		{
			output.WriteLine("error: " + line.Trim() + ": " + e.Message);
		}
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
				string name = line.Trim().Substring(5).Trim();
				Button button = UnityHost.Objects.Where(go => go.name == name && go.activeInHierarchy)
					.Select(go => go.GetComponent<Button>()).LastOrDefault(b => b != null && b.enabled && b.interactable);
				if (button == null) output.WriteLine("error: no active button named " + name);
				else button.onClick.Invoke();
				break;
			case "touch": UnityHost.TouchDown(int.Parse(w[1]), Num(w[2]), Num(w[3])); break;
			case "move": UnityHost.TouchMove(int.Parse(w[1]), Num(w[2]), Num(w[3])); break;
			case "release": UnityHost.TouchUp(int.Parse(w[1])); break;
			case "key": UnityHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "texts":
				foreach (GameObject go in UnityHost.Objects.Where(go => go.activeInHierarchy))
				{
					Text text = go.GetComponent<Text>();
					if (text != null && text.enabled) output.WriteLine(go.name + ": " + (text.text ?? "").Replace("\n", "\\n"));
				}
				break;
			case "scene": UnityHost.LoadScene(int.Parse(w[1])); break;
			case "quit": break;
			default: output.WriteLine("error: unknown command " + w[0]); break;
		}
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
