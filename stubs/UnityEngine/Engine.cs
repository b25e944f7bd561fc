// Stand-in for Unity's player loop: live objects, messages by reflection, coroutines, triggers, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int since;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class AsyncOperation { }

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> built = new List<GameObject>();
		internal static HashSet<long> overlaps = new HashSet<long>();
		internal static bool building;
		internal static int pendingScene = -1;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static void Clear()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); scenes.Clear(); built.Clear(); overlaps.Clear();
			building = false; pendingScene = -1;
		}

		internal static void Register(GameObject go)
		{
			go.live = true;
			objects.Add(go);
			if (building) built.Add(go);
		}

		internal static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (var t in go.transform.children) Collect(t.gameObject, into);
		}

		internal static MethodInfo Method(Type t, string name, int argc)
		{
			if (methods.TryGetValue((t, name, argc), out var m)) return m;
			for (var ty = t; m == null && ty != null && ty != typeof(MonoBehaviour); ty = ty.BaseType)
				foreach (var c in ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length == argc) { m = c; break; }
			return methods[(t, name, argc)] = m;
		}

		internal static void Send(Component c, string message, object arg = null)
		{
			if (!(c is MonoBehaviour mb)) return;
			MethodInfo m = Method(c.GetType(), message, arg == null ? 0 : 1);
			if (m == null) return;
			try
			{
				if (m.Invoke(c, arg == null ? null : new[] { arg }) is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Console.WriteLine(ex.InnerException); }
		}

		internal static void RefreshComponent(Component c)
		{
			GameObject go = c.go;
			if (!go.live || building || c.destroyed) return;
			if (!c.awoken && go.activeInHierarchy) { c.awoken = true; Send(c, "Awake"); }
			bool want = c.awoken && !c.destroyed && go.activeInHierarchy && (!(c is Behaviour b) || b.isEnabled);
			if (want && !c.on) { c.on = true; Send(c, "OnEnable"); }
			else if (!want && c.on) { c.on = false; Send(c, "OnDisable"); }
		}

		internal static void Refresh(GameObject go, bool deep)
		{
			if (!go.live || building || go.destroyed) return;
			foreach (var c in go.components.ToArray()) RefreshComponent(c);
			if (!go.activeInHierarchy) StopCoroutines(co => co.owner.go == go);
			if (deep) foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject, true);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.destroyed || !mb.go.live || !mb.go.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, name = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (var co in coroutines) if (which(co)) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Console.WriteLine(ex); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.wait = top.Current;
				co.since = Time.frames;
				if (co.wait is WaitForSeconds w) co.until = Time.now + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frames <= co.since) return false;
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.now >= co.until - 1e-6;
				case WaitForEndOfFrame _: return false;
				case WWW www: www.WaitDone(); return true;
				default: return true;
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (endOfFrame ? co.wait is WaitForEndOfFrame : Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.prefab) { Debug.Log("Destroying assets is not permitted to avoid data loss."); return; }
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (var g in all) foreach (var c in g.components.ToArray()) if (c.on) { c.on = false; Send(c, "OnDisable"); }
				foreach (var g in all) foreach (var c in g.components.ToArray()) if (c.awoken) Send(c, "OnDestroy");
				foreach (var g in all)
				{
					g.destroyed = true;
					foreach (var c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parentT?.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				if (c.on) { c.on = false; Send(c, "OnDisable"); }
				if (c.awoken) Send(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				var due = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in due) DestroyNow(o);
			}
		}

		internal static void LoadScene(int index)
		{
			pendingScene = -1;
			if (!scenes.TryGetValue(index, out var builder))
			{
				Debug.Log("Scene '" + index + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.kept) DestroyNow(go);
			destroyQueue.RemoveAll(o => o.destroyed);
			building = true;
			built.Clear();
			try { builder(); }
			finally { building = false; }
			foreach (var go in built.ToArray()) Refresh(go, false);
			built.Clear();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects) foreach (var c in go.components) if (c is MonoBehaviour m) list.Add(m);
			return list;
		}

		static void CheckTriggers()
		{
			var cols = new List<Collider>();
			var pos = new List<Vector3>();
			foreach (var go in objects)
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is Collider k && k.isEnabled) { cols.Add(k); pos.Add(k.transform.position); }
			var now = new HashSet<long>();
			var fresh = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (cols[i].go == cols[j].go || Vector3.Distance(pos[i], pos[j]) > cols[i].radius + cols[j].radius) continue;
					long key = ((long)Math.Min(cols[i].id, cols[j].id) << 32) | (uint)Math.Max(cols[i].id, cols[j].id);
					now.Add(key);
					if (!overlaps.Contains(key)) fresh.Add((cols[i], cols[j]));
				}
			overlaps = now;
			foreach (var (a, b) in fresh)
			{
				TriggerEnter(a.go, b);
				TriggerEnter(b.go, a);
			}
		}

		static void TriggerEnter(GameObject go, Collider other)
		{
			if (go.destroyed || other.destroyed) return;
			foreach (var c in go.components.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnTriggerEnter", other);
		}

		static void RunStarts()
		{
			foreach (var mb in Behaviours()) if (mb.on && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
		}

		internal static void Frame()
		{
			if (pendingScene >= 0) LoadScene(pendingScene);
			Input.BeginFrame();
			RunStarts();
			foreach (var mb in Behaviours()) if (mb.on && mb.started && !mb.destroyed) Send(mb, "Update");
			StepCoroutines(false);
			foreach (var mb in Behaviours()) if (mb.on && mb.started && !mb.destroyed) Send(mb, "LateUpdate");
			RunStarts();
			CheckTriggers();
			StepCoroutines(true);
			ProcessDestroys();
			Time.Advance();
		}
	}
}
