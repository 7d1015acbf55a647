// Stand-in for Unity (UnityEngine): Physics, plain: moves rigidbodies, reports new overlaps, raycasts.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3( 0f, -9.81f, 0f );
		public const int DefaultRaycastLayers = ~4;

		static HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach( GameObject go in GameObject.sLive ) {
				if( !go.activeInHierarchy ) { continue; }
				foreach( Collider c in go.GetComponents<Collider>() ) {
					if( c.enabled ) { list.Add( c ); }
				}
			}
			return list;
		}

		internal static void Step( float dt )
		{
			if( dt <= 0f ) { return; }	// as in Unity, no physics while time stands still
			foreach( GameObject go in GameObject.sLive ) {
				if( !go.activeInHierarchy ) { continue; }
				Rigidbody r = go.GetComponent<Rigidbody>();
				if( r != null ) { r.Step( dt ); }
			}
			List<Collider> all = Colliders();
			Rigidbody[] bodies = new Rigidbody[all.Count];
			Collider.Shape[] shapes = new Collider.Shape[all.Count];
			for( int i = 0; i < all.Count; i++ ) {
				bodies[i] = all[i].attachedRigidbody;
				shapes[i] = all[i].GetShape();
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<int[]> began = new List<int[]>();
			for( int i = 0; i < all.Count; i++ ) {
				if( bodies[i] == null ) { continue; }
				for( int j = 0; j < all.Count; j++ ) {
					if( j == i || ( j < i && bodies[j] != null ) ) { continue; }	// pairs of two bodies are taken once
					if( bodies[i] == bodies[j] || all[i].gameObject == all[j].gameObject ) { continue; }
					if( !Collider.Overlap( shapes[i], shapes[j] ) ) { continue; }
					var key = ( all[i], all[j] );
					now.Add( key );
					if( !sTouching.Contains( key ) && !sTouching.Contains( ( all[j], all[i] ) ) ) { began.Add( new int[] { i, j } ); }
				}
			}
			sTouching = now;
			// Only OnTriggerEnter and OnCollisionEnter go out, and only for pairs that overlap now
			// but did not in the last step; Unity also sends Stay and Exit messages, which this
			// stub never sends.
			foreach( int[] p in began ) {
				Collider a = all[p[0]], b = all[p[1]];
				if( a == null || b == null ) { continue; }
				if( a.isTrigger || b.isTrigger ) {
					Send( a, bodies[p[0]], "OnTriggerEnter", b );
					Send( b, bodies[p[1]], "OnTriggerEnter", a );
				} else if( Dynamic( bodies[p[0]] ) || Dynamic( bodies[p[1]] ) ) {
					// the point of the larger shape nearest the smaller one's centre, moved halfway to the smaller one
					Collider.Shape small = shapes[p[0]], large = shapes[p[1]];
					if( Collider.Bound( small ) > Collider.Bound( large ) ) { small = shapes[p[1]]; large = shapes[p[0]]; }
					Vector3 point = Collider.Closest( large, small.c );
					point = ( point + Collider.Closest( small, point ) ) * 0.5f;
					Send( a, bodies[p[0]], "OnCollisionEnter", new Collision( point ) );
					Send( b, bodies[p[1]], "OnCollisionEnter", new Collision( point ) );
				}
			}
		}

		static bool Dynamic( Rigidbody r ) { return r != null && !r.isKinematic; }

		// to the collider's object and, when the body sits on a parent, to the body's object too
		static void Send( Collider c, Rigidbody body, string message, object arg )
		{
			if( c == null ) { return; }
			c.gameObject.SendMessage( message, arg, SendMessageOptions.DontRequireReceiver );
			if( body != null && body.gameObject != c.gameObject ) {
				body.gameObject.SendMessage( message, arg, SendMessageOptions.DontRequireReceiver );
			}
		}

		public static bool Raycast( Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers )
		{
			RaycastHit hit;
			return Raycast( ray, out hit, distance, layerMask );
		}

		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers )
		{
			hitInfo = new RaycastHit();
			Vector3 dir = ray.direction.normalized;
			bool found = false;
			foreach( Collider c in Colliders() ) {
				if( ( layerMask & ( 1 << c.gameObject.layer ) ) == 0 ) { continue; }
				float t;
				if( Collider.Raycast( c.GetShape(), ray.origin, dir, out t ) && t <= distance && ( !found || t < hitInfo.distance ) ) {
					found = true;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.point = ray.origin + dir * t;
				}
			}
			return found;
		}
	}
}
