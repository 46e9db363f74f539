// Stand-in for the Unity engine: colliders, Rigidbody, collisions, ray casts and physic materials.
// Nothing is simulated: a Rigidbody keeps its values (forces change its velocity as one physics
// step would, nothing moves it), and ray casts answer from the enabled colliders placed in the
// scene, by their world bounds (spheres by their radius); where none was placed nothing is hit.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public enum PhysicMaterialCombine
	{
		Average = 0,
		Multiply = 1,
		Minimum = 2,
		Maximum = 3
	}

	public class PhysicMaterial : Object
	{
		public float bounciness;
		public PhysicMaterialCombine bounceCombine = PhysicMaterialCombine.Average;
	}

	public class Collider : Component
	{
		internal static readonly List<Collider> s_All = new List<Collider>();

		public bool enabled = true;
		public bool isTrigger;
		[SerializeField] PhysicMaterial m_SharedMaterial;
		bool m_Instanced;

		public Collider()
		{
			s_All.Add(this);
		}

		public PhysicMaterial sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; m_Instanced = false; }
		}

		// Like Unity: the first read gives this collider its own copy of the shared material, named "... (Instance)".
		public PhysicMaterial material
		{
			get
			{
				if (!m_Instanced)
				{
					PhysicMaterial shared = m_SharedMaterial;
					m_SharedMaterial = shared == null ? new PhysicMaterial() : new PhysicMaterial
					{
						name = shared.name + " (Instance)",
						bounciness = shared.bounciness,
						bounceCombine = shared.bounceCombine
					};
					m_Instanced = true;
				}
				return m_SharedMaterial;
			}
			set { m_SharedMaterial = value; m_Instanced = true; }
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		// World-space axis-aligned box around the collider.
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		// Distance along the ray to the collider's surface, or false when it misses (or starts inside, as in Unity).
		internal virtual bool Cast(Ray ray, out float distance)
		{
			// Slab test against the box; a ray starting inside misses.
			Bounds b = bounds;
			Vector3 min = b.center - b.extents, max = b.center + b.extents;
			Vector3 o = ray.origin, d = ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0f;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
				float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
				float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (da == 0f)
				{
					if (oa < lo || oa > hi)
						return false;
					continue;
				}
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || near < 0f)
				return false;
			distance = near;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return WorldBounds.Of(transform, center, size); }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		public override Bounds bounds
		{
			get
			{
				float r = WorldRadius;
				return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
			}
		}

		internal override bool Cast(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float q = Vector3.Dot(oc, oc) - r * r;
			float disc = b * b - q;
			if (q <= 0f || disc < 0f)
				return false;
			distance = -b - Mathf.Sqrt(disc);
			return distance >= 0f;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		/// <summary>
		/// Ray casts meet this world box through the base slab test, so a ray can hit near its
		/// corners, where Unity would test the rounded capsule shape and miss.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
				float h = Mathf.Max(height, radius * 2f);
				if (direction == 0) size.x = h;
				else if (direction == 1) size.y = h;
				else size.z = h;
				return WorldBounds.Of(transform, center, size);
			}
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Ray casts meet this mesh's world bounding box, where Unity tests the mesh's triangles.
		/// With no mesh set, the box is zero-sized at the object's position.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				if (sharedMesh == null)
					return base.bounds;
				return WorldBounds.Of(transform, sharedMesh.bounds.center, sharedMesh.bounds.size);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		/// <summary>
		/// This moves the transform at once, where Unity applies the move during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		// The velocity change one physics step of this force would give.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			velocity += VelocityChange(force, mode);
		}

		// Off-centre pushes would also spin the body; only the velocity change is kept.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
		}

		public void AddTorque(Vector3 torque)
		{
			AddTorque(torque, ForceMode.Force);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic)
				return;
			// Unity scales torque by the body's inertia tensor and clamps the spin to
			// Physics.maxAngularVelocity. Here the torque is divided by mass as a force would be,
			// with no clamp. For example, a Force-mode torque of 2 on mass 2 with a step of 0.02
			// adds 2 × (0.02 / 2) = 0.02.
			angularVelocity += VelocityChange(torque, mode);
		}

		Vector3 VelocityChange(Vector3 f, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Impulse: return f / m;
				case ForceMode.VelocityChange: return f;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				default: return f * (Time.fixedDeltaTime / m);
			}
		}

		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		// Sleeping is the simulation's business; nothing to wake here.
		public void WakeUp()
		{
		}
	}

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal)
		{
			this.point = point;
			this.normal = normal;
		}

		public Vector3 point { get; private set; }
		public Vector3 normal { get; private set; }
	}

	// What OnCollisionEnter/Stay/Exit receive. Nothing here collides, so only a host or test makes one.
	public class Collision
	{
		public Collision(Collider collider, ContactPoint[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts ?? new ContactPoint[0];
		}

		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		public GameObject gameObject
		{
			get { return collider != null ? collider.gameObject : null; }
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}

		public Rigidbody rigidbody
		{
			get { return collider != null ? collider.attachedRigidbody : null; }
		}
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static float maxAngularVelocity { get; set; } = 7f;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		// The nearest enabled collider on an active object in the mask whose shape the ray meets within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			float best = float.PositiveInfinity;
			Collider.s_All.RemoveAll(c => c == null);
			foreach (Collider c in Collider.s_All)
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float d;
				if (c.Cast(ray, out d) && d <= maxDistance && d < best)
				{
					best = d;
					Vector3 p = ray.GetPoint(d);
					hitInfo = new RaycastHit { point = p, distance = d, collider = c, normal = SurfaceNormal(c, p, ray.direction) };
				}
			}
			return hitInfo.collider != null;
		}

		static Vector3 SurfaceNormal(Collider c, Vector3 point, Vector3 rayDirection)
		{
			Vector3 n;
			if (c is SphereCollider)
				n = point - c.transform.TransformPoint(((SphereCollider)c).center);
			else
			{
				// Boxes, capsules and meshes all get the normal of the world-bounds face nearest
				// the hit point. Unity gives the shape's true surface normal, which differs for
				// rotated boxes, capsules and meshes.
				Bounds b = c.bounds;
				Vector3 local = point - b.center;
				Vector3 e = b.extents;
				float dx = e.x > 0f ? Mathf.Abs(local.x) / e.x : 0f;
				float dy = e.y > 0f ? Mathf.Abs(local.y) / e.y : 0f;
				float dz = e.z > 0f ? Mathf.Abs(local.z) / e.z : 0f;
				if (dx >= dy && dx >= dz) n = new Vector3(Mathf.Sign(local.x), 0f, 0f);
				else if (dy >= dz) n = new Vector3(0f, Mathf.Sign(local.y), 0f);
				else n = new Vector3(0f, 0f, Mathf.Sign(local.z));
			}
			return n.sqrMagnitude > 0f ? n.normalized : -rayDirection;
		}
	}
}
