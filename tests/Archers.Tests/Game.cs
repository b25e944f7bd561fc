using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host in this process on a fresh data folder and types commands as a person would.
public class Game
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "archers-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter Log = new StringWriter();

	public Game(string data = null)
	{
		if (data != null) Data = data;
		Console.SetOut(Log);
		Program.Start(Data);
	}

	public string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines) Program.Execute(line, output);
		Log.Write(output.ToString());
		return output.ToString();
	}

	public string Text(string name)
	{
		GameObject go = UnityHost.Objects.LastOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<Text>() != null);
		return go == null ? null : go.GetComponent<Text>().text;
	}

	// the result's ad shows once the server has answered, on another thread in real time: frames run until it is on screen, for at most five seconds
	public void WaitForAd()
	{
		for (int i = 0; i < 500 && Find<RectTransform>("AdsUI").localPosition.y != 0; i++)
		{
			Run("frames 1");
			Thread.Sleep(10);
		}
	}

	public bool Active(string name)
	{
		return UnityHost.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	public T Find<T>(string name) where T : Component
	{
		return UnityHost.Objects.Last(o => o.name == name).GetComponent<T>();
	}

	public string Saved(string file)
	{
		string path = Path.Combine(Data, file);
		return File.Exists(path) ? File.ReadAllText(path) : "";
	}

	public int SavedInt(string file, string element)
	{
		string xml = Saved(file);
		int start = xml.IndexOf("<" + element + ">") + element.Length + 2;
		return int.Parse(xml.Substring(start, xml.IndexOf("</" + element + ">") - start));
	}
}
