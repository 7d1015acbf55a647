// Stand-in for Unity (UnityEngine): AudioClip, a sound of given length with no samples.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}
}
