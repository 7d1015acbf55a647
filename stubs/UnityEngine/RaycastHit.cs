// Stand-in for Unity (UnityEngine): RaycastHit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}
}
