// Stand-in for Unity (UnityEngine): BoxCollider.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Shape GetShape() { return Box( center, size ); }
	}
}
