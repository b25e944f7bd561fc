// Host-facing side of the Unity stand-in: scenes, resources, prefabs, frames and input driven by the host program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal const int Seed = 12345;
		public static string DataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
		public static string LastUrl { get; internal set; }

		public static void RegisterScene(int index, Action builder) => Engine.scenes[index] = builder;
		public static void RegisterResource(string path, Object asset) => Resources.assets.Add((path, asset));
		public static GameObject CreatePrefab(string name) => new GameObject(name, false, false) { prefab = true };
		public static void LoadScene(int index) => Engine.LoadScene(index);
		public static void Frame() => Engine.Frame();
		public static void TouchDown(int finger, float x, float y) => Input.Queue(finger, TouchPhase.Began, new Vector2(x, y));
		public static void TouchMove(int finger, float x, float y) => Input.Queue(finger, TouchPhase.Moved, new Vector2(x, y));
		public static void TouchUp(int finger) => Input.Queue(finger, TouchPhase.Ended, Vector2.zero);
		public static void PressKey(KeyCode key) => Input.Press(key);
		public static IEnumerable<GameObject> Objects => Engine.objects.ToArray();

		public static void Reset()
		{
			Engine.Clear();
			Resources.assets.Clear();
			Time.Reset();
			Input.Reset();
			// Random is reseeded with a fixed seed, so every reset replays one sequence; Unity
			// seeds its Random differently on each start.
			Random.rng = new System.Random(Seed);
			RenderSettings.Reset();
			LastUrl = null;
		}
	}
}
