// Stands in for the Unity engine's physics: Physics.gravity, Rigidbody, Sphere/BoxCollider, collision
// and trigger messages, Collider.Raycast (box colliders only). Plain: bodies integrate forces and
// velocity each fixed step, overlaps are tested in 3D (boxes turn about z only), and a solid contact
// stops a body's sphere from moving into the other collider (no bounciness, no friction).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public enum ForceMode { Force = 0, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints {
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezeRotation = 112, FreezeAll = 126
	}

	public struct Ray {
		Vector3 m_Origin, m_Direction;

		public Ray(Vector3 origin, Vector3 direction) {
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
	}

	// The game only asks whether a ray hit, so nothing about the hit is kept.
	public struct RaycastHit {
	}

	public struct ContactPoint {
		internal ContactPoint(Vector3 point) {
			this.point = point;
		}

		public Vector3 point { get; }
	}

	public class Collision {
		internal Collision(Collider other, ContactPoint[] contacts) {
			collider = other;
			this.contacts = contacts;
		}

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts { get; }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		// Forces wait for the next step, as in Unity: accelerations (per second) and velocity changes.
		Vector3 pendingAcceleration, pendingVelocityChange;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			switch (mode) {
			case ForceMode.Force: pendingAcceleration += force / mass; break;
			case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
		}

		internal void Integrate(float dt) {
			Vector3 v = velocity + pendingVelocityChange + pendingAcceleration * dt;
			if (useGravity)
				v += Physics.gravity * dt;
			pendingAcceleration = Vector3.zero;
			pendingVelocityChange = Vector3.zero;
			v *= Math.Clamp(1 - drag * dt, 0f, 1f);
			v = Free(v);
			velocity = v;
			if (v.x != 0 || v.y != 0 || v.z != 0)
				transform.position = transform.position + v * dt;

			Vector3 w = angularVelocity;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			angularVelocity = w;
			if (w.z != 0)
				transform.rotation = Quaternion.Euler(0, 0, w.z * dt * Physics.RadToDeg) * transform.rotation;
		}

		// A movement with the frozen axes left out.
		internal Vector3 Free(Vector3 v) {
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			return v;
		}

		// A sphere of this body that overlaps a solid collider leaves it along the contact normal and
		// loses the part of its velocity that goes into it, so a body landing on a slope moves along it.
		// A centre inside the other collider gives no normal: the body is left where it is.
		internal void Resolve(SphereCollider sphere, Collider other) {
			Vector3 centre = sphere.Centre(), d = centre - other.ClosestPoint(centre);
			float length = d.magnitude, depth = sphere.WorldRadius() - length;
			if (length < 1e-6f || depth <= 0)
				return;
			Vector3 normal = d / length;
			transform.position = transform.position + Free(normal * depth);
			float into = Physics.Dot(velocity, normal);
			if (into < 0)
				velocity = Free(velocity - normal * into);
		}
	}

	public abstract class Collider : Component {
		public bool isTrigger;

		// The nearest Rigidbody on this object or a parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		// Against this collider alone; a ray that starts inside misses, as in Unity. Only a box collider
		// is hit (the game casts rays only at its cannon button, a box in the scenes).
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			BoxCollider box = this as BoxCollider;
			if (box == null || !gameObject.activeInHierarchy)
				return false;
			float distance;
			return box.RayHit(ray, out distance) && distance <= maxDistance;
		}

		// The collider's centre: the object's position.
		internal Vector3 Centre() {
			return transform.position;
		}

		// The point of this collider's volume nearest to p (p itself when inside).
		internal abstract Vector3 ClosestPoint(Vector3 p);

		internal static bool Overlap(Collider a, Collider b) {
			if (a is SphereCollider sa && b is SphereCollider sb) {
				float r = sa.WorldRadius() + sb.WorldRadius();
				return Physics.SqrDistance(sa.Centre(), sb.Centre()) <= r * r;
			}
			if (a is SphereCollider s1 && b is BoxCollider b1)
				return SphereBox(s1, b1);
			if (a is BoxCollider b2 && b is SphereCollider s2)
				return SphereBox(s2, b2);
			if (a is BoxCollider ba && b is BoxCollider bb)
				return BoxCollider.Overlap(ba, bb);
			return false;
		}

		static bool SphereBox(SphereCollider s, BoxCollider b) {
			Vector3 c = s.Centre();
			float r = s.WorldRadius();
			return Physics.SqrDistance(b.ClosestPoint(c), c) <= r * r;
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal float WorldRadius() {
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		internal override Vector3 ClosestPoint(Vector3 p) {
			Vector3 c = Centre();
			Vector3 d = p - c;
			float r = WorldRadius(), length = d.magnitude;
			return length <= r ? p : c + d * (r / length);
		}
	}

	// A box turned about z by the transform's z angle (the game is flat; other turns are ignored).
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		// Half extents in world units, and the cosine and sine of the z angle.
		void Frame(out Vector3 half, out float cos, out float sin) {
			Vector3 s = transform.lossyScale;
			half = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
			float angle = transform.eulerAngles.z / Physics.RadToDeg;
			cos = (float)Math.Cos(angle);
			sin = (float)Math.Sin(angle);
		}

		internal override Vector3 ClosestPoint(Vector3 p) {
			Vector3 c = Centre(), half;
			float cos, sin;
			Frame(out half, out cos, out sin);
			float dx = p.x - c.x, dy = p.y - c.y;
			float lx = Math.Clamp(dx * cos + dy * sin, -half.x, half.x);
			float ly = Math.Clamp(-dx * sin + dy * cos, -half.y, half.y);
			float lz = Math.Clamp(p.z - c.z, -half.z, half.z);
			return new Vector3(c.x + lx * cos - ly * sin, c.y + lx * sin + ly * cos, c.z + lz);
		}

		internal static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 ca = a.Centre(), cb = b.Centre(), ha, hb;
			float cosA, sinA, cosB, sinB;
			a.Frame(out ha, out cosA, out sinA);
			b.Frame(out hb, out cosB, out sinB);
			if (Math.Abs(cb.z - ca.z) > ha.z + hb.z)
				return false;
			float dx = cb.x - ca.x, dy = cb.y - ca.y;
			float[] axes = { cosA, sinA, -sinA, cosA, cosB, sinB, -sinB, cosB };
			for (int i = 0; i < axes.Length; i += 2) {
				float ax = axes[i], ay = axes[i + 1];
				float ra = ha.x * Math.Abs(cosA * ax + sinA * ay) + ha.y * Math.Abs(-sinA * ax + cosA * ay);
				float rb = hb.x * Math.Abs(cosB * ax + sinB * ay) + hb.y * Math.Abs(-sinB * ax + cosB * ay);
				if (Math.Abs(dx * ax + dy * ay) > ra + rb)
					return false;
			}
			return true;
		}

		// The distance along the ray to where it enters the box.
		internal bool RayHit(Ray ray, out float distance) {
			distance = 0;
			Vector3 c = Centre(), half, o = ray.origin - c, d = ray.direction;
			float cos, sin;
			Frame(out half, out cos, out sin);
			// Ray in the box's own frame, slab by slab.
			float[] origin = { o.x * cos + o.y * sin, -o.x * sin + o.y * cos, o.z };
			float[] dir = { d.x * cos + d.y * sin, -d.x * sin + d.y * cos, d.z };
			float[] h = { half.x, half.y, half.z };
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			for (int k = 0; k < 3; k++) {
				if (Math.Abs(dir[k]) < 1e-9f) {
					if (Math.Abs(origin[k]) > h[k])
						return false;
					continue;
				}
				float t1 = (-h[k] - origin[k]) / dir[k], t2 = (h[k] - origin[k]) / dir[k];
				if (t1 > t2) {
					float t = t1; t1 = t2; t2 = t;
				}
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax)
					return false;
			}
			if (tMin < 0)
				return false;
			distance = tMin;
			return true;
		}
	}

	public static class Physics {
		internal const float RadToDeg = 57.29578f;

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Pairs overlapping after the last step; true for a trigger pair.
		static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>(new PairComparer());

		[HostReset]
		internal static void ResetPhysics() {
			gravity = new Vector3(0, -9.81f, 0);
			touching.Clear();
		}

		// Called by the engine core once per fixed step, after FixedUpdate, while timeScale > 0.
		internal static void Simulate(float dt) {
			List<GameObject> objects = new List<GameObject>();
			foreach (GameObject go in Host.SceneObjects)
				if (go != null && go.activeInHierarchy)
					objects.Add(go);

			foreach (GameObject go in objects)
				foreach (Rigidbody body in go.GetComponents<Rigidbody>())
					body.Integrate(dt);

			List<Collider> colliders = new List<Collider>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in objects) {
				foreach (Collider c in go.GetComponents<Collider>()) {
					colliders.Add(c);
					bodies.Add(c.attachedRigidbody);
				}
			}

			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>(new PairComparer());
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Rigidbody bi = bodies[i], bj = bodies[j];
					if (ReferenceEquals(bi, null) && ReferenceEquals(bj, null))
						continue;
					if (ReferenceEquals(bi, bj) || colliders[i].gameObject == colliders[j].gameObject)
						continue;
					if (Collider.Overlap(colliders[i], colliders[j]))
						now[new Pair(colliders[i], colliders[j])] = colliders[i].isTrigger || colliders[j].isTrigger;
				}
			}

			foreach (KeyValuePair<Pair, bool> pair in now) {
				if (pair.Value)
					continue;
				Resolve(pair.Key.a, pair.Key.b);
				Resolve(pair.Key.b, pair.Key.a);
			}

			// Exits first (a pair that turned between trigger and solid leaves one kind and enters the other).
			List<KeyValuePair<Pair, bool>> previous = new List<KeyValuePair<Pair, bool>>(touching);
			foreach (KeyValuePair<Pair, bool> old in previous) {
				bool trigger;
				if (!now.TryGetValue(old.Key, out trigger) || trigger != old.Value)
					SendBoth(old.Key, old.Value, "Exit");
			}
			foreach (KeyValuePair<Pair, bool> pair in now) {
				bool trigger;
				bool stay = touching.TryGetValue(pair.Key, out trigger) && trigger == pair.Value;
				SendBoth(pair.Key, pair.Value, stay ? "Stay" : "Enter");
			}
			touching = now;
		}

		static void Resolve(Collider self, Collider other) {
			Rigidbody body = self.attachedRigidbody;
			if (self is SphereCollider sphere && !ReferenceEquals(body, null))
				body.Resolve(sphere, other);
		}

		static void SendBoth(Pair pair, bool trigger, string phase) {
			Send(pair.a, pair.b, trigger, phase);
			Send(pair.b, pair.a, trigger, phase);
		}

		// Never to a destroyed or inactive object; the other side may be gone (it is still named).
		static void Send(Collider self, Collider other, bool trigger, string phase) {
			if (self == null || self.gameObject == null || !self.gameObject.activeInHierarchy)
				return;
			if (trigger) {
				self.gameObject.SendMessage("OnTrigger" + phase, other, SendMessageOptions.DontRequireReceiver);
				return;
			}
			ContactPoint[] contacts = new ContactPoint[0];
			if (phase != "Exit")
				contacts = new[] { new ContactPoint(other.ClosestPoint(self.Centre())) };
			self.gameObject.SendMessage("OnCollision" + phase, new Collision(other, contacts), SendMessageOptions.DontRequireReceiver);
		}

		internal static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static float SqrDistance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return Dot(d, d);
		}

		struct Pair {
			public readonly Collider a, b;
			public Pair(Collider a, Collider b) {
				this.a = a;
				this.b = b;
			}
		}

		// By reference, either way round.
		class PairComparer : IEqualityComparer<Pair> {
			public bool Equals(Pair x, Pair y) {
				return (ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b)) || (ReferenceEquals(x.a, y.b) && ReferenceEquals(x.b, y.a));
			}

			public int GetHashCode(Pair p) {
				return RuntimeHelpers.GetHashCode(p.a) ^ RuntimeHelpers.GetHashCode(p.b);
			}
		}
	}
}
