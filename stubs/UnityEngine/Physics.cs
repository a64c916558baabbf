// Stand-in for the Unity engine's physics: axis-aligned boxes (rotation ignored). BoxCollider for scene
// objects and CharacterController for actors; a layer collision matrix; each physics step sends trigger
// and collision messages; CharacterController.Move stops at solid colliders; Raycast and Linecast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
		internal bool Overlaps(Bounds b)
		{
			const float e = 1e-4f;
			return min.x < b.max.x - e && max.x > b.min.x + e && min.y < b.max.y - e && max.y > b.min.y + e && min.z < b.max.z - e && max.z > b.min.z + e;
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Live { get { return m_enabled && !m_destroyed && gameObject.active && !gameObject.m_destroyed && !gameObject.IsAsset; } }
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			Collider c = (Collider)clone;
			c.m_enabled = m_enabled;
			c.isTrigger = isTrigger;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				// Only scale is applied to the size, so a rotated object keeps an axis-aligned box
				// of the unrotated size; Unity's bounds are the world box that encloses the
				// rotated collider.
				Vector3 s = transform.lossyScale;
				Vector3 abs = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z));
				return new Bounds(transform.TransformPoint(center), abs);
			}
		}
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			((BoxCollider)clone).center = center;
			((BoxCollider)clone).size = size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		/// <summary>
		/// Only the x scale sets the radius here; Unity sizes the sphere by the largest absolute
		/// scale on any axis.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f * Math.Abs(transform.lossyScale.x)); } }
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// slopeLimit and stepOffset are stored and copied, but Move never reads them; Unity's
		/// controller climbs steps up to stepOffset and will not walk up slopes steeper than
		/// slopeLimit.
		/// </summary>
		public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center = Vector3.zero;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public Vector3 velocity { get; private set; }

		public override Bounds bounds
		{
			// The controller is a box here rather than Unity's capsule, whose ends are rounded:
			// with radius 0.5 and height 2 it is 1 wide, 2 tall and 1 deep, and a height below 2 *
			// radius is raised to it.
			get { return new Bounds(transform.position + center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); }
		}

		/// <summary>Moves axis by axis, stopping at solid colliders; sets the flags and sends OnControllerColliderHit.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			Vector3 start = transform.position;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			for (int axis = 0; axis < 3; axis++)
			{
				float d = motion[axis];
				if (d == 0) continue;
				Bounds b = bounds;
				float allowed = d;
				Collider blocker = null;
				foreach (Collider c in Physics.Solids(this))
				{
					Bounds o = c.bounds;
					if (!OverlapOthers(b, o, axis)) continue;
					float gap = d > 0 ? o.min[axis] - b.max[axis] : o.max[axis] - b.min[axis];
					if (d > 0 ? gap < -1e-3f : gap > 1e-3f) continue;
					if (d > 0 ? gap < allowed : gap > allowed) { allowed = d > 0 ? Math.Max(0, gap) : Math.Min(0, gap); blocker = c; }
				}
				Vector3 p = transform.position;
				p[axis] += allowed;
				transform.position = p;
				if (blocker != null)
				{
					if (axis == 1) flags |= d < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					else if (axis == 0) flags |= CollisionFlags.Sides;
					Vector3 normal = Vector3.zero;
					normal[axis] = d > 0 ? -1 : 1;
					Bounds nb = bounds;
					Vector3 point = nb.center;
					point[axis] = d > 0 ? nb.max[axis] : nb.min[axis];
					// As PhysX's controller moves in a side pass and a vertical pass, a hit's direction is that pass's.
					Vector3 pass = axis == 1 ? new Vector3(0, motion.y, 0) : new Vector3(motion.x, 0, motion.z);
					hits.Add(new ControllerColliderHit(this, blocker, point, normal, pass.normalized, pass.magnitude));
				}
			}
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (ControllerColliderHit hit in hits) gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			return flags;
		}
		static bool OverlapOthers(Bounds a, Bounds b, int axis)
		{
			const float e = 1e-4f;
			for (int i = 0; i < 3; i++)
			{
				if (i == axis) continue;
				if (a.max[i] <= b.min[i] + e || a.min[i] >= b.max[i] - e)
				{
					if (i == 2 && (a.extents.z == 0 || b.extents.z == 0) && a.min.z <= b.max.z && a.max.z >= b.min.z) continue;
					return false;
				}
			}
			return true;
		}
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			CharacterController c = (CharacterController)clone;
			c.height = height; c.radius = radius; c.center = center; c.slopeLimit = slopeLimit; c.stepOffset = stepOffset;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true, freezeRotation;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public Vector3 velocity;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Velocity changes at once here; Unity applies added forces during the next physics
			// step, so a velocity read right after AddForce is still unchanged there.
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			Rigidbody r = (Rigidbody)clone;
			r.isKinematic = isKinematic; r.useGravity = useGravity; r.freezeRotation = freezeRotation;
			r.mass = mass; r.drag = drag; r.velocity = velocity;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public class ControllerColliderHit
	{
		internal ControllerColliderHit(CharacterController controller, Collider collider, Vector3 point, Vector3 normal, Vector3 moveDirection, float moveLength)
		{
			this.controller = controller; this.collider = collider; this.point = point; this.normal = normal;
			this.moveDirection = moveDirection; this.moveLength = moveLength;
		}
		public CharacterController controller { get; private set; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Vector3 point { get; private set; }
		public Vector3 normal { get; private set; }
		public Vector3 moveDirection { get; private set; }
		public float moveLength { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly bool[,] s_ignore = new bool[32, 32];
		static readonly HashSet<long> s_triggerPairs = new HashSet<long>();
		static readonly HashSet<long> s_collisionPairs = new HashSet<long>();
		static readonly Dictionary<long, Collider[]> s_pairColliders = new Dictionary<long, Collider[]>();

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { s_ignore[layer1, layer2] = s_ignore[layer2, layer1] = ignore; }
		internal static void Reset()
		{
			Array.Clear(s_ignore, 0, s_ignore.Length);
			s_triggerPairs.Clear(); s_collisionPairs.Clear(); s_pairColliders.Clear();
		}

		static List<Collider> All()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.active) foreach (Component c in go.m_components) if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
			return list;
		}
		static bool Collides(Collider a, Collider b)
		{
			return a.gameObject != b.gameObject && !s_ignore[a.gameObject.layer, b.gameObject.layer];
		}
		/// <summary>The solid colliders a controller is stopped by.</summary>
		internal static IEnumerable<Collider> Solids(CharacterController self)
		{
			foreach (Collider c in All())
				if (!c.isTrigger && c != self && Collides(self, c) && !IsChildOf(c.transform, self.transform)) yield return c;
		}
		static bool IsChildOf(Transform t, Transform parent)
		{
			for (; t != null; t = t.m_parent) if (t == parent) return true;
			return false;
		}
		static bool Moves(Collider c) { return c is CharacterController || c.attachedRigidbody != null; }
		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		/// <summary>One physics step: rigidbodies fall and move, then trigger and collision messages.</summary>
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime * Time.timeScale;
			List<Collider> all = All();
			foreach (Collider c in all)
			{
				Rigidbody rb = c.attachedRigidbody;
				if (rb == null || rb.isKinematic || c.isTrigger || rb.m_destroyed) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
				MoveBody(c, rb, rb.velocity * dt, all);
			}
			HashSet<long> triggers = new HashSet<long>(), collisions = new HashSet<long>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!Collides(a, b) || !(Moves(a) || Moves(b))) continue;
					Bounds ba = a.bounds, bb = b.bounds;
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? !Touch(ba, bb, 0) : !Touch(ba, bb, 0.01f)) continue;
					// A kinematic rigidbody touching a collider with no rigidbody still gets
					// collision messages here; Unity sends them only when at least one side has a
					// non-kinematic rigidbody.
					if (!trigger && a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					long key = Key(a, b);
					s_pairColliders[key] = new[] { a, b };
					if (trigger)
					{
						triggers.Add(key);
						string msg = s_triggerPairs.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
						a.gameObject.SendMessage(msg, b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage(msg, a, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						collisions.Add(key);
						string msg = s_collisionPairs.Contains(key) ? "OnCollisionStay" : "OnCollisionEnter";
						a.gameObject.SendMessage(msg, MakeCollision(a, b), SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage(msg, MakeCollision(b, a), SendMessageOptions.DontRequireReceiver);
					}
				}
			foreach (long key in s_triggerPairs)
				if (!triggers.Contains(key)) Exit(key, "OnTriggerExit", false);
			foreach (long key in s_collisionPairs)
				if (!collisions.Contains(key)) Exit(key, "OnCollisionExit", true);
			s_triggerPairs.Clear(); s_triggerPairs.UnionWith(triggers);
			s_collisionPairs.Clear(); s_collisionPairs.UnionWith(collisions);
		}
		static void Exit(long key, string msg, bool collision)
		{
			Collider[] pair;
			if (!s_pairColliders.TryGetValue(key, out pair)) return;
			s_pairColliders.Remove(key);
			Collider a = pair[0], b = pair[1];
			if (a.m_destroyed || b.m_destroyed || a.gameObject.m_destroyed || b.gameObject.m_destroyed) return;
			a.gameObject.SendMessage(msg, collision ? (object)MakeCollision(a, b) : b, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage(msg, collision ? (object)MakeCollision(b, a) : a, SendMessageOptions.DontRequireReceiver);
		}
		static bool Touch(Bounds a, Bounds b, float margin)
		{
			for (int i = 0; i < 3; i++)
			{
				bool flat = i == 2 && (a.extents.z == 0 || b.extents.z == 0);
				float m = flat ? 0 : margin;
				if (a.max[i] < b.min[i] - m || a.min[i] > b.max[i] + m) return false;
				if (!flat && margin == 0 && (a.max[i] <= b.min[i] || a.min[i] >= b.max[i])) return false;
			}
			return true;
		}
		static Collision MakeCollision(Collider self, Collider other)
		{
			Bounds a = self.bounds, b = other.bounds;
			Vector3 point = new Vector3(Mid(a.min.x, a.max.x, b.min.x, b.max.x), Mid(a.min.y, a.max.y, b.min.y, b.max.y), Mid(a.min.z, a.max.z, b.min.z, b.max.z));
			Rigidbody ra = self.attachedRigidbody, rb = other.attachedRigidbody;
			Vector3 rel = (rb != null ? rb.velocity : Vector3.zero) - (ra != null ? ra.velocity : Vector3.zero);
			return new Collision
			{
				collider = other,
				relativeVelocity = rel,
				contacts = new[] { new ContactPoint { point = point, normal = (a.center - b.center).normalized, thisCollider = self, otherCollider = other } }
			};
		}
		static float Mid(float amin, float amax, float bmin, float bmax) { return (Math.Max(amin, bmin) + Math.Min(amax, bmax)) / 2f; }
		/// <summary>
		/// A body that runs into a solid is pushed back to the solid's face and loses all its speed
		/// on that axis, with none of the bounce or friction that Unity's physics materials give.
		/// </summary>
		static void MoveBody(Collider self, Rigidbody rb, Vector3 motion, List<Collider> all)
		{
			for (int axis = 0; axis < 3; axis++)
			{
				float d = motion[axis];
				if (d == 0) continue;
				Vector3 p = self.transform.position;
				p[axis] += d;
				self.transform.position = p;
				foreach (Collider c in all)
				{
					if (c == self || c.isTrigger || !Collides(self, c) || IsChildOf(c.transform, self.transform)) continue;
					Bounds a = self.bounds, o = c.bounds;
					if (!a.Overlaps(o)) continue;
					float push = d > 0 ? o.min[axis] - a.max[axis] : o.max[axis] - a.min[axis];
					p = self.transform.position;
					p[axis] += push;
					self.transform.position = p;
					Vector3 v = rb.velocity;
					v[axis] = 0;
					rb.velocity = v;
				}
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				Vector3 normal;
				if (!RayBox(origin, dir, c.bounds, out t, out normal) || t > distance || t >= best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c, distance = t, point = origin + dir * t, normal = normal };
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			// Every layer is tested here; Unity's overload without a mask uses
			// DefaultRaycastLayers, which leaves out the Ignore Raycast layer.
			return Raycast(origin, direction, out hitInfo, distance, ~0);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}
		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 normal)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			normal = Vector3.zero;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				float min = b.min[i], max = b.max[i];
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min || o[i] > max) return false;
					continue;
				}
				float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
				float sign = -1;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1; }
				if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = sign; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			// As in Unity, a box the ray starts inside of, or only leaves from its start, is not hit (to within a controller's overlap).
			const float e = 1e-3f;
			if (tmax <= e || (o.x > b.min.x + e && o.x < b.max.x - e && o.y > b.min.y + e && o.y < b.max.y - e && o.z > b.min.z + e && o.z < b.max.z - e)) return false;
			t = tmin;
			return true;
		}
	}
}
