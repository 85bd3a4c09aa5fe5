// Stand-in for the Unity engine: only what the game's scripts call, and a player loop that runs them.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
	public static Vector2 zero => new();
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static float Distance(Vector2 a, Vector2 b) => float.Hypot(a.x - b.x, a.y - b.y);

	public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
	{
		var distance = Distance(current, target);
		return distance <= maxDistanceDelta ? target : current + ((Vector3)target - current) * (maxDistanceDelta / distance);
	}
}

public record struct Vector3(float x, float y, float z)
{
	public static Vector3 zero => new();
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 forward => new(0, 0, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
	/// <summary>
	/// Left all-zero here, while Unity's identity is (0, 0, 0, 1).
	/// </summary>
	public static Quaternion identity;
}

public record struct Color(float r, float g, float b)
{
	public static Color green => new(0, 1, 0);
	public static Color red => new(1, 0, 0);
	public static Color yellow => new(1, 1, 0);
}

public static class Mathf
{
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public class Object
{
	/// <summary>
	/// Unlike Unity, the rotation argument is ignored here.
	/// </summary>
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
	{
		var source = original as GameObject ?? (original as Component).gameObject;
		var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
		copy.transform.position = position;
		copy.transform.localScale = source.transform.localScale;
		foreach (var component in source.components)
		{
			var clone = (Component)component.MemberwiseClone();
			clone.gameObject = copy;
			copy.components.Add(clone);
		}
		Object result = original is GameObject ? copy : copy.components[source.components.IndexOf(original as Component)];
		return (T)result;
	}

	/// <summary>
	/// Takes only a GameObject here, while Unity's Destroy takes any Object.
	/// </summary>
	public static void Destroy(GameObject obj, float t = 0) => obj.destroyIn = t;
}

public class GameObject : Object
{
	public string name, tag;
	public Transform transform;
	internal List<Component> components = [];
	internal float destroyIn = float.PositiveInfinity;
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = new() { gameObject = this };
		Engine.scene.Add(this);
	}

	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public static GameObject Find(string name) => Engine.scene.Find(g => g.activeSelf && g.name == name);

	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public void SendMessage(string methodName, object value = null)
	{
		// A message that no script answers is dropped silently here; with Unity's default option,
		// SendMessage logs an error.
		foreach (var script in components.OfType<MonoBehaviour>().ToList())
			Engine.Call(script, methodName, value);
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public bool CompareTag(string tag) => gameObject.tag == tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
	public Vector3 position, localScale = Vector3.one, eulerAngles;
	/// <summary>
	/// Adds the angle straight to eulerAngles, so turns pile up without wrapping, unlike Unity,
	/// whose eulerAngles stays within 0 to 360.
	/// </summary>
	public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;
}

public class MonoBehaviour : Component
{
	public void StartCoroutine(IEnumerator routine)
	{
		var frames = Frames(routine);
		if (frames.MoveNext())
			Engine.routines.Add((gameObject, frames));
	}

	// After each yield, waits a frame or a WaitForSeconds' time
	static IEnumerator Frames(IEnumerator routine)
	{
		while (routine.MoveNext())
		{
			var wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			do
				yield return null;
			while ((wait -= Time.deltaTime) > 1e-4f);
		}
	}
}

public class WaitForSeconds(float seconds)
{
	internal float seconds = seconds;
}

public class TooltipAttribute(string tooltip) : Attribute
{
	public string tooltip = tooltip;
}

public enum RigidbodyConstraints2D { None, FreezeRotation }

public class Rigidbody2D : Component
{
	public Vector2 linearVelocity;
	public RigidbodyConstraints2D constraints;
}

public class Collider2D : Component
{
	public Vector2 size = new(1, 1);

	internal bool Overlaps(Collider2D other)
	{
		Vector3 d = transform.position - other.transform.position, a = transform.localScale, b = other.transform.localScale;
		return Math.Abs(d.x) * 2 < size.x * Math.Abs(a.x) + other.size.x * Math.Abs(b.x) && Math.Abs(d.y) * 2 < size.y * Math.Abs(a.y) + other.size.y * Math.Abs(b.y);
	}
}

public class ParticleSystem : Component
{
}

public class Camera : Component
{
	public static Camera main => Engine.scene.Find(g => g.activeSelf && g.tag == "MainCamera")?.GetComponent<Camera>();

	// An 800 × 600-pixel screen on an orthographic view 10 units high
	public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3((position.x - 400) / 60, (position.y - 300) / 60, position.z);
}

public struct Touch
{
	public Vector2 position;
}

public static class Input
{
	public static List<Touch> touches = [];
	public static Vector3 mousePosition;
	public static bool mouseHeld;
	public static int touchCount => touches.Count;
	public static Touch GetTouch(int index) => touches[index];
	/// <summary>
	/// Only button 0 is modelled; every other button reads as up here.
	/// </summary>
	public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
}

public static class Time
{
	public static float deltaTime;
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public static class Gizmos
{
	public static Color color;
	public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"sphere {color} {center} {radius}");
	public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"line {color} {from} {to}");
}

public static class Application
{
	public static event Action quitting;
	public static void Quit() => quitting?.Invoke();
	public static bool CanStreamedLevelBeLoaded(string levelName) => levelName != null && Engine.build.ContainsKey(levelName);
}

// What the host drives: the scene, the build's scene builders and the player loop
public static class Engine
{
	public static List<GameObject> scene = [];
	public static Dictionary<string, Action> build = [];
	internal static List<(GameObject owner, IEnumerator frames)> routines = [];
	static HashSet<MonoBehaviour> started = [];
	static HashSet<(Collider2D, Collider2D)> touching = [];

	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		var waiting = routines.ToList(); // routines started in this frame first resume in the next
		Run("FixedUpdate");
		var live = scene.Where(g => g.activeSelf).ToList();
		foreach (var body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
			body.transform.position += (Vector3)body.linearVelocity * deltaTime;
		var colliders = live.SelectMany(g => g.components.OfType<Collider2D>()).ToList();
		var overlapping = new HashSet<(Collider2D, Collider2D)>();
		foreach (var a in colliders)
			foreach (var b in colliders)
				if (a != b && a.Overlaps(b) && overlapping.Add((a, b)) && !touching.Contains((a, b)))
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
		touching = overlapping;
		Run("Update");
		foreach (var r in waiting)
			if (!r.owner.activeSelf || !scene.Contains(r.owner) || !r.frames.MoveNext())
				routines.Remove(r);
		scene.RemoveAll(g => (g.destroyIn -= deltaTime) < -1e-4f);
	}

	static void Run(string method)
	{
		foreach (var script in scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
		{
			if (started.Add(script))
				Call(script, "Start");
			Call(script, method);
		}
	}

	internal static void Call(MonoBehaviour script, string name, object value = null)
	{
		var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		method?.Invoke(script, method.GetParameters().Length > 0 ? [value] : null);
	}
}
