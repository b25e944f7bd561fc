// Stand-in for Unity's Input: touches and keys the host feeds in through UnityHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// There is no Canceled phase, which Unity's TouchPhase has.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	/// <summary>
	/// Only these keys exist, numbered from zero, so their integer values are not Unity's KeyCode
	/// values.
	/// </summary>
	public enum KeyCode { Escape, B, C, D, K, N, P, S, V, X, Z }

	public static class Input
	{
		class Finger { public int id; public Vector2 pos; public TouchPhase phase = TouchPhase.Ended; public readonly List<(TouchPhase phase, Vector2 pos)> events = new List<(TouchPhase, Vector2)>(); }

		static readonly List<Finger> fingers = new List<Finger>();
		static Touch[] current = new Touch[0];
		static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		internal static void Reset() { fingers.Clear(); current = new Touch[0]; pending.Clear(); down.Clear(); }

		internal static void Queue(int id, TouchPhase phase, Vector2 pos)
		{
			Finger f = fingers.Find(x => x.id == id);
			if (f == null) fingers.Add(f = new Finger { id = id });
			var last = f.events.Count > 0 ? f.events[f.events.Count - 1] : (f.phase, f.pos);
			if (phase != TouchPhase.Began) pos = phase == TouchPhase.Ended ? last.pos : pos;
			if (phase == TouchPhase.Moved && f.events.Count > 0 && last.phase == TouchPhase.Moved) f.events[f.events.Count - 1] = (phase, pos);
			else f.events.Add((phase, pos));
		}

		internal static void Press(KeyCode key) => pending.Add(key);

		internal static void BeginFrame()
		{
			var list = new List<Touch>();
			foreach (var f in fingers.ToArray())
			{
				if (f.events.Count > 0) { (f.phase, f.pos) = f.events[0]; f.events.RemoveAt(0); }
				else if (f.phase == TouchPhase.Ended) { fingers.Remove(f); continue; }
				else f.phase = TouchPhase.Stationary;
				list.Add(new Touch { fingerId = f.id, position = f.pos, phase = f.phase });
			}
			current = list.ToArray();
			down = pending;
			pending = new HashSet<KeyCode>();
		}

		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();
		public static Touch GetTouch(int index) => current[index];
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// An unknown key name gives false in this stub, while Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && down.Contains(k);
	}
}
