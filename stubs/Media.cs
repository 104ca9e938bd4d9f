// Stand-in for Unity (UnityEngine): sound, animator, renderer, light and camera are plain; what would be
// heard or animated is printed, one line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public bool loop, playOnAwake;
	public float volume = 1, pitch = 1;
	public bool isPlaying { get; private set; }

	public void Play() { isPlaying = true; Sound(name, clip, volume); }
	public void Stop() => isPlaying = false;
	public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Sound(name, clip, volume * volumeScale);
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Sound("point " + position, clip, volume);

	static void Sound(string where, AudioClip clip, float volume) =>
		Console.WriteLine(FormattableString.Invariant($"sound: {where} plays {clip?.name} at volume {volume:F2}"));
}

public class Animator : Behaviour
{
	public void SetTrigger(string name) => Console.WriteLine($"animator: {this.name} trigger {name}");
}

public class Renderer : Component
{
	public Material[] materials = { null };
	public Material material { get => materials[0]; set => materials[0] = value; }
}

public class Material : Object
{
	public readonly Dictionary<int, Color> colors = new();
	public void SetColor(int nameID, Color value) => colors[nameID] = value;
}

public static class Shader
{
	static readonly List<string> names = new();
	public static int PropertyToID(string name)
	{
		if (!names.Contains(name)) names.Add(name);
		return names.IndexOf(name);
	}
}

public class Light : Behaviour
{
	public float intensity = 1;
}

public class Camera : Behaviour
{
	public static Camera main => FindObjectsByType<Camera>(FindObjectsSortMode.None).FirstOrDefault(c => c.CompareTag("MainCamera"));

	// A perspective camera: 60 degrees of vertical view on a 16:9 screen.
	public Ray ViewportPointToRay(Vector3 pos)
	{
		float h = MathF.Tan(MathF.PI / 6);
		return new Ray(transform.position, transform.rotation * new Vector3((pos.x * 2 - 1) * h * 16 / 9, (pos.y * 2 - 1) * h, 1));
	}
}

public static class Gizmos
{
	public static Color color;
	public static void DrawWireSphere(Vector3 center, float radius) { }
}

public class RectTransform : Component
{
	public Vector2 sizeDelta; // the rect's size, around the object's position
	public Rect rect => new(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
}

public static class RectTransformUtility
{
	// Screen space with no camera: the local point is the screen point less the rect's position.
	public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
	{
		Vector3 p = rect.transform.position;
		localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
		return true;
	}
}
