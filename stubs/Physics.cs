// Stand-in for the Unity engine's physics: sphere colliders round their objects, rigidbodies moved by
// their velocity, trigger and collision messages, and ray casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every collider here is a sphere of this radius around its object; Unity's Collider has no
	/// radius, only SphereCollider does.
	/// </summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point, normal;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Live<Collider>())
			{
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, d), r2 = c.radius * c.radius, centre2 = Vector3.Dot(toCentre, toCentre), miss2 = centre2 - along * along;
				if (!c.enabled || centre2 <= r2 || miss2 > r2)
					continue;
				float distance = along - MathF.Sqrt(r2 - miss2);
				if (distance < 0 || distance > maxDistance)
					continue;
				maxDistance = distance;
				hit.transform = c.transform;
				hit.point = origin + d * distance;
				hit.normal = (hit.point - c.transform.position).normalized;
			}
			return hit.transform != null;
		}

		internal static void Step()
		{
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			List<Collider> all = Engine.Live<Collider>().FindAll(c => c.enabled);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					bool fresh = !contacts.Contains((a, b));
					// Any overlapping pair gets messages even without a Rigidbody, which Unity
					// requires; solid pairs get only OnCollisionEnter and nothing stops them
					// overlapping.
					if (a.isTrigger || b.isTrigger)
						Touch(a, b, fresh ? "OnTriggerEnter" : "OnTriggerStay");
					else if (fresh)
					{
						Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			foreach ((Collider a, Collider b) in contacts)
				if (!now.Contains((a, b)) && all.Contains(a) && all.Contains(b) && (a.isTrigger || b.isTrigger))
					Touch(a, b, "OnTriggerExit");
			contacts = now;
		}

		static void Touch(Collider a, Collider b, string message)
		{
			Engine.Send(a.gameObject, message, b);
			Engine.Send(b.gameObject, message, a);
		}
	}
}
