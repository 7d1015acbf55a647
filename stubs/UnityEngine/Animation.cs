// Stand-in for Unity (UnityEngine): Animation (legacy), named clips of given length, no poses.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		// Authored: clip names, lengths (seconds) and looping, the first clip is the default one.
		public string[] clipNames = new string[0];
		public float[] clipLengths = new float[0];
		public bool[] clipLoops = new bool[0];
		public bool playAutomatically = true;

		AnimationState[] mStates;

		AnimationState[] States()
		{
			if (mStates == null)
			{
				mStates = new AnimationState[clipNames.Length];
				for (int i = 0; i < mStates.Length; i++)
				{
					mStates[i] = new AnimationState();
					mStates[i].name = clipNames[i];
					mStates[i].length = i < clipLengths.Length ? clipLengths[i] : 0f;
					mStates[i].loop = i < clipLoops.Length && clipLoops[i];
				}
			}
			return mStates;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States()) if (s.name == name) return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States()) if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			return States().Length > 0 && Play(mStates[0].name);
		}

		// Stops the other clips; a clip that is already playing goes on from where it is.
		public bool Play(string name)
		{
			AnimationState s = Clip(name);
			if (s == null) return false;
			foreach (AnimationState o in mStates) if (o != s) End(o);
			Begin(s);
			return true;
		}

		// The other clips play on for the fade time, then stop.
		public void CrossFade(string name, float fadeLength)
		{
			AnimationState s = Clip(name);
			if (s == null) return;
			foreach (AnimationState o in mStates) if (o != s && o.enabled && o.fadeOut < 0f) o.fadeOut = fadeLength;
			Begin(s);
		}

		// Plays the clip besides the others; a target weight of 0 fades it out.
		public void Blend(string name, float targetWeight, float fadeLength)
		{
			AnimationState s = Clip(name);
			if (s == null) return;
			Begin(s);
			if (targetWeight <= 0f) s.fadeOut = fadeLength;
		}

		public void Stop()
		{
			foreach (AnimationState s in States()) End(s);
		}

		AnimationState Clip(string name)
		{
			AnimationState s = this[name];
			if (s == null) Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
			return s;
		}

		static void Begin(AnimationState s)
		{
			s.enabled = true;
			s.fadeOut = -1f;
		}

		static void End(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
			s.fadeOut = -1f;
		}

		void Awake()
		{
			if (playAutomatically) Play();
		}

		void Update()
		{
			foreach (AnimationState s in States())
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				bool faded = s.fadeOut >= 0f && (s.fadeOut -= Time.deltaTime) <= 0f;
				if (s.loop && s.length > 0f) s.time %= s.length;
				if (faded || (!s.loop && s.time >= s.length)) End(s);
			}
		}
	}
}
