// Stand-in for Unity 4's physics, plain (no physics engine): not Unity's code, written from the
// game's calls. Every collider is a world-space box (Collider.bounds). The queries test the enabled
// colliders of active objects; Step() (each frame after FixedUpdate) moves the rigidbodies and sends
// the trigger and collision messages; Visibility() (after LateUpdate) sends OnBecameVisible/Invisible.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public float moveLength { get; internal set; }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = -1;
		/// <summary>How near boxes touch (collisions), how deep a contact may sink.</summary>
		const float Skin = 0.01f;

		public static Vector3 gravity { get; set; }
		/// <summary>Stand-in only: the view's half width and height around the main camera.</summary>
		public static Vector2 viewExtents = new Vector2(20f, 12f);

		static readonly int[] ignored = new int[32];
		// Pairs met in the last step, by their instance ids.
		static readonly Dictionary<long, Collider[]> triggers = new Dictionary<long, Collider[]>();
		static readonly Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();

		static Physics() { Reset(); }

		/// <summary>Default gravity, no pairs; IGNORE_ALL collides with no layer, BodyParts and Destroyed not with the characters.</summary>
		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			triggers.Clear(); contacts.Clear();
			Array.Clear(ignored, 0, ignored.Length);
			int none = LayerMask.NameToLayer("IGNORE_ALL");
			if (none >= 0) for (int l = 0; l < 32; l++) IgnoreLayerCollision(none, l, true);
			// The project's matrix: a dead enemy's body (BodyParts) and debris (Destroyed) no longer stop the characters.
			foreach (string l in new[] { "CHARACTER_CONTROLLER_DEFAULT", "ENEMY", "CHARACTER_JUMP_GOING_UP" })
				foreach (string gone in new[] { "BodyParts", "Destroyed" })
					IgnoreLayerCollision(LayerMask.NameToLayer(gone), LayerMask.NameToLayer(l), true);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			layer1 &= 31; layer2 &= 31;
			if (ignore) { ignored[layer1] |= 1 << layer2; ignored[layer2] |= 1 << layer1; }
			else { ignored[layer1] &= ~(1 << layer2); ignored[layer2] &= ~(1 << layer1); }
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (ignored[layer1 & 31] & (1 << (layer2 & 31))) != 0; }

		static bool Collide(GameObject a, GameObject b) { return !GetIgnoreLayerCollision(a.layer, b.layer); }
		static bool InMask(Collider c, int mask) { return (mask & (1 << (c.gameObject.layer & 31))) != 0; }

		/// <summary>The enabled colliders of active scene objects.</summary>
		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Host.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider k && k.enabled && !k.destroyed) list.Add(k);
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h;
			return Raycast(origin, direction, out h, distance, layerMask);
		}

		/// <summary>The nearest hit along the ray.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}

		/// <summary>The colliders (triggers too) the ray enters within the distance, nearest first; one
		/// around the origin is not hit, as in Unity.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude < 0.5f) return hits.ToArray();
			foreach (Collider c in Colliders())
			{
				float t; Vector3 n;
				if (InMask(c, layerMask) && Enter(c.bounds, origin, d, out t, out n) && t <= distance)
					hits.Add(new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		/// <summary>Where a ray from outside (or on) the box enters it.</summary>
		static bool Enter(Bounds b, Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			Vector3 lo = b.min, hi = b.max;
			t = 0f; normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-7f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
			}
			if (near > far || near < 0f) return false;
			t = near;
			normal[axis] = d[axis] > 0f ? -1f : 1f;
			return true;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			return Colliders().Where(c => InMask(c, layerMask) && Touches(c.bounds, position, radius)).ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			return OverlapSphere(position, radius, layerMask).Length > 0;
		}

		static bool Touches(Bounds b, Vector3 p, float r) { return (Vector3.Min(Vector3.Max(p, b.min), b.max) - p).sqrMagnitude <= r * r; }

		/// <summary>Moves the mover and its box x, then y, then z, each axis stopped at the non-trigger
		/// colliders ahead across the other two axes (not its own hierarchy's, nor ignored layers'); a
		/// box sunk less than Skin, or shallowest on that axis, is pushed out. Collects the nearest met.</summary>
		static CollisionFlags Sweep(Transform mover, Bounds box, Vector3 motion, List<Collider> all, List<ControllerColliderHit> met, out Vector3 applied)
		{
			var flags = CollisionFlags.None;
			applied = Vector3.zero;
			for (int a = 0; a < 3; a++)
			{
				float d = motion[a];
				if (d == 0f) continue;
				float s = d > 0f ? 1f : -1f, reach = Mathf.Abs(d);
				Collider first = null;
				foreach (Collider c in all)
				{
					if (c.isTrigger || c.transform.IsChildOf(mover) || !Collide(mover.gameObject, c.gameObject)) continue;
					Bounds b = c.bounds;
					float gap = s > 0f ? b.min[a] - box.max[a] : box.min[a] - b.max[a];
					Vector3 o = Depth(box, b);
					if (gap > reach || o[(a + 1) % 3] <= Skin || o[(a + 2) % 3] <= Skin) continue;
					if (gap < -Skin && (s * (b.center[a] - box.center[a]) <= 0f || Shallowest(o) != a)) continue;
					first = c; reach = gap;
				}
				applied[a] = first != null ? s * reach : d;
				box.center[a] += applied[a];
				if (first == null) continue;
				flags |= a != 1 ? CollisionFlags.Sides : s < 0f ? CollisionFlags.Below : CollisionFlags.Above;
				if (met == null || met.Any(h => h.collider == first)) continue;
				Vector3 p = box.center, n = Vector3.zero;
				p[a] = s > 0f ? box.max[a] : box.min[a];
				n[a] = -s;
				met.Add(new ControllerColliderHit { collider = first, point = Vector3.Min(Vector3.Max(p, first.bounds.min), first.bounds.max), normal = n });
			}
			mover.position += applied;
			return flags;
		}

		/// <summary>How deep the boxes overlap on each axis (negative: the gap).</summary>
		static Vector3 Depth(Bounds p, Bounds q) { return Vector3.Min(p.max, q.max) - Vector3.Max(p.min, q.min); }

		static int Shallowest(Vector3 o) { return o.x <= o.y && o.x <= o.z ? 0 : o.y <= o.z ? 1 : 2; }

		internal static CollisionFlags Move(CharacterController cc, Vector3 motion)
		{
			if (!cc.enabled || cc.destroyed || !cc.gameObject.activeInHierarchy) return CollisionFlags.None;
			var met = new List<ControllerColliderHit>();
			Vector3 applied;
			CollisionFlags flags = Sweep(cc.transform, cc.bounds, motion, Colliders(), met, out applied);
			cc.collisionFlags = flags;
			cc.velocity = Time.deltaTime > 0f ? applied / Time.deltaTime : Vector3.zero;
			foreach (ControllerColliderHit hit in met)
			{
				hit.controller = cc; hit.moveDirection = motion.normalized; hit.moveLength = motion.magnitude;
				Tell(cc.gameObject, "OnControllerColliderHit", hit);
			}
			return flags;
		}

		/// <summary>A non-kinematic body takes its pushes and gravity and moves its non-trigger
		/// colliders as one box; a stopped axis loses its velocity.</summary>
		static void Integrate(Rigidbody rb, float dt, List<Collider> all)
		{
			Vector3 acc = rb.acceleration, dv = rb.impulse, wacc = rb.angularAcceleration, dw = rb.angularImpulse;
			rb.acceleration = rb.impulse = rb.angularAcceleration = rb.angularImpulse = Vector3.zero;
			if (rb.isKinematic) return;
			rb.velocity += acc * dt + dv;
			rb.angularVelocity += wacc * dt + dw;
			if (rb.sleeping && rb.velocity == Vector3.zero && rb.angularVelocity == Vector3.zero) return;
			rb.sleeping = false;
			if (rb.useGravity) rb.velocity += gravity * dt;
			if (rb.angularVelocity.magnitude > rb.maxAngularVelocity) rb.angularVelocity = rb.angularVelocity.normalized * rb.maxAngularVelocity;
			Vector3 motion = rb.velocity * dt, applied, v = rb.velocity;
			List<Collider> own = all.Where(c => !c.isTrigger && c.attachedRigidbody == rb).ToList();
			if (own.Count == 0) rb.transform.position += motion;
			else
			{
				Vector3 lo = own[0].bounds.min, hi = own[0].bounds.max;
				foreach (Collider c in own) { lo = Vector3.Min(lo, c.bounds.min); hi = Vector3.Max(hi, c.bounds.max); }
				Sweep(rb.transform, new Bounds((lo + hi) * 0.5f, hi - lo), motion, all, null, out applied);
				for (int i = 0; i < 3; i++) if (Mathf.Abs(applied[i] - motion[i]) > 1e-6f) v[i] = 0f;
				rb.velocity = v;
			}
			Vector3 w = rb.angularVelocity;
			if (w.sqrMagnitude > 0f) rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * rb.transform.rotation;
		}

		/// <summary>Moves the bodies; OnTrigger* to overlapping pairs with a trigger and a body on a side,
		/// OnCollision* to touching solid pairs with a non-kinematic Rigidbody; not within one object or
		/// one Rigidbody, nor between ignored layers. An ended pair (apart, disabled, gone) gets Exit.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Collider> all = Colliders();
			foreach (GameObject go in Host.Live())
			{
				Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (rb != null) Integrate(rb, dt, all);
			}
			int n = all.Count;
			Bounds[] box = all.Select(c => c.bounds).ToArray();
			Rigidbody[] body = all.Select(c => c.attachedRigidbody).ToArray();
			bool[] moves = all.Select(c => Moves(c.transform)).ToArray();
			var trig = new Dictionary<long, Collider[]>();
			var touch = new Dictionary<long, Collider[]>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || (body[i] != null && body[i] == body[j]) || !Collide(a.gameObject, b.gameObject)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						if ((moves[i] || moves[j]) && Near(box[i], box[j], 0f)) trig[Key(a, b)] = new[] { a, b };
					}
					else if ((Dynamic(body[i]) || Dynamic(body[j])) && Near(box[i], box[j], Skin)) touch[Key(a, b)] = new[] { a, b };
				}
			Track(triggers, trig, "OnTrigger");
			Track(contacts, touch, "OnCollision");
		}

		static bool Near(Bounds p, Bounds q, float pad) { Vector3 o = Depth(p, q); return o.x >= -pad && o.y >= -pad && o.z >= -pad; }
		/// <summary>A body: a Rigidbody or an enabled CharacterController here or above.</summary>
		static bool Moves(Transform t)
		{
			return t != null && (t.GetComponent<Rigidbody>() != null || t.GetComponents<CharacterController>().Any(k => k.enabled) || Moves(t.parent));
		}

		static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return ((long)Math.Min(x, y) << 32) | (uint)Math.Max(x, y);
		}

		static void Track(Dictionary<long, Collider[]> was, Dictionary<long, Collider[]> now, string prefix)
		{
			foreach (var p in was) if (!now.ContainsKey(p.Key)) Tell(p.Value, prefix + "Exit");
			foreach (var p in now) Tell(p.Value, prefix + (was.ContainsKey(p.Key) ? "Stay" : "Enter"));
			was.Clear();
			foreach (var p in now) was[p.Key] = p.Value;
		}

		static void Tell(Collider[] pair, string message) { Tell(pair[0], pair[1], message); Tell(pair[1], pair[0], message); }

		/// <summary>One side's scripts (its object's and its Rigidbody's) get the other side.</summary>
		static void Tell(Collider self, Collider other, string message)
		{
			if (!self) return;
			object arg = message.StartsWith("OnCollision", StringComparison.Ordinal) ? Contact(self, other) : (object)other;
			Rigidbody rb = self.attachedRigidbody;
			Tell(self.gameObject, message, arg);
			if (rb != null && rb.gameObject != self.gameObject) Tell(rb.gameObject, message, arg);
		}

		static void Tell(GameObject go, string message, object arg)
		{
			if (go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>One contact amid the overlap, the normal out of the other along the shallowest axis.</summary>
		static Collision Contact(Collider self, Collider other)
		{
			Bounds p = self.bounds, q = other.bounds;
			Vector3 point = (Vector3.Max(p.min, q.min) + Vector3.Min(p.max, q.max)) * 0.5f, normal = Vector3.zero;
			int a = Shallowest(Depth(p, q));
			normal[a] = p.center[a] >= q.center[a] ? 1f : -1f;
			return new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
		}

		/// <summary>After LateUpdate: a renderer is visible while enabled on an active object with its box
		/// (its collider's, else a unit box) in viewExtents around the main camera's x and y.</summary>
		internal static void Visibility()
		{
			Camera cam = Camera.main;
			Vector3 eye = cam != null ? cam.transform.position : Vector3.zero;
			var view = new Bounds(eye, new Vector3(viewExtents.x * 2f, viewExtents.y * 2f, float.PositiveInfinity));
			foreach (GameObject go in Host.Live())
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Renderer r) || r.destroyed) continue;
					Collider k = go.GetComponent<Collider>();
					Bounds b = k != null ? k.bounds : new Bounds(go.transform.position, Vector3.one);
					bool seen = cam != null && r.enabled && go.activeInHierarchy && Near(b, view, 0f);
					if (seen == r.isVisible) continue;
					r.isVisible = seen;
					Tell(go, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
		}
	}
}
