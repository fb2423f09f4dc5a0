// Stand-in for Unity 4's legacy Animation: not Unity's code, written from the game's calls.
// Clips have a length, a wrap mode, events and one curve, the move of the "root_motion" bone: a playing
// state advances its time each frame, moves that bone, and fires the events it crosses to the scripts of
// the Animation's GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions;
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public float frameRate = 30f;
		/// <summary>The clip's one curve: how far it moves the model's "root_motion" bone (local space) over its length.</summary>
		internal Vector3 rootMotion;
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return eventList.ToArray(); }
			set { eventList.Clear(); eventList.AddRange(value); }
		}

		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); eventList.Sort((a, b) => a.time.CompareTo(b.time)); }

		/// <summary>Host side: reads the game's clip data file, one clip a line:
		/// <c>name length wrapMode [motion:x,y,z] [time:function[:argument]]...</c>; '#' starts a comment.</summary>
		public static Dictionary<string, AnimationClip> ReadAll(string path)
		{
			var clips = new Dictionary<string, AnimationClip>();
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Split('#')[0].Trim();
				if (line.Length == 0) continue;
				string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				var clip = new AnimationClip
				{
					name = f[0],
					length = float.Parse(f[1], CultureInfo.InvariantCulture),
					wrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), f[2])
				};
				foreach (string e in f.Skip(3))
				{
					string[] p = e.Split(new[] { ':' }, 3);
					if (p[0] == "motion")
					{
						float[] m = p[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
						clip.rootMotion = new Vector3(m[0], m[1], m[2]);
						continue;
					}
					var evt = new AnimationEvent { time = float.Parse(p[0], CultureInfo.InvariantCulture), functionName = p[1] };
					if (p.Length > 2)
					{
						evt.stringParameter = p[2];
						float.TryParse(p[2], NumberStyles.Float, CultureInfo.InvariantCulture, out evt.floatParameter);
						int.TryParse(p[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out evt.intParameter);
					}
					clip.AddEvent(evt);
				}
				clips[clip.name] = clip;
			}
			return clips;
		}
	}

	public sealed class AnimationState
	{
		internal Animation owner;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return clip.length > 0f ? time / clip.length : 0f; }
			set { time = value * clip.length; }
		}

		public float normalizedSpeed
		{
			get { return clip.length > 0f ? speed / clip.length : 0f; }
			set { speed = value * clip.length; }
		}

		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
		[SerializeField] AnimationClip defaultClip;
		[SerializeField] WrapMode defaultWrap;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }

		public AnimationClip clip { get { return defaultClip; } set { defaultClip = value; } }

		public WrapMode wrapMode
		{
			get { return defaultWrap; }
			set { defaultWrap = value; foreach (AnimationState s in States()) s.wrapMode = value; }
		}

		IEnumerable<AnimationState> States()
		{
			foreach (AnimationClip c in clips) State(c.name);
			return states.Values;
		}

		AnimationState State(string name)
		{
			AnimationState s;
			if (name != null && states.TryGetValue(name, out s)) return s;
			AnimationClip c = GetClip(name);
			if (c == null) return null;
			WrapMode w = c.wrapMode != WrapMode.Default ? c.wrapMode : defaultWrap;
			s = new AnimationState { owner = this, name = name, clip = c, wrapMode = w == WrapMode.Default ? WrapMode.Once : w };
			states[name] = s;
			return s;
		}

		public AnimationState this[string name] { get { return State(name); } }

		public AnimationClip GetClip(string name) { return clips.FirstOrDefault(c => c.name == name); }

		public void AddClip(AnimationClip clip, string newName)
		{
			var copy = clip;
			if (clip.name != newName)
			{
				copy = new AnimationClip { name = newName, length = clip.length, wrapMode = clip.wrapMode, events = clip.events, rootMotion = clip.rootMotion };
			}
			clips.RemoveAll(c => c.name == newName);
			states.Remove(newName);
			clips.Add(copy);
			if (defaultClip == null) defaultClip = copy;
		}

		public void RemoveClip(string clipName) { clips.RemoveAll(c => c.name == clipName); states.Remove(clipName); }
		public int GetClipCount() { return clips.Count; }

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = State(name); return s != null && s.enabled; }

		public bool Play() { return defaultClip != null && Play(defaultClip.name, PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return defaultClip != null && Play(defaultClip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>Starts the state; a state that is already playing goes on without rewinding.</summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation);
			if (s == null) { Debug.Write("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states.Values)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) { s.enabled = true; s.time = s.speed < 0 ? s.length : 0f; }
			s.weight = 1f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation); }
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { Play(animation, mode); return State(animation); }
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = State(animation);
			if (s == null) return;
			if (!s.enabled) { s.enabled = true; s.time = 0f; }
			s.weight = targetWeight;
		}

		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = State(name); if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = State(name); if (s != null) s.time = 0f; }
		public void Sample() { }
		public void SyncLayer(int layer) { }

		internal void SampleClip(AnimationClip clip, float time) { }

		public IEnumerator GetEnumerator() { return States().ToList().GetEnumerator(); }

		internal static void StepAll()
		{
			foreach (GameObject go in Host.Live().ToList())
				foreach (Animation a in go.GetComponents<Animation>())
					if (a.enabled && go.activeInHierarchy) { a.Step(Time.deltaTime); a.MoveRoot(); }
		}

		/// <summary>The top playing state's clip moves the "root_motion" bone below the Animation, if it has that curve.</summary>
		void MoveRoot()
		{
			AnimationState top = states.Values.Where(s => s.enabled && s.clip.rootMotion != Vector3.zero).OrderByDescending(s => s.weight).FirstOrDefault();
			if (top == null) return;
			Transform root = FindBone(transform, "root_motion");
			if (root != null) root.localPosition = top.clip.rootMotion * Mathf.Clamp01(top.normalizedTime);
		}

		static Transform FindBone(Transform t, string name)
		{
			foreach (Transform c in t.children)
			{
				if (c.gameObject.name == name) return c;
				Transform found = FindBone(c, name);
				if (found != null) return found;
			}
			return null;
		}

		void Step(float dt)
		{
			foreach (AnimationState s in states.Values.ToList())
			{
				if (!s.enabled || destroyed) continue;
				float prev = s.time, now = prev + dt * s.speed, len = s.clip.length;
				if (now == prev) continue;
				if ((s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) && now > prev && len > 0f)
				{
					// A looping state's time goes on growing (normalizedTime 2.5 is the middle of the third loop);
					// the events fire in each loop.
					float at = prev % len, rest = now - prev;
					while (at + rest >= len) { Fire(s, at, len, true); rest -= len - at; at = 0f; }
					Fire(s, at, at + rest, false);
					s.time = now;
					continue;
				}
				if (now < len || len <= 0f && now < 0f) { Fire(s, prev, now, false); s.time = now; continue; }
				switch (s.wrapMode)
				{
					case WrapMode.ClampForever:
						// Holds the last frame while its time goes on growing, as in Unity
						if (prev < len) Fire(s, prev, len, true);
						s.time = now;
						break;
					default:
						Fire(s, prev, len, true);
						s.enabled = false;
						s.time = 0f;
						break;
				}
			}
		}

		void Fire(AnimationState s, float from, float to, bool includeEnd)
		{
			foreach (AnimationEvent e in s.clip.events)
				if (e.time >= from && (e.time < to || includeEnd && e.time <= to)) Send(e);
		}

		void Send(AnimationEvent e)
		{
			bool received = false;
			foreach (Component c in gameObject.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Host.FindMethod(c.GetType(), e.functionName);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object arg = null;
				if (ps.Length == 1)
				{
					Type t = ps[0].ParameterType;
					arg = t == typeof(string) ? e.stringParameter : t == typeof(float) ? e.floatParameter : t == typeof(int) ? e.intParameter
						: t == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				}
				received |= Host.Send(c, e.functionName, arg);
			}
			if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
		}
	}
}
