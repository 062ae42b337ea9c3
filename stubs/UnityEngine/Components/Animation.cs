// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip: clips, playing state and time kept (time runs with Time.time), no posing.
using System.Collections.Generic;

namespace UnityEngine
{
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
		internal AnimationClip() { }

		public float length { get; internal set; }
	}

	public sealed class AnimationState
	{
		float m_time, m_at;
		bool m_enabled;

		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }

		public AnimationClip clip { get; }

		public string name { get; set; }

		public float length => clip != null ? clip.length : 0f;

		/// <summary>Seconds into the clip; while enabled it advances with Time.time.</summary>
		public float time
		{
			get => m_enabled ? m_time + Time.time - m_at : m_time;
			set { m_time = value; m_at = Time.time; }
		}

		public bool enabled
		{
			get => m_enabled;
			set { time = time; m_enabled = value; }
		}

		/// <summary>Enabled and not yet at the clip's end.</summary>
		internal bool Playing => m_enabled && time < length;
	}

	public sealed class Animation : Behaviour
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name] => m_states.Find(s => s.name == name);

		public bool isPlaying => m_states.Exists(s => s.Playing);

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState old = this[newName];
			if (old != null)
				m_states.Remove(old);
			m_states.Add(new AnimationState(clip, newName));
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
			if (!state.Playing)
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
