// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D, RaycastHit2D,
// Physics2D.CircleCastAll): no gravity and no collision response; bodies move by their velocity and
// overlapping colliders get their trigger and collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyInterpolation2D
	{
		None,
		Interpolate,
		Extrapolate
	}

	public enum CollisionDetectionMode2D
	{
		Discrete,
		Continuous
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public RigidbodyInterpolation2D interpolation;
		public CollisionDetectionMode2D collisionDetectionMode;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal abstract void GetBounds(out Vector2 min, out Vector2 max);
	}

	/// <summary>
	/// Axis-aligned around the transform position, scaled by lossyScale.
	/// </summary>
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		internal override void GetBounds(out Vector2 min, out Vector2 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 pos = transform.position;
			Vector2 centre = new Vector2(pos.x + offset.x * scale.x, pos.y + offset.y * scale.y);
			Vector2 half = new Vector2(Mathf.Abs(size.x * scale.x) / 2f, Mathf.Abs(size.y * scale.y) / 2f);
			min = centre - half;
			max = centre + half;
		}
	}

	public sealed class Collision2D
	{
		public Collider2D collider { get; internal set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
	}

	public static class Physics2D
	{
		internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		static bool Works(Collider2D c)
		{
			return c != null && c.enabled && c.gameObject.activeInHierarchy;
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Collider2D c in go.GetComponents<Collider2D>())
						if (c.enabled)
							list.Add(c);
			return list;
		}

		/// <summary>
		/// One physics step: bodies that are not kinematic move, then contacts start, stay or stop.
		/// </summary>
		internal static void Step()
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && !body.isKinematic && go.activeInHierarchy)
					body.position = body.position + body.velocity * Time.fixedDeltaTime;
			}
			List<Collider2D> colliders = Colliders();
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null))
						continue;
					a.GetBounds(out Vector2 minA, out Vector2 maxA);
					b.GetBounds(out Vector2 minB, out Vector2 maxB);
					if (minA.x <= maxB.x && minB.x <= maxA.x && minA.y <= maxB.y && minB.y <= maxA.y)
						now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in now)
			{
				if (!Works(pair.Key) || !Works(pair.Value))
					continue;
				bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
				if (!contacts.Contains(pair))
					Tell(pair, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
				else if (!trigger)
					Tell(pair, "OnCollisionStay2D", false);
			}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in contacts)
				if (!now.Contains(pair))
					Tell(pair, pair.Key.isTrigger || pair.Value.isTrigger ? "OnTriggerExit2D" : "OnCollisionExit2D", pair.Key.isTrigger || pair.Value.isTrigger);
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Tell(KeyValuePair<Collider2D, Collider2D> pair, string message, bool trigger)
		{
			Send(pair.Key, pair.Value, message, trigger);
			Send(pair.Value, pair.Key, message, trigger);
		}

		static void Send(Collider2D to, Collider2D other, string message, bool trigger)
		{
			if (to.destroyed || to.gameObject.destroyed || !to.gameObject.activeInHierarchy)
				return;
			object argument = trigger ? (object)other : new Collision2D { collider = other };
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour b && b.awoken && !b.destroyed)
					Engine.Send(b, message, argument);
		}

		/// <summary>
		/// With distance 0 this is an overlap test of the circle against the colliders' bounds.
		/// </summary>
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			// Direction and distance are never read, so nothing is swept along the direction as
			// Unity does. Each collider is tested only at the origin against its axis-aligned
			// bounds.
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				c.GetBounds(out Vector2 min, out Vector2 max);
				Vector2 point = new Vector2(System.Math.Clamp(origin.x, min.x, max.x), System.Math.Clamp(origin.y, min.y, max.y));
				Vector2 toOrigin = origin - point;
				if (toOrigin.magnitude > radius)
					continue;
				Vector2 normal = toOrigin.magnitude < 1E-05f ? (Vector2)c.transform.up : toOrigin.normalized;
				hits.Add(new RaycastHit2D { collider = c, point = point, normal = normal });
			}
			return hits.ToArray();
		}
	}
}
