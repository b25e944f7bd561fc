// Stand-in for Unity's Object: names, fake null, Destroy, DontDestroyOnLoad and Instantiate (deep copy of a hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = NewId();
		internal static int NewId() => ++nextId;
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) { if (!Dead(obj)) Engine.destroyQueue.Add(obj); }
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, Quaternion.identity);
	}

	internal static class Serial
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
		static readonly Type[] engineBase = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

		internal static bool IsStub(Type t) => t.Assembly == typeof(Object).Assembly;

		internal static FieldInfo[] Fields(Type t)
		{
			if (cache.TryGetValue(t, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var ty = t; ty != null && ty != typeof(object); ty = ty.BaseType)
			{
				if (Array.IndexOf(engineBase, ty) >= 0) continue;
				foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsStub(ty) || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Storable(f.FieldType)))
						list.Add(f);
			}
			return cache[t] = list.ToArray();
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		static bool Storable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			Type e = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
			if (e != null) return !e.IsArray && !IsList(e) && Storable(e);
			return (t.IsValueType && IsStub(t)) || IsSerialClass(t);
		}

		internal static bool IsSerialClass(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
			&& !t.IsAbstract && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t) && !t.IsPrimitive && !t.IsEnum;

		internal static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		internal static void Init(object o, int depth)
		{
			foreach (var f in Fields(o.GetType()))
			{
				if (IsStub(f.DeclaringType)) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (IsList(ft) || IsSerialClass(ft)) v = Create(ft);
				}
				if (v != null && !IsList(ft) && IsSerialClass(ft) && !IsStub(ft) && depth < 7) Init(v, depth + 1);
				if (v != null) f.SetValue(o, v);
			}
		}

		internal static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var m)) return m;
			Type t = v.GetType();
			if (v is Object || v is string || t.IsPrimitive || t.IsEnum || v is Delegate || depth > 10) return v;
			if (v is Array a)
			{
				if (a.Rank != 1) return v;
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (IsList(t))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) n.Add(Remap(e, map, depth + 1));
				return n;
			}
			if (t.IsValueType ? !IsStub(t) : IsSerialClass(t))
			{
				object n = t.IsValueType ? v : Create(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return v;
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			foreach (var f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map, depth));
		}
	}

	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.id = Object.NewId();
				copy.destroyed = false;
				// MemberwiseClone copies only the top-level fields, so reference fields such as a
				// Material's colour table stay shared between the copy and the original, while
				// Unity's copy is independent.
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var sources = new List<GameObject>();
			Engine.Collect(src, sources);
			foreach (var s in sources)
			{
				var n = new GameObject(s.name, false, s.transform is RectTransform) { tag = s.tag };
				n.active = s.active;
				map[s] = n;
				map[s.transform] = n.transform;
				foreach (var c in s.components)
				{
					if (c is Transform) continue;
					var k = (Component)Activator.CreateInstance(c.GetType(), true);
					k.go = n;
					n.components.Add(k);
					map[c] = k;
				}
			}
			foreach (var s in sources)
				foreach (var c in s.components)
				{
					var k = (Component)map[c];
					if (c is Behaviour b) ((Behaviour)k).isEnabled = b.isEnabled;
					if (c is Transform t)
					{
						var u = (Transform)k;
						u.localPosition = t.localPosition; u.localRotation = t.localRotation; u.localScale = t.localScale;
						if (t is RectTransform r) { ((RectTransform)u).sizeDelta = r.sizeDelta; ((RectTransform)u).pivot = r.pivot; }
						if (s != src) { u.parentT = (Transform)map[t.parentT]; u.parentT.children.Add(u); }
					}
					Serial.CopyFields(c, k, map, 0);
				}
			var root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			if (position.HasValue) { root.transform.localPosition = position.Value; root.transform.localRotation = rotation; }
			foreach (var s in sources) Engine.Register((GameObject)map[s]);
			Engine.Refresh(root, true);
			return (Object)map[original];
		}
	}
}
