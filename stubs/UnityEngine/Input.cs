// Stand-in for Unity 4's Input: not Unity's code. The host is the device: it sets keys, Input Manager
// buttons and axes, the mouse and touches between frames; Down/Up hold only in the frame of the change.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>(), pending = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
		static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		// ---- the host's side

		internal static void Reset()
		{
			held.Clear(); before.Clear(); pending.Clear(); axes.Clear(); fingers.Clear(); touchList.Clear(); began.Clear();
			mousePosition = Vector3.zero;
		}

		public static void SetKey(KeyCode key, bool down) { Set("key:" + key, down); }
		public static void SetButton(string name, bool down) { Set("button:" + name, down); }
		public static void SetMouseButton(int button, bool down) { Set("mouse:" + button, down); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		static void Set(string id, bool down) { if (down) pending.Add(id); else pending.Remove(id); }

		public static void TouchDown(int fingerId, Vector2 position) { fingers[fingerId] = position; began[fingerId] = position; }
		public static void TouchMove(int fingerId, Vector2 position) { fingers[fingerId] = position; }
		public static void TouchUp(int fingerId) { fingers.Remove(fingerId); }

		static readonly Dictionary<int, Vector2> began = new Dictionary<int, Vector2>();

		internal static void NextFrame()
		{
			before = held;
			held = new HashSet<string>(pending);
			var next = new List<Touch>();
			foreach (Touch t in touchList)
			{
				if (t.phase == TouchPhase.Ended || began.ContainsKey(t.fingerId)) continue;
				Vector2 p;
				bool down = fingers.TryGetValue(t.fingerId, out p);
				if (!down) p = t.position;
				next.Add(new Touch { fingerId = t.fingerId, position = p, deltaPosition = p - t.position, deltaTime = Time.deltaTime, tapCount = 1,
					phase = !down ? TouchPhase.Ended : p == t.position ? TouchPhase.Stationary : TouchPhase.Moved });
			}
			foreach (var b in began)
				next.Add(new Touch { fingerId = b.Key, position = fingers.ContainsKey(b.Key) ? fingers[b.Key] : b.Value, tapCount = 1, phase = TouchPhase.Began });
			began.Clear();
			touchList.Clear();
			touchList.AddRange(next.OrderBy(t => t.fingerId));
		}


		// ---- the game's side

		public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains("key:" + key) && !before.Contains("key:" + key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains("key:" + key) && before.Contains("key:" + key); }
		public static bool GetButton(string name) { return held.Contains("button:" + name); }
		public static bool GetButtonDown(string name) { return held.Contains("button:" + name) && !before.Contains("button:" + name); }
		public static bool GetButtonUp(string name) { return !held.Contains("button:" + name) && before.Contains("button:" + name); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse:" + button); }
		public static bool GetMouseButtonDown(int button) { return held.Contains("mouse:" + button) && !before.Contains("mouse:" + button); }
		public static bool GetMouseButtonUp(int button) { return !held.Contains("mouse:" + button) && before.Contains("mouse:" + button); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return held.Any(k => !before.Contains(k)); } }

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public enum KeyCode
	{
		None, Backspace, Delete, Tab, Clear, Return, Pause, Escape, Space,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Exclaim, Quote, Hash, Dollar, Ampersand, LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash,
		Colon, Semicolon, Less, Equals, Greater, Question, At, LeftBracket, Backslash, RightBracket, Caret, Underscore, BackQuote,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
		Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11,
		Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17,
		Joystick1Button18, Joystick1Button19
	}
}
