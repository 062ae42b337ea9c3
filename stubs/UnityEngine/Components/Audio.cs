// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: clip, volume and playing state kept (time runs with Time.time), no sound.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public delegate void PCMReaderCallback(float[] data);

		public delegate void PCMSetPositionCallback(int position);

		internal AudioClip() { }

		public float length { get; internal set; }
	}

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioSource : Behaviour
	{
		float m_time, m_at;
		bool m_playing;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		public float maxDistance { get; set; } = 500f;

		/// <summary>Seconds into the clip; while playing it advances with Time.time.</summary>
		public float time
		{
			get => m_playing ? m_time + Time.time - m_at : m_time;
			set { m_time = value; m_at = Time.time; }
		}

		public bool isPlaying => m_playing && clip != null && (loop || time < clip.length);

		public void Play()
		{
			time = 0f;
			m_playing = true;
		}

		public void Stop()
		{
			m_playing = false;
			time = 0f;
		}
	}
}
