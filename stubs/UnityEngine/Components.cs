// Stand-ins for Unity 4's built-in components as plain state holders (no rendering, no audio):
// not Unity's code, written from the game's calls.
using System.Linq;

namespace UnityEngine
{
	public partial class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public partial class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public int renderQueue = 2000;
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	public partial class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material = new Material();
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>A screen point (pixels, z = distance in front of the camera) on a plain perspective camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfHeight = p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			float x = (p.x / Screen.width * 2f - 1f) * halfWidth, y = (p.y / Screen.height * 2f - 1f) * halfHeight;
			return transform.position + transform.right * x + transform.up * y + transform.forward * p.z;
		}

		/// <summary>The first enabled camera tagged MainCamera, as in Unity.</summary>
		public static Camera main
		{
			get
			{
				return Host.Live().Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public sealed class AudioClip : Object
	{
		public float length;
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] float m_Volume = 1f;
		public AudioClip clip;
		/// <summary>Kept within 0..1, as Unity does.</summary>
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool mute;
		public bool loop;
		/// <summary>On, as in Unity: the source plays its clip when it is enabled or its object activated.</summary>
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		void OnEnable() { if (playOnAwake) Play(); }
		void OnDisable() { Stop(); }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public float time { get; private set; }
		public void Play(bool withChildren = true) { isPlaying = true; isPaused = false; }
		public void Stop(bool withChildren = true) { isPlaying = false; isPaused = false; }
		public void Pause(bool withChildren = true) { isPlaying = false; isPaused = true; }
		public void Clear(bool withChildren = true) { time = 0f; }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { time = restart ? t : time + t; isPlaying = false; isPaused = true; }
	}
}
