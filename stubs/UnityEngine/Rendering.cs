// Stand-ins for Unity 4's rendering, GUI and asset types as plain state holders (nothing is drawn):
// not Unity's code, written from the game's calls.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object { }
	public sealed class Texture2D : Texture { }

	public sealed class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		public readonly List<Vector3> positions = new List<Vector3>();
		public float startWidth, endWidth;
		public void SetVertexCount(int count) { while (positions.Count < count) positions.Add(Vector3.zero); if (positions.Count > count) positions.RemoveRange(count, positions.Count - count); }
		public void SetPosition(int index, Vector3 position) { if (index >= positions.Count) SetVertexCount(index + 1); positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time;
	}

	public sealed class ClothRenderer : Renderer
	{
		public bool pauseWhenNotVisible;
	}

	public sealed class InteractiveCloth : Component { }
	public sealed class CharacterJoint : Component { }
	public sealed class NavMeshAgent : Behaviour { }
	public sealed class AudioLowPassFilter : Behaviour { }

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = Color.white;
		public static float fogDensity, fogStartDistance, fogEndDistance = 300f;
		public static Color ambientLight = Color.black;
		public static float haloStrength, flareStrength;
		public static Material skybox;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public int fontSize;
	}

	/// <summary>Immediate-mode GUI: what OnGUI draws this frame is kept as text; the host's click on a
	/// button's text makes GUI.Button answer true in the next frame that draws it.</summary>
	public static class GUI
	{
		static readonly HashSet<string> clicks = new HashSet<string>();
		/// <summary>The labels and buttons drawn in the last OnGUI pass.</summary>
		public static readonly List<string> Drawn = new List<string>();

		/// <summary>Host side: click the button with this text.</summary>
		public static void Click(string text) { clicks.Add(text); }

		internal static void BeginFrame() { Drawn.Clear(); }

		public static void Label(Rect position, string text) { Drawn.Add("label: " + text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		public static bool Button(Rect position, string text)
		{
			Drawn.Add("button: " + text);
			return clicks.Remove(text);
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>Only file:// addresses on this machine: done at once, with an error when the file is missing.</summary>
	public sealed class WWW
	{
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path == null) error = "no network here: " + url;
			else if (!File.Exists(path)) error = "file not found: " + path;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}
}
