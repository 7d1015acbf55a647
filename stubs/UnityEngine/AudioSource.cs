// Stand-in for Unity (UnityEngine): AudioSource, keeps play time only (no sound device).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		// Authored: the clip's length in seconds (the clip is made from it).
		public float clipLength;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake = true;
		public float time;

		AudioClip mClip;
		bool mPlaying;

		public AudioClip clip
		{
			get
			{
				if (mClip == null) mClip = new AudioClip(gameObject.name, clipLength);
				return mClip;
			}
		}

		public bool isPlaying { get { return mPlaying; } }

		public void Play()
		{
			mPlaying = true;
			time = 0f;
		}

		public void Stop()
		{
			mPlaying = false;
			time = 0f;
		}

		void Awake()
		{
			if (playOnAwake) Play();
		}

		// Sound does not slow with Time.timeScale.
		void Update()
		{
			if (!mPlaying) return;
			time += Time.unscaledDeltaTime;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else Stop();
		}
	}
}
