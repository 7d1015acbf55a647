// Stand-in for Unity (UnityEngine): AnimationState, one named clip of an Animation.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
		public float time;
		internal bool loop;
		internal bool enabled;
		// Seconds until a fading-out clip stops; negative when it is not fading out.
		internal float fadeOut = -1f;
	}
}
