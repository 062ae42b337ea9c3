// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip: clips, playing state and time kept (time runs with Time.time), no posing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	public sealed class AnimationClip : Object
	{
		public AnimationClip() { }

		public float length { get; set; }

		public WrapMode wrapMode { get; set; }
	}

	public sealed class AnimationState
	{
		float m_time, m_at, m_speed = 1f;
		bool m_enabled;

		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }

		public AnimationClip clip { get; }

		public string name { get; set; }

		public float length => clip != null ? clip.length : 0f;

		public WrapMode wrapMode { get; set; }

		/// <summary>Seconds into the clip; while enabled it advances with Time.time times speed.</summary>
		public float time
		{
			get => m_enabled ? m_time + (Time.time - m_at) * m_speed : m_time;
			set { m_time = value; m_at = Time.time; }
		}

		public float speed
		{
			get => m_speed;
			set { time = time; m_speed = value; }
		}

		public bool enabled
		{
			get => m_enabled;
			set { time = time; m_enabled = value; }
		}

		/// <summary>Enabled, and either repeating or not yet at its end.</summary>
		internal bool Playing(WrapMode fallback)
		{
			WrapMode wrap = wrapMode != WrapMode.Default ? wrapMode : fallback;
			return m_enabled && (wrap == WrapMode.Loop || wrap == WrapMode.PingPong || wrap == WrapMode.ClampForever || time < length);
		}
	}

	public sealed class Animation : Behaviour
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		public WrapMode wrapMode { get; set; }

		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name] => m_states.Find(s => s.name == name);

		public bool isPlaying => m_states.Exists(s => s.Playing(wrapMode));

		public bool IsPlaying(string name) => this[name] != null && this[name].Playing(wrapMode);

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState old = this[newName];
			if (old != null)
				m_states.Remove(old);
			m_states.Add(new AnimationState(clip, newName) { wrapMode = clip.wrapMode });
		}

		/// <summary>Plays the default clip, which is one of the states as in Unity.</summary>
		public bool Play()
		{
			if (clip == null)
				return false;
			if (this[clip.name] == null)
				AddClip(clip, clip.name);
			return Play(clip.name);
		}

		/// <summary>Starts the named state from its beginning and stops the others.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState s in m_states)
				if (s != state)
					s.enabled = false;
			if (!state.Playing(wrapMode))
				state.time = 0f;
			state.enabled = true;
			return true;
		}

		/// <summary>As Play: the stand-in does not blend, so the fade ends at once.</summary>
		public void CrossFade(string animation, float fadeLength) => Play(animation);

		public void Stop()
		{
			foreach (AnimationState s in m_states)
				Stop(s);
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
				Stop(state);
		}

		static void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}
	}
}
