// Stand-in for the Unity engine (not the engine itself): a plain 2D physics of axis-aligned boxes,
// enough for the bodies, contacts, triggers and casts that the scripts in src/ rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public float angularVelocity;
		public RigidbodyConstraints2D constraints;

		public Vector2 position => transform.position;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		/// <summary>
		/// Every collider here is an axis-aligned box of this size.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);

		public Bounds bounds => new Bounds(transform.position + transform.rotation * offset, size);
		/// <summary>
		/// The body on this object or the nearest parent.
		/// </summary>
		internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();
	}

	public sealed class BoxCollider2D : Collider2D { }

	public sealed class CapsuleCollider2D : Collider2D { }

	public sealed class PlatformEffector2D : Behaviour { }

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		internal Vector3 min => center - size / 2;
		internal Vector3 max => center + size / 2;
	}

	public sealed class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform;
		public Vector2 point;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		const float ContactOffset = 0.01f;
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() => Engine.objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

		/// <summary>
		/// Moves the bodies, pushes their solid boxes out of other solid boxes, then sends the contact
		/// messages.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Rigidbody2D> bodies = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList();
			foreach (Rigidbody2D rb in bodies)
			{
				rb.velocity.y += gravity.y * rb.gravityScale * dt;
				if (rb.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionX))
					rb.velocity.x = 0;
				if (rb.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionY))
					rb.velocity.y = 0;
				rb.transform.position += (Vector3)(rb.velocity * dt);
				if (!rb.constraints.HasFlag(RigidbodyConstraints2D.FreezeRotation))
					rb.transform.rotation = Quaternion.Euler(0, 0, rb.angularVelocity * dt) * rb.transform.rotation;
			}
			List<Collider2D> colliders = Colliders();
			foreach (Rigidbody2D rb in bodies)
				foreach (Collider2D a in colliders.Where(c => !c.isTrigger && c.body == rb))
					foreach (Collider2D b in colliders.Where(c => !c.isTrigger && c.body != rb))
						PushOut(rb, a, b);

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].body != colliders[j].body && Gap(colliders[i].bounds, colliders[j].bounds) <= ContactOffset)
						now.Add((colliders[i], colliders[j]));
			foreach ((Collider2D a, Collider2D b) in now)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				string message = !trigger ? "OnCollisionEnter2D" : contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				if (trigger || !contacts.Contains((a, b)))
				{
					Notify(a, b, message);
					Notify(b, a, message);
				}
			}
			foreach ((Collider2D a, Collider2D b) in contacts.Except(now).ToList())
				if (a.isTrigger || b.isTrigger)
				{
					Notify(a, b, "OnTriggerExit2D");
					Notify(b, a, "OnTriggerExit2D");
				}
			contacts = now;
		}

		/// <summary>
		/// The message goes to the scripts on the collider's object and on its body's object.
		/// </summary>
		static void Notify(Collider2D self, Collider2D other, string message)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy)
				return;
			Rigidbody2D otherBody = other.body;
			object arg = message == "OnCollisionEnter2D"
				? new Collision2D { collider = other, gameObject = otherBody != null ? otherBody.gameObject : other.gameObject }
				: other;
			Engine.SendAll(self.gameObject, message, arg);
			Rigidbody2D body = self.body;
			if (body != null && body.gameObject != self.gameObject)
				Engine.SendAll(body.gameObject, message, arg);
		}

		/// <summary>
		/// How far apart two boxes are: the larger of the gaps along x and y (negative when they overlap).
		/// </summary>
		static float Gap(Bounds a, Bounds b) => Math.Max(
			Math.Max(a.min.x - b.max.x, b.min.x - a.max.x),
			Math.Max(a.min.y - b.max.y, b.min.y - a.max.y));

		/// <summary>
		/// Pushes the body out of another solid box along the axis of least overlap that it may move
		/// on, and stops its velocity into that box.
		/// </summary>
		static void PushOut(Rigidbody2D rb, Collider2D a, Collider2D b)
		{
			Bounds p = a.bounds, q = b.bounds;
			float left = p.max.x - q.min.x, right = q.max.x - p.min.x, down = p.max.y - q.min.y, up = q.max.y - p.min.y;
			float ox = Math.Min(left, right), oy = Math.Min(down, up);
			if (ox <= 0 || oy <= 0)
				return;
			bool freeX = !rb.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionX);
			bool freeY = !rb.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionY);
			if (freeX && (ox < oy || !freeY))
			{
				float dx = left < right ? -left : right;
				rb.transform.position += new Vector3(dx, 0);
				if (rb.velocity.x * dx < 0)
					rb.velocity.x = 0;
			}
			else if (freeY)
			{
				float dy = down < up ? -down : up;
				rb.transform.position += new Vector3(0, dy);
				if (rb.velocity.y * dy < 0)
					rb.velocity.y = 0;
			}
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = ~(1 << 2)) =>
			BoxCast(origin, Vector2.zero, 0, direction, distance, layerMask);

		/// <summary>
		/// The nearest collider that a box (a point for a ray) swept from origin meets, triggers included;
		/// one it starts in is hit at distance 0.
		/// </summary>
		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			direction.Normalize();
			RaycastHit2D best = default;
			foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Bounds b = c.bounds;
				Vector2 min = b.min - (Vector3)size / 2, max = b.max + (Vector3)size / 2;
				float near = 0, far = distance;
				for (int axis = 0; axis < 2 && near <= far; axis++)
				{
					float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
					float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
					if (Math.Abs(d) < 1e-7f)
					{
						if (o < lo || o > hi)
							near = float.MaxValue;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && (best.collider == null || near < best.distance))
				{
					Rigidbody2D body = c.body;
					best = new RaycastHit2D { collider = c, transform = body != null ? body.transform : c.transform, point = origin + direction * near, distance = near };
				}
			}
			return best;
		}
	}
}
