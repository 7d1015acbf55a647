// Stand-in for Unity (UnityEngine): SphereCollider.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Shape GetShape()
		{
			Vector3 s = WorldScale();
			Shape b = new Shape();
			b.c = WorldPoint( center );
			b.r = Mathf.Abs( radius ) * Mathf.Max( Mathf.Abs( s.x ), Mathf.Max( Mathf.Abs( s.y ), Mathf.Abs( s.z ) ) );
			return b;
		}
	}
}
