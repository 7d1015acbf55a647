// Stand-in for Unity (UnityEngine): SphereCollider.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Shape GetShape()
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Shape b = new Shape();
			b.c = t.TransformPoint( center );
			b.r = Mathf.Abs( radius ) * Mathf.Max( Mathf.Abs( s.x ), Mathf.Max( Mathf.Abs( s.y ), Mathf.Abs( s.z ) ) );
			return b;
		}
	}
}
