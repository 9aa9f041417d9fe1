// Stand-in for Unity's physics, kept plain: box colliders that do not turn with their object,
// bodies that fall under gravity, stop on the axis that runs into a static or kinematic collider
// and hand their velocity to a dynamic body they hit, and OnCollisionEnter when two colliders
// begin to touch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public bool detectCollisions = true;
		public float mass = 1f;
		public Vector3 velocity;

		public Vector3 position => transform.position;

		/// <summary>A Force or an Acceleration acts over one physics step; a kinematic body takes none.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
			{
				return;
			}
			float scale = mode == ForceMode.Force ? Physics.StepSeconds / mass
				: mode == ForceMode.Impulse ? 1f / mass
				: mode == ForceMode.Acceleration ? Physics.StepSeconds : 1f;
			velocity += force * scale;
		}

		/// <summary>Pushes the body away from the explosion, less the farther it is, nothing beyond the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = position - explosionPosition;
			float distance = away.magnitude;
			if (distance > 0f && distance <= explosionRadius)
			{
				AddForce(away / distance * explosionForce * (1f - distance / explosionRadius), ForceMode.Force);
			}
		}
	}

	/// <summary>A box of the given size centred on its object.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();

		internal bool Dynamic => attachedRigidbody is Rigidbody body && !body.isKinematic;

		/// <summary>True when the boxes, this one at that centre, come nearer than the gap on every axis.</summary>
		internal bool Meets(Vector3 centre, Collider other, float gap)
		{
			Vector3 c = other.transform.position;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(centre[axis] - c[axis]) >= (size[axis] + other.size[axis]) / 2f + gap)
				{
					return false;
				}
			}
			return true;
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;
	}

	public static class Physics
	{
		internal const float StepSeconds = Engine.FrameSeconds;
		const float Skin = 1e-3f;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 centre = c.transform.position, nearest = position;
				for (int axis = 0; axis < 3; axis++)
				{
					nearest[axis] = Math.Clamp(position[axis], centre[axis] - c.size[axis] / 2f, centre[axis] + c.size[axis] / 2f);
				}
				return Vector3.Distance(nearest, position) <= radius;
			}).ToArray();
		}

		static List<Collider> Colliders()
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
				.Where(c => c.enabled && !c.isTrigger && (c.attachedRigidbody == null || c.attachedRigidbody.detectCollisions)).ToList();
		}

		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			foreach (Rigidbody body in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (body.isKinematic)
				{
					continue;
				}
				if (body.useGravity)
				{
					body.velocity += gravity * dt;
				}
				Collider own = colliders.FirstOrDefault(c => c.gameObject == body.gameObject);
				for (int axis = 0; axis < 3; axis++)
				{
					Vector3 from = body.transform.position, to = from;
					to[axis] += body.velocity[axis] * dt;
					Collider hit = own == null || to[axis] == from[axis] ? null
						: colliders.FirstOrDefault(c => c != own && own.Meets(to, c, -Skin) && !own.Meets(from, c, -Skin));
					if (hit != null)
					{
						// Stop where the boxes touch.
						to[axis] = hit.transform.position[axis] - Math.Sign(to[axis] - from[axis]) * (hit.size[axis] + own.size[axis]) / 2f;
						Vector3 v = body.velocity;
						if (hit.Dynamic)
						{
							hit.attachedRigidbody.velocity = v;
							v = Vector3.zero;
						}
						v[axis] = 0f;
						body.velocity = v;
					}
					body.transform.position = to;
				}
			}

			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.Dynamic || b.Dynamic) && a.Meets(a.transform.position, b, Skin))
					{
						touching.Add((a, b));
					}
				}
			}
			HashSet<(Collider, Collider)> began = new HashSet<(Collider, Collider)>(touching.Where(p => !contacts.Contains(p)));
			contacts = touching;
			foreach ((Collider a, Collider b) in began)
			{
				Engine.SendToAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				Engine.SendToAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
		}
	}
}
