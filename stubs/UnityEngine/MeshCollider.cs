// Stand-in for Unity (UnityEngine): MeshCollider, taken as a box with center and size (no meshes here).
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Shape GetShape() { return Box( center, size ); }
	}
}
