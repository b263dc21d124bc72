// Stand-in for the Unity engine's physics, plain: there is no simulation. Colliders have world
// bounds that Physics.Raycast and SphereCast test, a Rigidbody holds its velocities and forces change
// them by the force mode, and trigger and collision messages are sent by the host.
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }

	public struct Ray
	{
		Vector3 m_Direction;
		public Vector3 origin;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public Vector3 ClosestPoint(Vector3 p) { return Vector3.Min(Vector3.Max(p, min), max); }

		/// <summary>Distance along the ray to where it enters the box; false when it starts inside or misses.</summary>
		internal bool Enter(Ray ray, out float distance, out Vector3 normal)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
				if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) { distance = 0; return false; } continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				Vector3 n = Vector3.zero;
				n[i] = d > 0 ? -1 : 1;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; normal = n; }
				tmax = Mathf.Min(tmax, t2);
			}
			distance = tmin;
			return tmin <= tmax && tmin >= 0;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		protected virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }

		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds;
				Vector3 lo = Vector3.one * float.PositiveInfinity, hi = Vector3.one * float.NegativeInfinity;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 w = transform.TransformPoint(corner);
					lo = Vector3.Min(lo, w);
					hi = Vector3.Max(hi, w);
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (!bounds.Enter(ray, out float d, out Vector3 n) || d > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		protected override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// Unlike Unity, where rays hit the sphere's surface, this stub treats the sphere as a cube
		/// of side 2 × radius, so Raycast and SphereCast hit that cube, corners included.
		/// </summary>
		protected override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;

		protected override Bounds LocalBounds
		{
			get
			{
				Vector3 size = Vector3.one * radius * 2f;
				size[direction] = Mathf.Max(height, radius * 2f);
				return new Bounds(center, size);
			}
		}
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.3f;
		/// <summary>
		/// These values are only stored here: no torque turns the wheel and rpm stays as set, while
		/// Unity's WheelCollider applies the torques and reports rpm.
		/// </summary>
		public float motorTorque, brakeTorque, steerAngle, rpm;
		protected override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default(WheelHit);
			Vector3 from = transform.TransformPoint(center);
			Transform body = attachedRigidbody != null ? attachedRigidbody.transform : transform.root;
			RaycastHit found = default(RaycastHit);
			bool grounded = false;
			foreach (RaycastHit h in Physics.RaycastAll(new Ray(from, -transform.up), radius + suspensionDistance, -5))
				if (!h.collider.isTrigger && !h.transform.IsChildOf(body) && (!grounded || h.distance < found.distance)) { found = h; grounded = true; }
			// force is always 1 here, whereas Unity reports the suspension force at the contact.
			if (grounded) hit = new WheelHit { point = found.point, normal = found.normal, collider = found.collider, force = 1f };
			return grounded;
		}
	}

	public struct WheelHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public float force;
	}

	public class Collider2D : Behaviour { }

	/// <summary>What the host hands to OnCollisionEnter: the other collider and the relative velocity.</summary>
	public class Collision
	{
		public Collision(Collider other, Vector3 relativeVelocity = default(Vector3))
		{
			collider = other;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f;
		public bool isKinematic;

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		/// <summary>
		/// Velocity changes at once in this stub, while Unity applies the force during the next
		/// physics step. ForceMode.VelocityChange is absent from the enum, and any mode value not
		/// listed leaves velocity unchanged.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
			}
		}


		/// <summary>Pushes away from the explosion, lowered by upwardsModifier, fading to nothing at radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 centre = worldCenterOfMass;
			float distance = Vector3.Distance(centre, explosionPosition);
			if (explosionRadius > 0 && distance > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
			Vector3 dir = (centre - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(dir * explosionForce * falloff, mode);
		}
	}

	public static class Physics
	{
		public static int solverIterationCount { get; set; } = 6;

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			return Object.FindObjectsOfType<Collider>()
				.Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
				.Select(c => c.Raycast(ray, out RaycastHit h, maxDistance) ? h : (RaycastHit?)null)
				.Where(h => h.HasValue).Select(h => h.Value).OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		/// <summary>Sweeps a sphere: the ray against each collider's bounds grown by the radius.</summary>
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				b.extents += Vector3.one * radius;
				if (!b.Enter(ray, out float d, out Vector3 n) || d > maxDistance || found && d >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = ray.GetPoint(d) - n * radius, normal = n, distance = d, collider = c };
				found = true;
			}
			return found;
		}
	}
}
