// Stand-in for Unity's Time, Application, Screen, SystemInfo, Debug, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		const double Step = 1.0 / 30;
		internal static double now;
		internal static int frames;
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Each frame lasts a fixed 1/30 second scaled by timeScale, while Unity's deltaTime is the
		/// measured frame time.
		/// </summary>
		public static float deltaTime => (float)Step * timeScale;
		internal static void Advance() { now += Step * timeScale; frames++; }
		internal static void Reset() { now = 0; frames = 0; timeScale = 1; }
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer, tvOS }

	public static class Application
	{
		public static string persistentDataPath { get { Directory.CreateDirectory(UnityHost.DataPath); return UnityHost.DataPath; } }
		public static string dataPath => persistentDataPath;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string version => "1.0.8";
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); UnityHost.LastUrl = url; }
		/// <summary>
		/// A fixed blank image is written and superSize is ignored.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng());

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Engine.pendingScene = index;
			return new AsyncOperation();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is always 1280 by 720.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier =>
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Path.GetFullPath(UnityHost.DataPath)))).ToLowerInvariant();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
	}

	public static class Resources
	{
		internal static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

		public static Object Load(string path)
		{
			for (int i = assets.Count - 1; i >= 0; i--) if (assets[i].path == path) return assets[i].asset;
			return null;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;

		public static Object[] LoadAll(string path)
		{
			var list = new List<Object>();
			foreach (var (p, a) in assets) if (p == path || p.StartsWith(path + "/", StringComparison.Ordinal)) list.Add(a);
			return list.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}
}
