// Stand-in for the Unity engine: AudioClip, AudioSource, AudioListener. No sound is played.
// A source keeps its clip and settings; once played it counts as playing for the clip's length
// (scaled by pitch, on the game clock), or until stopped when it loops.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// A clip made here (no sound data is loaded) is one second of silence.
		public AudioClip()
		{
		}

		public int samples { get; } = 44100;
		public int frequency { get; } = 44100;

		public float length
		{
			get { return frequency > 0 ? (float)samples / frequency : 0f; }
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		bool m_Paused;
		float m_Time;
		float m_Stamp;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		// Brings the play position up to the clock; a clip that does not loop ends at its length.
		void Advance()
		{
			float now = Time.time;
			if (m_Playing && !m_Paused && !AudioListener.pause)
				m_Time += (now - m_Stamp) * Mathf.Abs(pitch);
			m_Stamp = now;
			float length = clip != null ? clip.length : 0f;
			if (m_Playing && m_Time >= length)
			{
				if (loop && length > 0f)
					m_Time %= length;
				else if (!loop)
				{
					m_Playing = false;
					m_Time = 0f;
				}
			}
		}

		public bool isPlaying
		{
			get { Advance(); return m_Playing && !m_Paused; }
		}

		// Before a delayed start the position reads as the clip's start.
		public float time
		{
			get { Advance(); return Mathf.Max(0f, m_Time); }
			set { Advance(); m_Time = Mathf.Max(0f, value); }
		}

		public int timeSamples
		{
			get { return clip != null ? (int)(time * clip.frequency) : 0; }
			set { time = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f; }
		}

		public void Play()
		{
			Advance();
			m_Playing = clip != null;
			m_Paused = false;
			m_Time = 0f;
		}

		// Starts after the delay: the position begins that far before the clip's start.
		public void PlayDelayed(float delay)
		{
			Play();
			m_Time = -Mathf.Max(0f, delay);
		}

		// A one-shot does not take over the source's clip; nothing is heard, so nothing is kept.
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void Stop()
		{
			Advance();
			m_Playing = false;
			m_Paused = false;
			m_Time = 0f;
		}

		public void Pause()
		{
			Advance();
			m_Paused = true;
		}

		public void UnPause()
		{
			Advance();
			m_Paused = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
