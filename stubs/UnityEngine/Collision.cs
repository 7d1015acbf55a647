// Stand-in for Unity (UnityEngine): Collision, what OnCollisionEnter receives.
namespace UnityEngine
{
	public class Collision
	{
		public ContactPoint[] contacts { get; private set; }

		internal Collision( Vector3 point ) { contacts = new ContactPoint[] { new ContactPoint( point ) }; }
	}
}
