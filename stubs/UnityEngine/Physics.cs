// Stand-in for the game engine's 2D physics (UnityEngine): bodies under gravity, axis-aligned
// box triggers, the layer collision matrix and area queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public bool isKinematic;

		/// <summary>
		/// The whole force goes into velocity at once here, unlike Unity's default force mode,
		/// which scales it by the fixed step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity = velocity + force / mass; }

		public void MoveRotation(float angle) { transform.rotation = Quaternion.Euler(0, 0, angle); }
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		// The box scaled by the object's localScale; a turned box takes the box around it.
		internal void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.localScale;
			float w = size.x * Math.Abs(s.x), h = size.y * Math.Abs(s.y);
			float a = transform.rotation.z * Mathf.Deg2Rad;
			float c = Math.Abs(Mathf.Cos(a)), n = Math.Abs(Mathf.Sin(a));
			float hw = (w * c + h * n) / 2, hh = (w * n + h * c) / 2;
			Vector3 p = transform.position;
			float x = p.x + offset.x * s.x, y = p.y + offset.y * s.y;
			min = new Vector2(x - hw, y - hh);
			max = new Vector2(x + hw, y + hh);
		}
	}

	public static class LayerMask
	{
		internal static Dictionary<string, int> layers = new Dictionary<string, int>();

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Every layer pair starts out not colliding here, unlike Unity, where all pairs collide
		/// until IgnoreLayerCollision turns them off.
		/// </summary>
		static bool[,] collide = new bool[32, 32];
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		internal static void Reset()
		{
			collide = new bool[32, 32];
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			collide[layer1, layer2] = collide[layer2, layer1] = !ignore;
		}

		static List<BoxCollider2D> Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy && !g.destroyed)
				.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
		}

		static bool Overlap(Vector2 amin, Vector2 amax, Vector2 bmin, Vector2 bmax)
		{
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			var min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			var max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			return Colliders().Where(c =>
			{
				Vector2 cmin, cmax;
				c.Bounds(out cmin, out cmax);
				return (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(min, max, cmin, cmax);
			}).ToArray<Collider2D>();
		}

		// The collider's object, and the object holding the nearest Rigidbody2D at or above it when
		// that is another object, get the message.
		static void Send(BoxCollider2D col, string message, BoxCollider2D other)
		{
			if (col.destroyed) return;
			col.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Transform body = col.transform;
			while (body != null && body.GetComponent<Rigidbody2D>() == null) body = body.parent;
			if (body != null && body != col.transform) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}

		// One fixed step: swings end, bodies move, then every overlapping pair whose layers collide
		// gets OnTriggerEnter2D the first time and OnTriggerStay2D on later steps.
		internal static void Step(float dt)
		{
			foreach (Animator anim in Engine.objects.SelectMany(g => g.components.OfType<Animator>()).ToList()) anim.EndSwing();
			foreach (Rigidbody2D rb in Engine.objects.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
			{
				if (rb.isKinematic) continue;
				rb.velocity = rb.velocity + new Vector2(0, -9.81f * rb.gravityScale * dt);
				rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
			}
			List<BoxCollider2D> cols = Colliders();
			var bounds = cols.Select(c => { Vector2 a, b; c.Bounds(out a, out b); return (a, b); }).ToList();
			var now = new List<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (collide[cols[i].gameObject.layer, cols[j].gameObject.layer] && Overlap(bounds[i].a, bounds[i].b, bounds[j].a, bounds[j].b))
						now.Add((cols[i], cols[j]));
			var previous = touching;
			touching = new HashSet<(BoxCollider2D, BoxCollider2D)>(now);
			// No OnTriggerExit2D is sent here when a pair separates, and neither collider needs a
			// Rigidbody2D; Unity does both differently.
			foreach (var pair in now)
			{
				bool stay = previous.Contains(pair);
				string message = stay ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Send(pair.Item1, message, pair.Item2);
				Send(pair.Item2, message, pair.Item1);
			}
		}
	}
}
