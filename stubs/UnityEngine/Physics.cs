// Stand-in for Unity's physics, with no simulation: colliders as axis-aligned boxes, raycasts,
// overlap tests and trigger messages; rigidbodies keep their values and forces move nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only BoxCollider has sized bounds and other colliders have none, so raycasts and
	/// OverlapSphere skip them, while Unity tests every collider shape.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				// Rotation is ignored here, where Unity's bounds grow to enclose a rotated box.
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle;
		public float rpm { get { return 0; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public bool isKinematic;
		public void AddForce(Vector3 force) { }
		internal Vector3 torque;
		/// <summary>
		/// Overwrites the stored torque, where Unity adds each call's torque to the rest.
		/// </summary>
		public void AddTorque(float x, float y, float z) { torque = new Vector3(x, y, z); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "GUI", "Ground", "Explosions", "DynamicObjects" };
		/// <summary>
		/// Built-in names such as Ignore Raycast give -1 here, though Unity maps them to layers.
		/// </summary>
		public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : System.Array.IndexOf(names, layerName) is int i && i >= 0 ? i + 8 : -1; }
	}

	public static class Physics
	{
		const int DefaultMask = ~(1 << 2);

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (Component c in Engine.Components(typeof(Collider)))
				if (((Collider)c).enabled) all.Add((Collider)c);
			return all;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Cast(origin, direction.normalized, out hitInfo, distance, DefaultMask); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit hit; return Cast(start, (end - start).normalized, out hit, (end - start).magnitude, layerMask); }

		static bool Cast(Vector3 origin, Vector3 dir, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || b.size == Vector3.zero) continue;
				float enter = Enter(origin, dir, b);
				if (enter > 0 && enter <= distance && enter < hitInfo.distance)
					hitInfo = new RaycastHit { distance = enter, point = origin + dir * enter, collider = c };
			}
			return hitInfo.collider != null;
		}

		// Distance at which the ray enters the box, or -1 when it misses or starts inside.
		static float Enter(Vector3 o, Vector3 d, Bounds b)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(dir[i]) < 1e-9f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) return -1;
					continue;
				}
				float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far && near > 0 ? near : -1;
		}

		internal static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().FindAll(c => c.bounds.size != Vector3.zero && (Closest(position, c.bounds) - position).magnitude <= radius).ToArray();
		}

		static Vector3 Closest(Vector3 p, Bounds b)
		{
			return new Vector3(System.Math.Max(b.min.x, System.Math.Min(p.x, b.max.x)), System.Math.Max(b.min.y, System.Math.Min(p.y, b.max.y)), System.Math.Max(b.min.z, System.Math.Min(p.z, b.max.z)));
		}
	}
}
