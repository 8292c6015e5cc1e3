using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Small helpers for the scene builders: plain objects, UI labels and buttons, bodies in the
/// world, and blank placeholders for the object fields a scene leaves unassigned.
/// </summary>
static class Build
{
	public static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0)
	{
		UILabel label = Make(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A UI button: a sprite with a collider of its size, a label when text is given, and a
	/// UIButtonMessage sending function to target when function is given.
	/// </summary>
	public static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string function, string text = null, int width = 160, int height = 60)
	{
		GameObject button = Make(name, parent, x, y, -1);
		UISprite sprite = button.AddComponent<UISprite>();
		sprite.width = width;
		sprite.height = height;
		button.AddComponent<BoxCollider>().size = new Vector3(width, height, 0);
		if (function != null)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
		if (text != null) Label(name + "Label", button, text);
		return button;
	}

	/// <summary>
	/// A body in the world: a sphere collider and a renderer, at a uniform scale.
	/// </summary>
	public static GameObject Body(string name, GameObject parent, float x, float y, float z, float scale = 1)
	{
		GameObject body = Make(name, parent, x, y, z);
		body.transform.localScale = Vector3.one * scale;
		body.AddComponent<SphereCollider>();
		body.AddComponent<Renderer>();
		return body;
	}

	/// <summary>
	/// Gives every script in the scene a blank object for each engine or UI field still unset,
	/// and an empty array or list for each collection; fields naming the app's own scripts, and
	/// cameras, stay as the builder left them.
	/// </summary>
	public static void FillPlaceholders()
	{
		Assembly game = typeof(MainController).Assembly;
		foreach (GameObject go in Engine.SceneObjects())
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				if (script.GetType().Assembly != game) continue;
				foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.GetValue(script) != null) continue;
					Type t = f.FieldType;
					if (t.IsArray) f.SetValue(script, Array.CreateInstance(t.GetElementType(), 0));
					else if (typeof(IList).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(script, Activator.CreateInstance(t));
					else if (t == typeof(GameObject)) f.SetValue(script, Make(f.Name, go));
					else if (t == typeof(Transform)) f.SetValue(script, Make(f.Name, go).transform);
					else if (typeof(Component).IsAssignableFrom(t) && t.Assembly != game && !t.IsAbstract && t != typeof(MonoBehaviour) && t != typeof(Camera)) f.SetValue(script, Make(f.Name, go).AddComponent(t));
				}
			}
	}
}
