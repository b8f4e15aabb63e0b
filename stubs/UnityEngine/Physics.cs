// Stand-in for the Unity engine's physics and navigation (UnityEngine): box colliders around their
// object's position, trigger and collision messages, OverlapSphere and Raycast with layer masks,
// ignored layer pairs, rigidbody velocity with gravity, and a nav agent that walks straight to its
// destination. There is no collision response: bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual Vector3 Center => transform.position;
		internal virtual Vector3 Extents => Vector3.zero;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center => transform.position + center;
		internal override Vector3 Extents => size * 0.5f;
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1;
		public void MovePosition(Vector3 position) => transform.position = position;
		/// <summary>A force over one fixed step of 0.02 s.</summary>
		public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
		/// <summary>The stand-in does not spin bodies.</summary>
		public void AddTorque(Vector3 torque) { }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120;
		public Vector3 destination { get; private set; }
		bool hasPath;
		/// <summary>
		/// Any target is accepted and true is returned, while Unity can return false when no path
		/// is found.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return hasPath = true;
		}
		/// <summary>
		/// The agent faces its way at once and moves at full speed from the first step, ignoring
		/// angularSpeed, while Unity's agent turns at angularSpeed and accelerates.
		/// </summary>
		internal void Move(float dt)
		{
			Vector3 way = destination - transform.position;
			way.y = 0;
			float step = speed * dt;
			if (!hasPath || step <= 0 || way.magnitude < 1e-4f) return;
			transform.rotation = Quaternion.LookRotation(way);
			transform.position += way.magnitude <= step ? way : way.normalized * step;
		}
	}

	public struct LayerMask
	{
		public static int NameToLayer(string name) => Array.IndexOf(Engine.Layers, name);
		public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(i => i >= 0).Sum(i => 1 << i);
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<int> ignored = new HashSet<int>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) ignored.Add(Pair(layer1, layer2));
			else ignored.Remove(Pair(layer1, layer2));
		}

		static int Pair(int layer1, int layer2) => Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
		static bool Ignored(Collider a, Collider b) => ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer));

		static IEnumerable<Collider> All(int mask) => Object.FindObjectsOfType<Collider>()
			.Where(c => c.enabled && (mask >> c.gameObject.layer & 1) != 0);

		static bool Valid(Collider c) => c.enabled && c.gameObject.activeInHierarchy;

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) => All(layerMask).Where(c =>
		{
			Vector3 lo = c.Center - c.Extents, hi = c.Center + c.Extents;
			var nearest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
			return (nearest - position).magnitude <= radius;
		}).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			Vector3 o = ray.origin, d = ray.direction;
			foreach (var c in All(layerMask))
			{
				Vector3 lo = c.Center - c.Extents, hi = c.Center + c.Extents;
				// A ray that starts inside a box hits it at distance 0 here, while Unity's raycast
				// misses colliders that contain its origin.
				float near = 0, far = found ? hitInfo.distance : maxDistance;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-6f)
					{
						miss = o[i] < lo[i] || o[i] > hi[i];
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss) continue;
				found = true;
				hitInfo = new RaycastHit { collider = c, distance = near, point = o + d * near };
			}
			return found;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.Center - b.Center, e = a.Extents + b.Extents;
			return Mathf.Abs(d.x) < e.x && Mathf.Abs(d.y) < e.y && Mathf.Abs(d.z) < e.z;
		}

		static void Send(Collider to, string message, object arg)
		{
			if (Valid(to))
				foreach (var m in to.gameObject.GetComponents<MonoBehaviour>()) Engine.Call(m, message, arg);
		}

		/// <summary>Moves bodies and agents, then sends the contact messages of this step.</summary>
		internal static void Step(float dt)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
			{
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
			}
			foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>())
				if (agent.enabled) agent.Move(dt);
			var colliders = All(-1).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Valid(a) || !Valid(b) || Ignored(a, b) || !Overlap(a, b)) continue;
					now.Add((a, b));
					bool first = !touching.Contains((a, b));
					// Trigger messages go out whether or not either object has a Rigidbody, which
					// Unity requires.
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, first ? "OnTriggerEnter" : "OnTriggerStay", b);
						Send(b, first ? "OnTriggerEnter" : "OnTriggerStay", a);
					}
					else if (first)
					{
						// Solid contacts get only OnCollisionEnter here, while Unity also sends
						// OnCollisionStay and OnCollisionExit.
						Send(a, "OnCollisionEnter", new Collision(b));
						Send(b, "OnCollisionEnter", new Collision(a));
					}
				}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
				if ((a.isTrigger || b.isTrigger) && Valid(a) && Valid(b))
				{
					Send(a, "OnTriggerExit", b);
					Send(b, "OnTriggerExit", a);
				}
			touching = now;
		}
	}
}
