// Stand-ins for Unity 4's colliders, CharacterController and Rigidbody as plain boxes (no physics
// engine): not Unity's code, written from the game's calls. Every collider is a world-space
// axis-aligned box (bounds); Physics.cs tests, moves and reports them.
namespace UnityEngine
{
	public partial class Collider
	{
		/// <summary>The world box: the shape's size times lossyScale, turned (the box around the turned
		/// box), at TransformPoint(center).</summary>
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 s = t.lossyScale;
				Vector3 h = Size(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))) * 0.5f;
				h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
				if (!Upright)
				{
					Quaternion r = t.rotation;
					Vector3 a = r * new Vector3(h.x, 0f, 0f), b = r * new Vector3(0f, h.y, 0f), c = r * new Vector3(0f, 0f, h.z);
					h = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y),
						Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
				}
				return new Bounds(t.TransformPoint(Center), h * 2f);
			}
		}

		/// <summary>The Rigidbody of this object or of its nearest ancestor that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual Vector3 Center { get { return Vector3.zero; } }
		/// <summary>The shape's box size under a (positive) scale; a plain Collider is a unit box.</summary>
		internal virtual Vector3 Size(Vector3 scale) { return scale; }
		/// <summary>Upright shapes keep their box whatever the rotation (the CharacterController).</summary>
		internal virtual bool Upright { get { return false; } }
	}

	public partial class BoxCollider
	{
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size(Vector3 scale) { return Vector3.Scale(size, scale); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size(Vector3 s) { return Vector3.one * (2f * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z))); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>The axis of the height: 0 x, 1 y, 2 z.</summary>
		public int direction = 1;

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size(Vector3 s) { return Capsule(s, radius, height, direction); }

		internal static Vector3 Capsule(Vector3 s, float radius, float height, int axis)
		{
			axis = Mathf.Clamp(axis, 0, 2);
			float r = radius * Mathf.Max(s[(axis + 1) % 3], s[(axis + 2) % 3]);
			Vector3 size = Vector3.one * (2f * r);
			size[axis] = Mathf.Max(2f * r, height * s[axis]);
			return size;
		}
	}

	public sealed class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		/// <summary>Whether the last Move was stopped going down.</summary>
		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }
		public CollisionFlags collisionFlags { get; internal set; }
		public Vector3 velocity { get; internal set; }

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size(Vector3 s) { return CapsuleCollider.Capsule(s, radius, height, 1); }
		internal override bool Upright { get { return true; } }

		/// <summary>Moves x, then y, then z, stopping at non-trigger colliders (OnControllerColliderHit).</summary>
		public CollisionFlags Move(Vector3 motion) { return Physics.Move(this, motion); }
	}

	public partial class Rigidbody
	{
		public float maxAngularVelocity = 7f;
		// Pushes since the last step: per second (Force, Acceleration), at once (Impulse, VelocityChange).
		internal Vector3 acceleration, impulse, angularAcceleration, angularImpulse;
		internal bool sleeping;

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Push(ref acceleration, ref impulse, force, mode); }
		/// <summary>Torque over mass (the stand-in's inertia is the mass).</summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Push(ref angularAcceleration, ref angularImpulse, torque, mode); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}

		public void Sleep()
		{
			velocity = angularVelocity = acceleration = impulse = angularAcceleration = angularImpulse = Vector3.zero;
			sleeping = true;
		}

		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		void Push(ref Vector3 perSecond, ref Vector3 atOnce, Vector3 v, ForceMode mode)
		{
			sleeping = false;
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) perSecond += v / m;
			else if (mode == ForceMode.Acceleration) perSecond += v;
			else if (mode == ForceMode.Impulse) atOnce += v / m;
			else atOnce += v;
		}
	}

	public partial class Renderer
	{
		/// <summary>Whether the box is in the main camera's view (Physics.viewExtents), set each frame.</summary>
		public bool isVisible { get; internal set; }
	}
}
