using System.Reflection;
using UnityEngine;

// Small helpers the scene builders use to lay out objects and set the fields Unity's inspector would set.
public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	public static void Set(object target, string field, object value)
	{
		FieldInfo f = null;
		for (System.Type t = target.GetType(); f == null && t != null; t = t.BaseType)
			f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
		f.SetValue(target, value);
	}

	public static object Get(object target, string field)
	{
		FieldInfo f = null;
		for (System.Type t = target.GetType(); f == null && t != null; t = t.BaseType)
			f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
		return f.GetValue(target);
	}
}
