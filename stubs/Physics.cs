// Stand-in for the game engine's physics and navigation (UnityEngine), kept plain: a Collider is
// an axis-aligned box, a CharacterController moves along flat ground, and the navmesh is open
// everywhere, so a path runs straight from its start to its end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The box's centre, from the object's position, and its full size.</summary>
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(Collider other)
		{
			Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves by the motion's horizontal part: the ground is flat and y stays.</summary>
		public void Move(Vector3 motion)
		{
			if (enabled)
				transform.position += new Vector3(motion.x, 0, motion.z);
		}

		public bool SimpleMove(Vector3 speed)
		{
			Move(speed * Time.deltaTime);
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Every enabled box the ray enters within maxDistance of its origin.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Loop.Colliders())
			{
				float near = 0, far = maxDistance;
				if (Slab(origin.x, d.x, c.Min.x, c.Max.x, ref near, ref far) && Slab(origin.y, d.y, c.Min.y, c.Max.y, ref near, ref far)
					&& Slab(origin.z, d.z, c.Min.z, c.Max.z, ref near, ref far))
					hits.Add(new RaycastHit { collider = c });
			}
			return hits.ToArray();
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f)
				return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			return true;
		}
	}
}
