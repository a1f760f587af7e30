/*
 * Stand-in for the engine's physics, with axis-aligned boxes: Collider and BoxCollider,
 * CharacterController.Move (stops against enabled non-trigger colliders of active objects, steps
 * up ledges lower than stepOffset, keeps isGrounded and sends OnControllerColliderHit) and
 * Physics.Raycast (the nearest collider along the ray, triggers included as in the engine).
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		CollidedSides = 1,
		CollidedAbove = 2,
		CollidedBelow = 4
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds
		{
			get { return GetBounds(); }
		}

		internal virtual Bounds GetBounds()
		{
			return new Bounds(transform.position, Vector3.zero);
		}

		internal bool Solid
		{
			get { return enabled && gameObject.active && !gameObject.isAsset; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Bounds GetBounds()
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// The controller is an axis-aligned box of these fixed sizes, unlike Unity's capsule,
		/// whose radius, height and stepOffset are settable properties.
		/// </summary>
		const float radius = 0.5f;
		const float height = 2f;
		const float stepOffset = 0.3f;
		[NonSerialized] bool grounded;

		public bool isGrounded
		{
			get { return grounded; }
		}

		internal override Bounds GetBounds()
		{
			return new Bounds(transform.position, new Vector3(radius * 2f, height, radius * 2f));
		}

		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			List<Collider> solids = new List<Collider>();
			foreach (Collider c in Engine.colliders)
			{
				if (c != this && c.Solid && !c.isTrigger && c.transform.root != transform.root)
				{
					solids.Add(c);
				}
			}
			Bounds box = GetBounds();
			Vector3 half = box.size * 0.5f;
			Vector3 p = box.center;
			p.y += motion.y;
			foreach (Collider c in solids)
			{
				Bounds b = c.bounds;
				if (Overlaps(p, half, b))
				{
					bool down = motion.y <= 0f;
					p.y = down ? b.max.y + half.y : b.min.y - half.y;
					flags |= down ? CollisionFlags.CollidedBelow : CollisionFlags.CollidedAbove;
					hits.Add(Hit(c, new Vector3(0f, down ? 1f : -1f, 0f), motion));
				}
			}
			for (int axis = 0; axis < 3; axis += 2)
			{
				float step = axis == 0 ? motion.x : motion.z;
				if (step == 0f)
				{
					continue;
				}
				if (axis == 0) p.x += step; else p.z += step;
				foreach (Collider c in solids)
				{
					Bounds b = c.bounds;
					if (!Overlaps(p, half, b))
					{
						continue;
					}
					if (b.max.y - (p.y - half.y) <= stepOffset)
					{
						p.y = b.max.y + half.y;
						flags |= CollisionFlags.CollidedBelow;
						continue;
					}
					float sign = Math.Sign(step);
					if (axis == 0)
					{
						p.x = sign > 0 ? b.min.x - half.x : b.max.x + half.x;
						hits.Add(Hit(c, new Vector3(-sign, 0f, 0f), motion));
					}
					else
					{
						p.z = sign > 0 ? b.min.z - half.z : b.max.z + half.z;
						hits.Add(Hit(c, new Vector3(0f, 0f, -sign), motion));
					}
					flags |= CollisionFlags.CollidedSides;
				}
			}
			transform.position = p;
			grounded = (flags & CollisionFlags.CollidedBelow) != 0;
			foreach (ControllerColliderHit hit in hits)
			{
				SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			}
			return flags;
		}

		static ControllerColliderHit Hit(Collider c, Vector3 normal, Vector3 motion)
		{
			return new ControllerColliderHit { collider = c, normal = normal, moveDirection = motion.normalized };
		}

		static bool Overlaps(Vector3 p, Vector3 half, Bounds b)
		{
			const float e = 1e-4f;
			Vector3 min = b.min;
			Vector3 max = b.max;
			return p.x - half.x < max.x - e && p.x + half.x > min.x + e
				&& p.y - half.y < max.y - e && p.y + half.y > min.y + e
				&& p.z - half.z < max.z - e && p.z + half.z > min.z + e;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		/// <summary>
		/// Internal here, unlike Unity, where RaycastHit.distance is public.
		/// </summary>
		internal float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, ~0);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.colliders)
			{
				if (!c.Solid || ((1 << c.gameObject.layer) & layerMask) == 0)
				{
					continue;
				}
				float t;
				if (Intersect(ray, c.bounds, out t) && t <= distance && (!found || t < hitInfo.distance))
				{
					found = true;
					hitInfo.distance = t;
					hitInfo.point = ray.origin + ray.direction * t;
					hitInfo.collider = c;
				}
			}
			return found;
		}

		static bool Intersect(Ray ray, Bounds b, out float t)
		{
			// near starts at 0, so a ray whose origin lies inside a box hits it at distance 0,
			// unlike Unity, whose raycasts do not detect a collider the origin is inside.
			float near = 0f;
			float far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { b.min.x, b.min.y, b.min.z };
			float[] max = { b.max.x, b.max.y, b.max.z };
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i];
				float t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far)
				{
					return false;
				}
			}
			t = near;
			return true;
		}
	}
}
