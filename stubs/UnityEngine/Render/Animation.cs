// Stand-in for the Unity engine: Animation, AnimationClip, AnimationState, AnimationEvent.
// A clip keeps Transform curves (SetCurve) and poses a game object's transforms at a time; an Animation
// samples its enabled states in turn, without blending. An Animation keeps its clips and their states by
// name; a played state's time runs with Time.time (times its speed), and a clip that does not loop stops
// at its length. A clip's events are sent to the Animation's object as its time passes them; an Animation that plays
// automatically plays its clip when it comes to be shown.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public sealed class AnimationEvent
	{
		public string functionName = string.Empty;
		public string stringParameter = string.Empty;
		public float time;
	}

	public sealed class AnimationClip : Object
	{
		sealed class Curve
		{
			public string path;
			public System.Type type;
			public string property;
			public AnimationCurve curve;
		}

		[SerializeField] readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		readonly List<Curve> m_Curves = new List<Curve>();

		public float length;
		public WrapMode wrapMode = WrapMode.Default;

		internal AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			m_Events.Add(evt);
		}

		// Keeps a copy of the curve (a null curve removes it); the serialized "m_LocalPosition.x" is read
		// as "localPosition.x". The length becomes the latest key time of all curves.
		public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
		{
			if (propertyName.StartsWith("m_"))
				propertyName = char.ToLowerInvariant(propertyName[2]) + propertyName.Substring(3);
			m_Curves.RemoveAll(c => c.path == relativePath && c.type == type && c.property == propertyName);
			if (curve != null)
				m_Curves.Add(new Curve { path = relativePath, type = type, property = propertyName, curve = new AnimationCurve(curve.keys) });
			length = 0f;
			foreach (Curve c in m_Curves)
			{
				Keyframe[] keys = c.curve.keys;
				if (keys.Length > 0)
					length = Mathf.Max(length, keys[keys.Length - 1].time);
			}
		}

		// Writes each Transform curve's value at the time (clamped into the clip) into the transform at its
		// path under the object; a missing path or unknown property is skipped, turned rotations are normalised.
		internal void Pose(GameObject go, float time)
		{
			time = Mathf.Clamp(time, 0f, length);
			List<Transform> turned = new List<Transform>();
			foreach (Curve c in m_Curves)
			{
				Transform t = c.type == typeof(Transform) ? go.transform.Find(c.path) : null;
				if ((object)t == null)
					continue;
				float v = c.curve.Evaluate(time);
				Vector3 p = t.localPosition;
				Quaternion r = t.localRotation;
				Vector3 s = t.localScale;
				switch (c.property)
				{
					case "localPosition.x": p.x = v; break;
					case "localPosition.y": p.y = v; break;
					case "localPosition.z": p.z = v; break;
					case "localRotation.x": r.x = v; break;
					case "localRotation.y": r.y = v; break;
					case "localRotation.z": r.z = v; break;
					case "localRotation.w": r.w = v; break;
					case "localScale.x": s.x = v; break;
					case "localScale.y": s.y = v; break;
					case "localScale.z": s.z = v; break;
				}
				t.localPosition = p;
				t.localRotation = r;
				t.localScale = s;
				if (c.property.StartsWith("localRotation."))
					turned.Add(t);
			}
			foreach (Transform t in turned)
			{
				Quaternion q = t.localRotation;
				float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
				t.localRotation = m > 0f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : Quaternion.identity;
			}
		}
	}

	public sealed class AnimationState
	{
		float m_Time;
		float m_Stamp;
		bool m_Enabled;
		readonly Animation m_Owner;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			m_Owner = owner;
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }

		public float length
		{
			get { return clip.length; }
		}

		// A state left at Default wraps as its Animation says.
		bool Loops
		{
			get
			{
				WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : m_Owner.wrapMode;
				return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
			}
		}

		// While enabled the time runs on with the game clock; a clip played once ends (and disables) at its end.
		// The clip's events that the time passes (from its start on) are sent to the Animation's object.
		internal void Advance()
		{
			if (!m_Enabled)
				return;
			float now = Time.time;
			float from = m_Time;
			m_Time += (now - m_Stamp) * speed;
			m_Stamp = now;
			float to = m_Time;
			if (!Loops && speed >= 0f && m_Time >= length)
			{
				m_Time = 0f;
				m_Enabled = false;
			}
			foreach (AnimationEvent e in clip.events)
				if ((e.time > from || (from == 0f && e.time == 0f && !m_Started)) && e.time <= to)
					m_Owner.gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			m_Started = true;
		}

		bool m_Started;

		public bool enabled
		{
			get { Advance(); return m_Enabled; }
			set { Advance(); m_Enabled = value; m_Stamp = Time.time; m_Started = false; }
		}

		public float time
		{
			get { Advance(); return m_Time; }
			set { Advance(); m_Time = value; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		public float normalizedSpeed
		{
			get { return length > 0f ? speed / length : 0f; }
			set { speed = value * length; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		// The states with the Animation they belong to. Like Unity's clip list it is serialized, so a
		// copy made by Instantiate shares the table until it first reads it, then makes its own
		// states (stopped, at their start) for the same clips.
		sealed class StateTable
		{
			public Animation owner;
			public List<AnimationState> states = new List<AnimationState>();
		}

		[SerializeField] StateTable m_Table;

		List<AnimationState> m_States
		{
			get
			{
				if (m_Table == null)
					m_Table = new StateTable { owner = this };
				else if (!ReferenceEquals(m_Table.owner, this))
				{
					StateTable own = new StateTable { owner = this };
					foreach (AnimationState s in m_Table.states)
						own.states.Add(new AnimationState(this, s.clip, s.name));
					m_Table = own;
				}
				return m_Table.states;
			}
		}

		static readonly List<Animation> s_All = new List<Animation>();
		bool m_Shown;

		public Animation()
		{
			s_All.Add(this);
		}

		// Each frame (the host calls it): an Animation that comes to be shown plays its clip when it plays
		// automatically, and the clips that play run on (their events sent).
		internal static void Step()
		{
			s_All.RemoveAll(a => a == null);
			foreach (Animation a in s_All.ToArray())
			{
				bool shown = a.enabled && a.gameObject.activeInHierarchy;
				if (shown && !a.m_Shown && a.playAutomatically)
					a.Play();
				a.m_Shown = shown;
				if (shown)
					foreach (AnimationState s in a.m_States.ToArray())
						s.Advance();
			}
		}

		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool animatePhysics;
		public WrapMode wrapMode = WrapMode.Default;
		public AnimationCullingType cullingType = AnimationCullingType.AlwaysAnimate;

		public AnimationState this[string name]
		{
			get { return m_States.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.ToArray().GetEnumerator();
		}

		public int GetClipCount()
		{
			return m_States.Count;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			m_States.Add(new AnimationState(this, clip, newName));
		}

		public void RemoveClip(string clipName)
		{
			m_States.RemoveAll(s => s.name == clipName);
		}

		public void RemoveClip(AnimationClip clip)
		{
			m_States.RemoveAll(s => s.clip == clip);
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		// Plays the default clip (added under its own name when missing).
		public bool Play()
		{
			if (clip == null)
				return false;
			if (this[clip.name] == null)
				AddClip(clip, clip.name);
			return Play(clip.name);
		}

		// Like Unity's default mode: stops the other states and plays this one from its start.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState s in m_States)
				if (s != state)
					s.enabled = false;
			state.time = 0f;
			state.weight = 1f;
			state.enabled = true;
			return true;
		}

		// No blending happens here: the fade ends at once.
		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in m_States)
				s.time = 0f;
		}

		public void Rewind(string name)
		{
			AnimationState s = this[name];
			if (s != null)
				s.time = 0f;
		}

		// Poses the object with each enabled state of some weight at its current time; no blending, the last wins.
		public void Sample()
		{
			foreach (AnimationState s in m_States)
				if (s.enabled && s.weight > 0f)
					s.clip.Pose(gameObject, s.time);
		}
	}
}
