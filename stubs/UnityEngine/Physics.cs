// Stand-in for the engine's physics: colliders as boxes (a capsule as the box around it), ray and
// capsule tests against them, trigger overlaps (Host.cs sends the messages), and rigidbodies that
// move by velocity and gravity.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger { get; set; }

		internal bool Live { get { return isEnabled && !destroyed && go.activeInHierarchy && !go.asset; } }

		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return new Vector3(1, 1, 1); } }

		// The half extents of the box in world units, along the transform's axes.
		internal Vector3 HalfExtents { get { return Vector3.Scale(transform.lossyScale, Size) * 0.5f; } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(Center); } }

		// A ray from a touch put down on an object hits that object's collider only; any other ray
		// is tested against this collider's box.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!Live) return false;
			if (ray.target != null)
			{
				if (ray.target != go) return false;
				hitInfo.hitCollider = this;
				hitInfo.hitPoint = transform.position;
				hitInfo.distance = Vector3.Distance(ray.origin, transform.position);
				return true;
			}
			float d;
			if (!Intersect(ray.origin, ray.direction, out d) || d > maxDistance) return false;
			hitInfo.hitCollider = this;
			hitInfo.hitPoint = ray.origin + ray.direction * d;
			hitInfo.distance = d;
			return true;
		}

		// Slab test of the ray against the oriented box.
		internal bool Intersect(Vector3 origin, Vector3 direction, out float distance)
		{
			distance = 0;
			Quaternion inv = transform.rotation.inverse;
			Vector3 o = inv.Apply(origin - WorldCenter), dir = inv.Apply(direction), h = HalfExtents;
			float tMin = 0, tMax = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, hs = { Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z) };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < -hs[i] || os[i] > hs[i]) return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			distance = tMin;
			return true;
		}

		// The distance from a world point to the box (0 inside).
		internal float DistanceTo(Vector3 p)
		{
			Vector3 l = transform.rotation.inverse.Apply(p - WorldCenter), h = HalfExtents;
			float dx = Math.Max(Math.Abs(l.x) - Math.Abs(h.x), 0), dy = Math.Max(Math.Abs(l.y) - Math.Abs(h.y), 0), dz = Math.Max(Math.Abs(l.z) - Math.Abs(h.z), 0);
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		// The world box around this collider, for overlap tests.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = WorldCenter, h = HalfExtents;
			Quaternion r = transform.rotation;
			Vector3 ax = r.Apply(new Vector3(h.x, 0, 0)), ay = r.Apply(new Vector3(0, h.y, 0)), az = r.Apply(new Vector3(0, 0, h.z));
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = c - e;
			max = c + e;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 aMin, aMax, bMin, bMax;
			Bounds(out aMin, out aMax);
			other.Bounds(out bMin, out bMax);
			return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 boxSize = new Vector3(1, 1, 1);
		Vector3 boxCenter = Vector3.zero;

		public Vector3 size { get { return boxSize; } set { boxSize = value; } }
		public Vector3 center { get { return boxCenter; } set { boxCenter = value; } }

		internal override Vector3 Center { get { return boxCenter; } }
		internal override Vector3 Size { get { return boxSize; } }
	}

	public class CapsuleCollider : Collider
	{
		float capsuleRadius = 0.5f;
		float capsuleHeight = 2f;

		public float radius { get { return capsuleRadius; } set { capsuleRadius = value; } }

		internal override Vector3 Size
		{
			get { return new Vector3(capsuleRadius * 2, Math.Max(capsuleHeight, capsuleRadius * 2), capsuleRadius * 2); }
		}
	}

	public enum ForceMode
	{
		Impulse = 1
	}

	public class Rigidbody : Component
	{
		bool gravity = true;
		internal Vector3 velocity;
		internal Vector3 angularVelocity;

		public bool isKinematic { get; set; }
		public bool useGravity { get { return gravity; } set { gravity = value; } }

		// An impulse changes the velocity at once (a mass of 1).
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }

		public void AddTorque(float x, float y, float z, ForceMode mode) { angularVelocity = angularVelocity + new Vector3(x, y, z); }

		internal void Move(float deltaTime)
		{
			if (isKinematic || !go.activeInHierarchy) return;
			if (gravity) velocity = velocity + new Vector3(0, -9.81f, 0) * deltaTime;
			transform.position = transform.position + velocity * deltaTime;
			Vector3 turn = angularVelocity * (deltaTime * 180f / (float)Math.PI);
			transform.rotation = Quaternion.Mul(Quaternion.Euler(turn), transform.rotation);
		}
	}

	public static class Physics
	{
		// The nearest live collider whose object's layer is in the mask, within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Host.Colliders())
			{
				if ((layerMask & (1 << c.go.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					found = true;
				}
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction, null), out hitInfo, distance, layerMask);
		}

		// Whether any live collider in the mask comes within radius of the segment start-end.
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
		{
			foreach (Collider c in Host.Colliders())
			{
				if ((layerMask & (1 << c.go.layer)) == 0) continue;
				for (int i = 0; i <= 16; i++)
					if (c.DistanceTo(start + (end - start) * (i / 16f)) <= radius) return true;
			}
			return false;
		}
	}
}
