// Stand-in for Unity (UnityEngine): objects, components and behaviours with their messages,
// coroutines, input, and the engine's frame loop and scene loading (the host's part is Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
	public virtual string name { get; set; }
	internal bool destroyed;
	internal virtual bool alive => !destroyed;
	public static implicit operator bool(Object o) => o is not null && o.alive;
	public override string ToString() => $"{name} ({GetType().FullName})";

	public static T FindFirstObjectByType<T>() where T : Object => FindObjectsByType<T>(FindObjectsSortMode.None).FirstOrDefault();
	/// <summary>
	/// Only components are searched, so asking for GameObject gives an empty array here, unlike
	/// Unity, which can find GameObjects.
	/// </summary>
	public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object =>
		Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
	// Objects go at the end of the frame, with their children.
	public static void Destroy(Object obj) => Engine.doomed.Add(obj);
	/// <summary>
	/// A component passed in fails the cast and throws here, unlike Unity, which keeps that
	/// component's object.
	/// </summary>
	public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.kept = true;
	// The placeholder prefabs hold no components: the copy is the object itself.
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		GameObject copy = new(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}
}

public enum FindObjectsSortMode { None }

public class GameObject : Object
{
	public string tag = "Untagged";
	public int layer;
	public readonly List<Component> components = new();
	public Transform transform { get; }
	public bool activeSelf { get; private set; } = true;
	internal bool kept;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

	public void SetActive(bool value)
	{
		// Turning an object off sends no OnDisable in this stub, unlike Unity.
		if (activeSelf == value) return;
		activeSelf = value;
		if (value) Engine.Wake(Engine.objects.Where(o => o.transform.IsUnder(this)));
	}

	public bool CompareTag(string tag) => this.tag == tag;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// The new component gets no Awake or OnEnable here, unlike Unity, which sends them at once on
	/// an active object.
	/// </summary>
	public T AddComponent<T>() where T : Component, new()
	{
		T c = new() { gameObject = this };
		components.Add(c);
		return c;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag => gameObject.tag;
	internal override bool alive => gameObject.alive;
	public bool CompareTag(string tag) => gameObject.CompareTag(tag);
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T GetComponentInParent<T>()
	{
		for (Transform t = transform; t is not null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return default;
	}
}

public class Behaviour : Component
{
	bool on = true;
	internal bool awoken, started;
	public bool enabled
	{
		get => on;
		// Setting false sends no OnDisable here, unlike Unity.
		set
		{
			if (on == value) return;
			on = value;
			if (Runs && awoken) Send("OnEnable");
		}
	}
	internal bool Runs => alive && on && gameObject.activeInHierarchy;

	static readonly Dictionary<(Type, string), MethodInfo> methods = new();
	// Sends an engine message to the script's own method of that name, if it has one.
	internal void Send(string message, object arg = null)
	{
		if (!methods.TryGetValue((GetType(), message), out MethodInfo m))
			methods[(GetType(), message)] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return;
		try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
		catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
	}
}

public class MonoBehaviour : Behaviour
{
	public Coroutine StartCoroutine(IEnumerator routine)
	{
		Coroutine c = new() { routine = routine, owner = this, frame = Engine.frame };
		Engine.coroutines.Add(c);
		c.Step();
		return c;
	}

	public void StopCoroutine(Coroutine routine)
	{
		if (routine != null) routine.done = true;
	}
}

public class WaitForSeconds
{
	internal readonly float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Coroutine
{
	internal IEnumerator routine;
	internal MonoBehaviour owner;
	internal int frame;
	internal bool done;
	float until;
	Coroutine waitFor;

	internal void Step()
	{
		if (waitFor is { done: false } || Time.time < until - 1e-4f) return;
		try { done = !routine.MoveNext(); }
		catch (Exception e) { Debug.LogError(e); done = true; }
		if (routine.Current is WaitForSeconds w) until = Time.time + w.seconds;
		waitFor = routine.Current as Coroutine;
		// One that waits for this goes on in the same frame.
		if (done)
			foreach (Coroutine c in Engine.coroutines.Where(c => c.waitFor == this).ToList()) c.Step();
	}
}

public enum Space { World, Self }

public class Transform : Component
{
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	Transform parentTransform;

	// Setting the parent keeps the world position and rotation.
	public Transform parent
	{
		get => parentTransform;
		set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
	}
	public Transform root => parentTransform is null ? this : parentTransform.root;
	public Vector3 position
	{
		// The parent's scale is ignored here, unlike Unity, where it scales the child's offset.
		get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
		set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
	}
	public Quaternion rotation
	{
		get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
		set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
	}
	public Vector3 forward => rotation * Vector3.forward;

	public void Rotate(Vector3 axis, float angle, Space relativeTo)
	{
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
	}

	public void RotateAround(Vector3 point, Vector3 axis, float angle)
	{
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = point + q * (position - point);
		rotation = q * rotation;
	}

	internal bool IsUnder(GameObject g) => gameObject == g || parentTransform is not null && parentTransform.IsUnder(g);
}

public class HeaderAttribute : Attribute
{
	public HeaderAttribute(string header) { }
}

public class DisallowMultipleComponent : Attribute { }

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
	public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
	public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public enum KeyCode { Return, F, R }

public static class Input
{
	// Set by the host: the axes held and the keys and buttons pressed in this frame ("Mouse0" for the left button).
	public static readonly Dictionary<string, float> axes = new();
	public static readonly HashSet<string> down = new();
	public static Vector3 mousePosition;

	/// <summary>
	/// Any name is accepted and one not in the map reads as 0 or false, whereas Unity throws for an
	/// axis or button its input settings do not define.
	/// </summary>
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
	public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
	public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
}

// The host's part: the live objects in the order they were made, the frame loop and scene loading.
public static class Engine
{
	public static readonly List<GameObject> objects = new();
	internal static readonly List<Coroutine> coroutines = new();
	internal static readonly HashSet<Object> doomed = new();
	public static int frame { get; private set; }
	static bool building;

	// Starts afresh with the named scene, as when the game is launched.
	public static void Boot(string scene)
	{
		Kill(o => true);
		coroutines.Clear();
		doomed.Clear();
		Physics.touching.Clear();
		Input.axes.Clear();
		Input.down.Clear();
		SceneManager.Reset();
		frame = 0;
		Load(scene);
	}

	static void Load(string scene)
	{
		if (!SceneManager.scenes.TryGetValue(scene, out Action build))
		{
			Debug.LogError($"Scene '{scene}' couldn't be loaded: it is not one of the game's scenes.");
			return;
		}
		Kill(o => !o.transform.root.gameObject.kept);
		SceneManager.active = new Scene { name = scene };
		int first = objects.Count;
		building = true;
		build();
		building = false;
		Wake(objects.Skip(first));
		SceneManager.Loaded();
	}

	// Awake the first time an object is active, then OnEnable; not while a scene is being built.
	internal static void Wake(IEnumerable<GameObject> list)
	{
		if (building) return;
		foreach (GameObject o in list.ToList())
			foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
			{
				if (!o.activeInHierarchy) break;
				if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
				if (b.Runs) b.Send("OnEnable");
			}
	}

	public static void Frame()
	{
		if (SceneManager.pending != null)
		{
			string scene = SceneManager.pending;
			SceneManager.pending = null;
			Load(scene);
		}
		foreach (MonoBehaviour b in Behaviours())
			if (b.Runs && b.awoken && !b.started) { b.started = true; b.Send("Start"); }
		// FixedUpdate runs exactly once a frame here, unlike Unity, where it runs as many times as
		// the fixed timestep fits into the elapsed time.
		Each("FixedUpdate");
		Physics.Step();
		Each("Update");
		foreach (Coroutine c in coroutines.ToList())
			if (c.frame != frame && !c.done)
			{
				if (c.owner.alive && c.owner.gameObject.activeInHierarchy) c.Step();
				else c.done = true;
			}
		coroutines.RemoveAll(c => c.done);
		Each("LateUpdate");
		// Only GameObjects are removed: a component passed to Destroy stays, and no OnDestroy is
		// sent, unlike Unity.
		Kill(o => doomed.Any(d => d is GameObject g && o.transform.IsUnder(g)));
		doomed.Clear();
		Input.down.Clear();
		frame++;
	}

	static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

	static void Each(string message)
	{
		foreach (MonoBehaviour b in Behaviours())
			if (b.Runs && b.started) b.Send(message);
	}

	static void Kill(Func<GameObject, bool> which)
	{
		foreach (GameObject o in objects.Where(which).ToList())
		{
			o.destroyed = true;
			objects.Remove(o);
		}
	}
}
