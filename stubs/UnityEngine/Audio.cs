// Stand-in for the Unity engine's audio: clips have a length, and a source plays for that long (looping
// or not) in real time. No sound is made.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float volume = 1f, pitch = 1f;
		bool m_playing, m_paused, m_begun;
		float m_time;
		public bool isPlaying { get { return m_playing && !m_paused; } }
		public float time { get { return m_time; } set { m_time = value; } }
		public void Play() { if (m_paused) { m_paused = false; return; } if (clip == null) return; m_playing = true; m_paused = false; m_time = 0; }
		/// <summary>
		/// The delay is ignored and the clip starts at once, where Unity starts it that many
		/// samples later.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { m_playing = false; m_paused = false; m_time = 0; }
		public void Pause() { if (m_playing) m_paused = true; }
		internal void Tick(float dt)
		{
			if (!m_begun) { m_begun = true; if (playOnAwake && enabled && !m_playing) Play(); }
			if (!isPlaying || !enabled) return;
			m_time += dt * Math.Abs(pitch);
			if (m_time < clip.length) return;
			if (loop && clip.length > 0) m_time %= clip.length;
			else Stop();
		}
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			AudioSource a = (AudioSource)clone;
			a.clip = clip; a.loop = loop; a.mute = mute; a.playOnAwake = playOnAwake; a.volume = volume; a.pitch = pitch;
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
