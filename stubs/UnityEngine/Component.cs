// Stand-in for Unity's Component, Behaviour and MonoBehaviour (enabled state and coroutines).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, on;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag => go.tag;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() { var all = go.GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : default; }
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; Engine.RefreshComponent(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Method(GetType(), methodName, 0);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == this && c.name == methodName);
	}
}
