/*
 * Builds Unity objects for the scene builders: Obj makes a game object, UI gives it a square
 * RectTransform, and Panel, Img, Txt and Btn add one component each on top of UI. Set and Get
 * reach a named field by reflection, including non-public ones.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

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

	/// <summary>
	/// Looks for the field on the runtime type, then on each base type in turn, because GetField
	/// with NonPublic does not return private fields declared on a base class. If no type in the
	/// chain has the field, f stays null and SetValue throws a NullReferenceException.
	/// </summary>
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

	public static RectTransformList Side(RectTransform[] left, RectTransform[] right)
	{
		return new RectTransformList { leftSide = left, rightSide = right };
	}

	// UI elements: local pixels from the middle of their parent
	public static GameObject UI(string name, Transform parent, float x, float y, bool active = true, float size = 100)
	{
		// The RectTransform is added before anything else, so later components on this object sit
		// on a UI transform. Size is square: size 300 gives 300 by 300.
		GameObject go = Obj(name, parent, active);
		RectTransform rect = go.AddComponent<RectTransform>();
		rect.localPosition = new Vector3(x, y, 0);
		rect.sizeDelta = new Vector2(size, size);
		return go;
	}

	public static RectTransform Panel(string name, Transform parent, float x, float y)
	{
		GameObject go = UI(name, parent, x, y);
		go.AddComponent<MyRectLocalPosV001>();
		return go.GetComponent<RectTransform>();
	}

	public static Image Img(string name, Transform parent, float x, float y, float size = 100)
	{
		return UI(name, parent, x, y, true, size).AddComponent<Image>();
	}

	public static Text Txt(string name, Transform parent, float x, float y, string text = "")
	{
		Text t = UI(name, parent, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Listeners are added in the order given. With no calls the button has no listeners, and the
	/// caller wires it later if needed.
	/// </summary>
	public static Button Btn(string name, Transform parent, float x, float y, params UnityAction[] calls)
	{
		Button button = Img(name, parent, x, y).gameObject.AddComponent<Button>();
		foreach (UnityAction call in calls) button.onClick.AddListener(call);
		return button;
	}
}
