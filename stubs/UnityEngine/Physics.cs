// Stand-in for the Unity engine's physics (Physics, Collider, BoxCollider, Collision,
// ContactPoint): boxes in x and y only, with only the members the game's scripts and the example
// call. Host runs the contacts each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(scale, center);
			Vector3 half = Vector3.Scale(scale, size) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y));
			min = c - half;
			max = c + half;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		internal static readonly HashSet<int> ignored = new HashSet<int>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add(1 << layer1 | 1 << layer2);
		}

		// The nearest enabled collider whose box holds the ray's x and y; layer 2 is Ignore Raycast.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (BoxCollider c in Host.Colliders())
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				if (c.gameObject.layer != 2 && ray.origin.x >= min.x && ray.origin.x <= max.x && ray.origin.y >= min.y && ray.origin.y <= max.y
					&& (hit.collider == null || c.transform.position.z < hit.collider.transform.position.z))
					hit.collider = c;
			}
			return hit.collider != null;
		}

		// Each pair whose boxes begin to overlap this frame gets OnTriggerEnter, or OnCollisionEnter
		// with one contact at the centre of the overlap when neither is a trigger.
		internal static void Step(HashSet<(Collider, Collider)> touching)
		{
			List<BoxCollider> all = Host.Colliders();
			List<(BoxCollider, BoxCollider, Vector3)> entered = new List<(BoxCollider, BoxCollider, Vector3)>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					BoxCollider a = all[i], b = all[j];
					Vector3 amin, amax, bmin, bmax;
					a.Bounds(out amin, out amax);
					b.Bounds(out bmin, out bmax);
					if (ignored.Contains(1 << a.gameObject.layer | 1 << b.gameObject.layer)
						|| amax.x < bmin.x || bmax.x < amin.x || amax.y < bmin.y || bmax.y < amin.y)
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						entered.Add((a, b, new Vector3((Math.Max(amin.x, bmin.x) + Math.Min(amax.x, bmax.x)) / 2, (Math.Max(amin.y, bmin.y) + Math.Min(amax.y, bmax.y)) / 2)));
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var (a, b, point) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Host.Send(a.gameObject, "OnTriggerEnter", b);
					Host.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					ContactPoint[] contacts = { new ContactPoint { point = point } };
					Host.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = contacts });
					Host.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = contacts });
				}
			}
		}
	}
}
