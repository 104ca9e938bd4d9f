// Stand-in for Unity's physics (PhysX is not rebuilt): gravity and forces on rigidbodies,
// colliders as axis-aligned boxes, triggers, contacts that push a body out, sphere checks and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum ForceMode { Force, Impulse }

[Flags]
public enum RigidbodyConstraints { FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationZ = 64, FreezeRotation = 112 }

public class Rigidbody : Component
{
	public float mass = 1;
	public Vector3 linearVelocity;
	public RigidbodyConstraints constraints;

	public void AddForce(Vector3 force, ForceMode mode) =>
		linearVelocity += force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1);
}

public class Collider : Component
{
	public Vector3 size = Vector3.one; // a box around the object's position, along the world axes
	public bool isTrigger;

	internal bool Live => alive && gameObject.activeInHierarchy;

	// How deep the two boxes overlap along each axis (not at all where one is 0 or less).
	internal Vector3 Overlap(Collider other)
	{
		Vector3 d = transform.position - other.transform.position, o = default;
		for (int i = 0; i < 3; i++) o[i] = (size[i] + other.size[i]) / 2 - MathF.Abs(d[i]);
		return o;
	}

	internal float Distance(Vector3 point)
	{
		Vector3 c = transform.position;
		float s = 0;
		for (int i = 0; i < 3; i++)
		{
			float e = MathF.Max(MathF.Abs(point[i] - c[i]) - size[i] / 2, 0);
			s += e * e;
		}
		return MathF.Sqrt(s);
	}

	internal float? Hit(Ray ray)
	{
		float near = 0, far = float.MaxValue;
		Vector3 c = transform.position;
		for (int i = 0; i < 3; i++)
		{
			float lo = c[i] - size[i] / 2 - ray.origin[i], hi = c[i] + size[i] / 2 - ray.origin[i], v = ray.direction[i];
			if (MathF.Abs(v) < 1e-6f)
			{
				if (lo > 0 || hi < 0) return null;
				continue;
			}
			near = MathF.Max(near, MathF.Min(lo / v, hi / v));
			far = MathF.Min(far, MathF.Max(lo / v, hi / v));
		}
		return near <= far ? near : null;
	}
}

public class Collision
{
	public Vector3 impulse { get; internal set; }
	public Collider collider { get; internal set; }
	public GameObject gameObject => collider.gameObject;
}

public struct RaycastHit
{
	public Collider collider { get; internal set; }
}

public struct LayerMask
{
	public int value;
	public static implicit operator int(LayerMask mask) => mask.value;
	public static implicit operator LayerMask(int value) => new() { value = value };
}

public static class Physics
{
	static readonly Vector3 gravity = new(0, -9.81f, 0);
	// The pairs (body's collider, other) that overlapped in the last step.
	internal static HashSet<(Collider, Collider)> touching = new();

	static T[] Live<T>() where T : Object => Object.FindObjectsByType<T>(FindObjectsSortMode.None);
	static bool InMask(Collider c, LayerMask mask) => (mask.value & (1 << c.gameObject.layer)) != 0;

	public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) =>
		Live<Collider>().Any(c => InMask(c, layerMask) && c.Distance(position) <= radius);

	// The nearest box on the mask's layers that the ray meets within the distance.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask)
	{
		hitInfo = default;
		float best = maxDistance;
		foreach (Collider c in Live<Collider>())
			if (InMask(c, layerMask) && c.Hit(ray) is float d && d <= best)
			{
				best = d;
				hitInfo.collider = c;
			}
		return hitInfo.collider;
	}

	// One step, right after FixedUpdate.
	internal static void Step()
	{
		HashSet<(Collider, Collider)> now = new();
		Collider[] all = Live<Collider>();
		foreach (Rigidbody rb in Live<Rigidbody>())
		{
			Transform t = rb.transform;
			rb.linearVelocity += gravity * Time.deltaTime;
			Vector3 p = t.position + rb.linearVelocity * Time.deltaTime;
			if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) p.z = t.position.z;
			t.position = p;
			Collider a = rb.GetComponent<Collider>();
			if (!a) continue;
			foreach (Collider b in all)
			{
				if (b.gameObject == a.gameObject || !a.Live || !b.Live) continue;
				Vector3 d = a.Overlap(b);
				if (d.x <= 0 || d.y <= 0 || d.z <= 0) continue;
				bool first = !touching.Contains((a, b));
				now.Add((a, b));
				if (a.isTrigger || b.isTrigger)
				{
					if (first) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
					continue;
				}
				// Push the body out the shortest way and take away its velocity into the other.
				int i = d.x < d.y ? (d.x < d.z ? 0 : 2) : (d.y < d.z ? 1 : 2);
				Vector3 n = Vector3.zero;
				n[i] = t.position[i] > b.transform.position[i] ? 1 : -1;
				t.position += n * d[i];
				float into = Vector3.Dot(rb.linearVelocity, n);
				Vector3 taken = into < 0 ? n * -into : Vector3.zero;
				rb.linearVelocity += taken;
				string message = first ? "OnCollisionEnter" : "OnCollisionStay";
				Tell(a, message, new Collision { collider = b, impulse = taken * rb.mass });
				Tell(b, message, new Collision { collider = a, impulse = taken * rb.mass });
			}
		}
		foreach ((Collider a, Collider b) in touching)
			if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.Live && b.Live)
			{
				Tell(a, "OnTriggerExit", b);
				Tell(b, "OnTriggerExit", a);
			}
		touching = now;
	}

	static void Tell(Collider c, string message, object arg)
	{
		foreach (MonoBehaviour s in c.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send(message, arg);
	}
}
