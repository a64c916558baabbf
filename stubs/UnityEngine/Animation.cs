// Stand-in for the Unity engine's legacy Animation: clips with a length and events, named states with
// wrap mode, speed (negative plays backwards) and time. Nothing is posed; time advances once a frame
// and each event crossed sends its message to the animated object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = "";
		public int intParameter;
		public float floatParameter;
		public string stringParameter = "";
		public Object objectReferenceParameter;
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { m_events.Add(evt); m_events.Sort((a, b) => a.time.CompareTo(b.time)); }
		public AnimationEvent[] events { get { return m_events.ToArray(); } }
	}

	public sealed class AnimationState
	{
		internal Animation m_owner;
		internal bool m_playing;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public WrapMode wrapMode;
		public float speed = 1f;
		public float time;
		public float weight = 1f;
		public int layer;
		public AnimationBlendMode blendMode;
		public bool enabled { get { return m_playing; } set { m_playing = value; } }
		public float length { get { return clip.length; } }
		internal WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : m_owner.wrapMode; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();
		readonly List<AnimationState> m_queue = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		/// <summary>
		/// Tick never reads animateOnlyIfVisible, so an object no camera sees keeps animating,
		/// where Unity stops animating it while it is not visible.
		/// </summary>
		public bool playAutomatically = true, animateOnlyIfVisible;
		bool m_autoPlayed;

		public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) m_states.Add(s = new AnimationState { m_owner = this, name = newName });
			s.clip = clip;
			if (this.clip == null) this.clip = clip;
		}
		public bool isPlaying { get { return m_states.Exists(s => s.m_playing); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.m_playing; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in m_states)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Stop(o);
			m_queue.Clear();
			if (!s.m_playing)
			{
				s.m_playing = true;
				s.time = s.speed < 0 && s.time <= 0 ? s.length : s.time;
			}
			return true;
		}
		/// <summary>
		/// Both CrossFade overloads that take a fade length ignore it and start the state at once
		/// at full weight. Unity instead blends it in over fadeLength seconds (0.3 by default)
		/// while fading the others out.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
		/// <summary>
		/// This returns, and later plays, the named state itself. Unity's PlayQueued makes a new
		/// copy of the state for the queued play and returns that copy, so its time and speed are
		/// kept apart from the original.
		/// </summary>
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return null;
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
			else m_queue.Add(s);
			return s;
		}
		public void Stop() { foreach (AnimationState s in m_states) Stop(s); m_queue.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.m_playing = false; s.time = 0; }

		/// <summary>Advances the playing states by a frame, firing the events crossed.</summary>
		internal void Tick(float dt)
		{
			if (!enabled) return;
			if (!m_autoPlayed) { m_autoPlayed = true; if (playAutomatically && clip != null && !isPlaying) Play(clip.name); }
			foreach (AnimationState s in m_states.ToArray())
			{
				if (!s.m_playing || s.clip == null) continue;
				float from = s.time, to = s.time + dt * s.speed, len = s.length;
				WrapMode wrap = s.Wrap;
				// PingPong here wraps back to the start exactly like Loop, and events fire only in
				// the playing direction. Unity plays a PingPong state forwards and then backwards.
				bool looping = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
				if (looping && len > 0)
				{
					Fire(s, from, to);
					while (to >= len) { to -= len; Fire(s, -1e-6f, to); }
					while (to < 0) { to += len; Fire(s, len, to); }
					s.time = to;
					continue;
				}
				if (wrap == WrapMode.ClampForever)
				{
					float clamped = Math.Max(0, Math.Min(len, to));
					Fire(s, from, clamped);
					s.time = clamped;
					continue;
				}
				Fire(s, from, to);
				if (!s.m_playing) continue;
				if (to >= len && s.speed > 0 || to <= 0 && s.speed < 0)
				{
					Stop(s);
					if (!isPlaying && m_queue.Count > 0) { AnimationState next = m_queue[0]; m_queue.RemoveAt(0); Play(next.name); }
				}
				else s.time = to;
			}
		}
		void Fire(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.m_events.ToArray())
			{
				bool crossed = to >= from ? (e.time > from && e.time <= to) || (from == 0 && e.time == 0 && to > 0) : e.time < from && e.time >= to;
				if (crossed && s.m_playing) Engine.SendEvent(gameObject, e);
			}
		}
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			Animation a = (Animation)clone;
			a.clip = clip; a.wrapMode = wrapMode; a.playAutomatically = playAutomatically;
			foreach (AnimationState s in m_states)
				a.m_states.Add(new AnimationState { m_owner = a, name = s.name, clip = s.clip, wrapMode = s.wrapMode, speed = s.speed, layer = s.layer, blendMode = s.blendMode });
		}
	}
}
