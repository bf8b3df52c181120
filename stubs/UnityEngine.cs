// Stand-in for the Unity engine, which can't run here: only the members this project calls. Nothing is rendered.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public string name;

	/// <summary>
	/// Sends OnDestroy at once and only deactivates the object, which stays in every list; Unity
	/// instead removes it after the current frame.
	/// </summary>
	public static void Destroy(GameObject obj)
	{
		obj.SendMessage("OnDestroy");
		obj.SetActive(false);
	}
}

public class GameObject : Object
{
	public List<Component> components = new List<Component>();
	public Transform transform = new Transform();
	public bool activeSelf = true;

	public GameObject(string name)
	{
		this.name = name;
	}

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T { gameObject = this, name = name };
		components.Add(component);
		Send(component, "Awake");
		return component;
	}

	public T GetComponent<T>()
	{
		return components.OfType<T>().FirstOrDefault();
	}

	public void SetActive(bool value)
	{
		activeSelf = value;
	}

	public void SendMessage(string methodName, params object[] args)
	{
		foreach (Component component in components.ToArray())
		{
			Send(component, methodName, args);
		}
	}

	static void Send(Component component, string methodName, params object[] args)
	{
		// A component without the method is skipped silently; Unity's SendMessage by default logs
		// an error when no component receives it.
		component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(component, args);
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }

	public T GetComponent<T>()
	{
		return gameObject.GetComponent<T>();
	}
}

public class MonoBehaviour : Component { }
public class Collider : Component { }
public class Texture2D : Object { }
public class GUISkin : Object { }

public class Transform
{
	public Vector3 position;
}

public struct Vector3 { }

public struct Quaternion
{
	public static Quaternion identity;
}

public struct Color
{
	public float a;

	public Color(float r, float g, float b, float a)
	{
		this.a = a;
	}
}

public struct Rect
{
	public Rect(float x, float y, float width, float height) { }
}

public enum ScaleMode { StretchToFill }

public static class Screen
{
	public static int width = 1920, height = 1080;
}

public static class Time
{
	public static float deltaTime;
}

public static class Mathf
{
	public static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
	}
}

// Records what a frame would show, for the host to print.
public static class GUI
{
	public static GUISkin skin;
	public static Color color;
	public static int depth;
	public static List<string> shown = new List<string>();

	public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode)
	{
		shown.Add(image.name + " " + color.a.ToString("0.##"));
	}

	public static void Label(Rect position, string text)
	{
		shown.Add(text);
	}
}
