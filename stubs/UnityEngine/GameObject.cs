// Stand-in for Unity's GameObject: name, tag, active state, components and the look-ups by tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, live, prefab, kept;
		/// <summary>
		/// Any string can be assigned as a tag in this stub, while Unity throws for a tag that is
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject(string name) : this(name, true, false) { }
		internal GameObject(string name, bool register, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.go = this;
			components.Add(transform);
			if (register) Engine.Register(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this, true);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform)) MakeRect();
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			Serial.Init(c, 0);
			components.Add(c);
			Engine.RefreshComponent(c);
			return c;
		}

		void MakeRect()
		{
			Transform old = transform;
			var r = new RectTransform { go = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, parentT = old.parentT };
			r.children.AddRange(old.children);
			foreach (var ch in r.children) ch.parentT = r;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = r;
			components[components.IndexOf(old)] = r;
			transform = r;
			old.destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t && !c.destroyed) return t;
			return default;
		}

		internal Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			var objects = new List<GameObject>();
			Engine.Collect(this, objects);
			var list = new List<T>();
			foreach (var g in objects)
				if (g.activeInHierarchy)
					foreach (var c in g.components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			foreach (var g in Engine.objects) if (g.tag == tag && g.activeInHierarchy && !g.destroyed) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var g in Engine.objects) if (g.tag == tag && g.activeInHierarchy && !g.destroyed) list.Add(g);
			return list.ToArray();
		}
	}
}
