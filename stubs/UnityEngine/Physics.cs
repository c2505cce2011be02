// A stand-in for the game engine's physics, without a physics engine: sphere and box colliders at
// their transform's position (boxes are not turned), rigidbodies that move by their velocity.
using System;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component {
		// The point of the shape nearest to p.
		internal abstract Vector3 Closest(Vector3 p);

		// How far along the ray the shape starts, or -1 where it misses or holds the origin.
		internal abstract float Cast(Vector3 origin, Vector3 direction);

		internal bool Touches(Collider other) {
			SphereCollider s = this as SphereCollider ?? other as SphereCollider;
			Collider o = s == this ? other : this;
			if (s != null) return Vector3.Distance(o.Closest(s.transform.position), s.transform.position) <= s.radius;
			BoxCollider a = (BoxCollider)this, b = (BoxCollider)other;
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs(d.x) <= (a.size.x + b.size.x) / 2 && Math.Abs(d.y) <= (a.size.y + b.size.y) / 2 && Math.Abs(d.z) <= (a.size.z + b.size.z) / 2;
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override Vector3 Closest(Vector3 p) {
			Vector3 d = p - transform.position;
			return d.magnitude <= radius ? p : transform.position + d.normalized * radius;
		}

		internal override float Cast(Vector3 origin, Vector3 direction) {
			Vector3 dir = direction.normalized, oc = origin - transform.position;
			float b = oc.x * dir.x + oc.y * dir.y + oc.z * dir.z;
			float disc = b * b - (oc.magnitude * oc.magnitude - radius * radius);
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Closest(Vector3 p) {
			Vector3 c = transform.position, h = size / 2;
			return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
		}

		internal override float Cast(Vector3 origin, Vector3 direction) {
			Vector3 dir = direction.normalized, c = transform.position, h = size / 2;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, e = { h.x, h.y, h.z };
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-6f) {
					if (Math.Abs(o[i]) > e[i]) return -1;
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		// Pushes the body away from the explosion, less the further it is, not at all past radius.
		// The push comes from upwardsModifier below the explosion, so it also lifts.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance > explosionRadius) return;
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			velocity += (transform.position - from).normalized * (explosionForce * (1 - distance / explosionRadius));
		}
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Host.Live(typeof(Collider))) {
				float t = c.Cast(origin, direction);
				if (t >= 0 && t < nearest) nearest = t;
			}
			if (nearest == float.MaxValue) return false;
			hitInfo.point = origin + direction.normalized * nearest;
			return true;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Host.Live(typeof(Collider)).Cast<Collider>()
				.Where(c => Vector3.Distance(c.Closest(position), position) <= radius).ToArray();
		}
	}
}
