// Stand-in for the Unity 4 player loop (not Unity's code): the host program registers its scene
// builders, loads a scene and runs frames; each frame sends the game's scripts their messages by name,
// in Unity's order. There is one static world; Host.Reset() starts it anew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal bool done;
	}

	public static class Host
	{
		class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<GameObject> building;
		static int pendingLevel = -1;
		static AsyncOperation pendingAsync;

		/// <summary>Every Debug line and exception message, in order (the host prints them too).</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by the game's messages (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Where Debug lines go; the host sets it (standard output by default).</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>Clears the world, the scene registry, time and input (PlayerPrefs stay in their file).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear();
			Log.Clear(); Exceptions.Clear();
			building = null; pendingLevel = -1; pendingAsync = null;
			Time.Reset(); Input.Reset(); Screen.width = 1280; Screen.height = 720;
			Application.Reset(); PlayerPrefs.Reload(); Physics.Reset();
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		internal static int SceneIndex(string name)
		{
			foreach (var s in scenes) if (s.Value.Key == name) return s.Key;
			return -1;
		}

		internal static string SceneName(int index) { return scenes.ContainsKey(index) ? scenes[index].Key : ""; }

		/// <summary>Loads a scene now (the program's start).</summary>
		public static void Boot(int index) { LoadScene(index); }

		/// <summary>Live scene objects (not prefab assets, not destroyed), in creation order.</summary>
		public static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.IsAsset) yield return go;
		}

		/// <summary>Makes a prefab asset: kept outside the scene, copied into it by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			objects.Remove(go);
			return go;
		}

		// ---- frames

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) OneFrame();
		}

		static void OneFrame()
		{
			Time.Advance();
			Input.NextFrame();
			foreach (MonoBehaviour b in Behaviours()) if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
			if (Time.timeScale > 0f) { Each("FixedUpdate"); Physics.Step(); }
			Each("Update");
			RunInvokes();
			RunCoroutines();
			Animation.StepAll();
			Each("LateUpdate");
			Physics.Visibility();
			GUI.BeginFrame();
			Each("OnGUI");
			RunDestroyQueue();
			if (pendingLevel >= 0 && (pendingAsync == null || Loaded(pendingAsync))) { int l = pendingLevel; pendingLevel = -1; LoadScene(l); }
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m) list.Add(m);
			return list;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Runs(b)) Send(b, message);
		}

		// ---- messages

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) { found = m; break; }
			methods[key] = found;
			return found;
		}

		/// <summary>Whether the component's script has a method of that name (a message it answers).</summary>
		public static bool HasMessage(Component c, string name) { return FindMethod(c.GetType(), name) != null; }

		/// <summary>Calls the named method on the component if it has one; exceptions are logged as Unity does.</summary>
		internal static bool Send(Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex); }
			return true;
		}

		static object Convert(object arg, Type t)
		{
			if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			return t.IsInstanceOfType(arg) ? arg : System.Convert.ChangeType(arg, t);
		}

		internal static void Report(Exception ex)
		{
			Exceptions.Add(ex);
			string frame = ex.StackTrace == null ? "" : ex.StackTrace.Split('\n')[0].Trim();
			Debug.Write(ex.GetType().Name + ": " + ex.Message + " " + frame);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// ---- object life

		internal static void Created(GameObject go)
		{
			objects.Add(go);
			if (building != null) building.Add(go);
		}

		internal static void Added(Component c)
		{
			GameObject go = c.gameObject;
			if (go.IsAsset || building != null || !go.activeInHierarchy) return;
			Wake(c);
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToArray())
				foreach (GameObject g in Subtree(t.gameObject)) yield return g;
		}

		internal static void Activated(GameObject go)
		{
			if (go.IsAsset || building != null) return;
			foreach (GameObject g in Subtree(go))
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) Wake(c);
		}

		internal static void Deactivating(GameObject go)
		{
			if (go.IsAsset || !go.activeInHierarchy) return;
			foreach (GameObject g in Subtree(go))
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is Behaviour b && b.awoken && b.enabled) Send(b, "OnDisable");
				coroutines.RemoveAll(k => k.owner.gameObject == g);
			}
		}

		internal static void Reparented(GameObject go)
		{
			bool asset = go.IsAsset;
			foreach (GameObject g in Subtree(go))
			{
				if (asset) objects.Remove(g);
				else if (!objects.Contains(g) && !g.destroyed) objects.Add(g);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroyQueue()
		{
			var due = destroyQueue.Where(p => p.Value <= Time.time).ToList();
			destroyQueue.RemoveAll(p => p.Value <= Time.time);
			foreach (var p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in Subtree(go).Reverse().ToList()) Kill(g);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				End(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Kill(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) End(c);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void End(Component c)
		{
			bool live = !c.gameObject.IsAsset && c.awoken;
			if (live && c is Behaviour b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
			if (live && c is MonoBehaviour) Send(c, "OnDestroy");
			c.destroyed = true;
			coroutines.RemoveAll(k => k.owner == c);
			invokes.RemoveAll(k => k.owner == c);
		}

		// ---- Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			var wasBuilding = building;
			building = new List<GameObject>();
			GameObject copy = CopyTree(source, map);
			List<GameObject> made = building;
			building = wasBuilding;
			if (wasBuilding != null) wasBuilding.AddRange(made);
			foreach (var pair in map)
				if (pair.Key is Component src) CopyFields(src, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.SetParentKeepLocal(null);
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.lossyScale;
			if (building == null && copy.activeInHierarchy)
				foreach (GameObject g in made)
					if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Wake(c);
			return original is Component oc ? map[oc] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag; go.layer = src.layer;
			if (!src.activeSelf) go.SetActive(false);
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				InitSerialized(nc);
				go.Attach(nc);
				map[c] = nc;
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParentKeepLocal(go.transform);
			return go;
		}

		/// <summary>Copies the serialized fields (public or [SerializeField]) as Unity does, pointing
		/// references inside the copied hierarchy at the copies.</summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			dst.OnCloned(src);
		}

		/// <summary>As Unity's serializer does, a new component's serialized arrays, lists and
		/// [Serializable] objects are empty ones, never null.</summary>
		internal static void InitSerialized(Component c)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (!Serialized(f) || f.GetValue(c) != null || typeof(Object).IsAssignableFrom(ft) || ft == typeof(string)) continue;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || ft.IsClass && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (depth > 6 || v is Delegate) return v;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			Type t = v.GetType();
			if (v is IList list && t.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in list) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsValueType || !t.IsSerializable) return v;
			object copy = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsNotSerialized) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		// ---- scenes

		/// <summary>An asynchronous load takes this many frames before the scene is there.</summary>
		public const int AsyncLoadFrames = 10;

		internal static void RequestLoad(int index) { pendingLevel = index; pendingAsync = null; }

		static bool Loaded(AsyncOperation load)
		{
			load.progress = Mathf.Min(0.9f, load.progress + 0.9f / AsyncLoadFrames);
			return load.progress >= 0.9f;
		}

		internal static AsyncOperation RequestLoadAsync(int index)
		{
			pendingLevel = index;
			pendingAsync = new AsyncOperation();
			return pendingAsync;
		}

		internal static bool Loading { get { return pendingLevel >= 0; } }

		static void LoadScene(int index)
		{
			foreach (GameObject go in Live().ToList())
				if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
			destroyQueue.RemoveAll(p => p.Key.destroyed);
			Time.LevelLoaded();
			KeyValuePair<string, Action> scene;
			bool known = scenes.TryGetValue(index, out scene);
			Application.SetLoaded(index, known ? scene.Key : "");
			building = new List<GameObject>();
			if (known) scene.Value();
			List<GameObject> made = building;
			building = null;
			Debug.Write(known ? "Loaded scene " + index + " (" + scene.Key + ")" : "Loaded scene " + index + ": no such scene, it is empty");
			foreach (GameObject g in made)
				if (!g.destroyed && !g.IsAsset && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) Wake(c);
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Send(b, "OnLevelWasLoaded", index);
			if (pendingAsync != null) { pendingAsync.isDone = true; pendingAsync.progress = 1f; pendingAsync = null; }
		}

		// ---- coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			var c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception ex) { c.done = true; Report(ex); return; }
			object w = c.routine.Current;
			if (w is WaitForSeconds s) w = Time.time + s.seconds;
			else if (w is IEnumerator nested) w = StartCoroutine(c.owner, nested);
			c.waitFor = w;
		}

		static bool Ready(object w)
		{
			if (w is float until) return Time.time >= until;
			if (w is AsyncOperation a) return a.isDone;
			if (w is Coroutine c) return c.done;
			if (w is WWW www) return www.isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed) { c.done = true; continue; }
				if (Ready(c.waitFor)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, object which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && (which == null || ReferenceEquals(which, c.routine) || (which is string n && c.methodName == n))) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
				if (!Send(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}
	}
}
