// Stand-in for Unity (UnityEngine): ContactPoint.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point { get; private set; }

		internal ContactPoint( Vector3 p ) { point = p; }
	}
}
