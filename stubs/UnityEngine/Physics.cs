// Stand-in for the Unity engine: physics as state (Rigidbody, colliders as boxes, raycasts, joints, collisions).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// Keeps the body's state; forces change the velocities at once (no simulation moves anything).
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass, inertiaTensor = Vector3.one;
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		/// Sleeping bodies stand still; with no simulation, waking changes nothing.
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }

		Vector3 Change(Vector3 amount, ForceMode mode, float m)
		{
			switch (mode) {
				case ForceMode.Force: return amount / m * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
				case ForceMode.Impulse: return amount / m;
				default: return amount;
			}
		}

		static Vector3 Freeze(Vector3 v, RigidbodyConstraints c, int shift)
		{
			if (((int)c >> shift & 1) != 0) v.x = 0f;
			if (((int)c >> shift & 2) != 0) v.y = 0f;
			if (((int)c >> shift & 4) != 0) v.z = 0f;
			return v;
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			velocity = Freeze(velocity + Change(force, mode, Math.Max(mass, 1e-7f)), constraints, 1);
		}

		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic)
				return;
			// Torque changes the angular velocity as if inertia were one on every axis, ignoring
			// mass and inertiaTensor. Unity scales the change by the body's inertia tensor.
			Vector3 w = Freeze(angularVelocity + Change(torque, mode, 1f), constraints, 4);
			float m = w.magnitude;
			angularVelocity = m > maxAngularVelocity ? w * (maxAngularVelocity / m) : w;
		}

		/// A push away from the explosion, weaker with distance, none beyond the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = worldCenterOfMass - from;
			float distance = d.magnitude;
			if (explosionRadius > 0f && distance > explosionRadius)
				return;
			float f = explosionRadius > 0f ? explosionForce * (1f - distance / explosionRadius) : explosionForce;
			AddForce((distance > 1e-5f ? d / distance : Vector3.up) * f, mode);
		}
	}

	/// A box around its transform: a unit box scaled by the transform (BoxCollider: its center and size).
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;

		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentTransform) {
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body)
						return body;
				}
				return null;
			}
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = Center - Size / 2f, max = Center + Size / 2f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < min[i] || o[i] > max[i])
						return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) {
					float s = t1; t1 = t2; t2 = s;
				}
				if (t1 > near) {
					near = t1;
					axis = i;
				}
				far = Math.Min(far, t2);
			}
			if (near > far || far < 0f || near < 0f || near > maxDistance)
				return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0f ? -1f : 1f;
			hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this, normal = t.TransformDirection(n).normalized };
			return true;
		}

		internal float DistanceTo(Vector3 point)
		{
			Vector3 local = transform.InverseTransformPoint(point), min = Center - Size / 2f, max = Center + Size / 2f;
			Vector3 closest = new Vector3(Mathf.Clamp(local.x, min.x, max.x), Mathf.Clamp(local.y, min.y, max.y), Mathf.Clamp(local.z, min.z, max.z));
			return (transform.TransformPoint(closest) - point).magnitude;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in PlayerLoop.objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Collider coll && coll.Live)
						yield return coll;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		/// The nearest live collider on the layers of the mask that the ray meets within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Colliders())
				if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Raycast(ray, out RaycastHit hit, distance) && (!found || hit.distance < hitInfo.distance)) {
					hitInfo = hit;
					found = true;
				}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance);
		}

		/// The live colliders whose box reaches within the radius of the center.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (c.DistanceTo(position) <= radius)
					found.Add(c);
			return found.ToArray();
		}
	}

	/// What the host delivers with OnCollision* messages; gameObject and rigidbody follow the collider when not set.
	public class Collision
	{
		GameObject other;
		Rigidbody body;
		public Collider collider { get; set; }
		public GameObject gameObject { get { return other ?? collider?.gameObject; } set { other = value; } }
		public Rigidbody rigidbody { get { return body ?? collider?.attachedRigidbody; } set { body = value; } }
		public Transform transform { get { return gameObject?.transform; } }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; set; }
		public Vector3 impactForceSum { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public struct SoftJointLimit
	{
		public float limit, spring, damper, bounciness;
	}

	/// <summary>
	/// A joint here only holds its settings: nothing ties its body to connectedBody. In Unity the
	/// joint constrains how the two bodies move.
	/// </summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right, anchor;
	}

	public class CharacterJoint : Joint
	{
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
	}
}
