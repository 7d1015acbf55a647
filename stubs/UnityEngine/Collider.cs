// Stand-in for Unity (UnityEngine): Collider, the base of the box and sphere shapes, in world space.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger = false;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		// The world shape: a sphere (radius >= 0) or an oriented box (axes and half sizes).
		internal struct Shape
		{
			public Vector3 c;
			public float r;
			public Vector3[] ax;
			public float[] h;
		}

		internal abstract Shape GetShape();

		internal Shape Box( Vector3 center, Vector3 size )
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Quaternion q = t.rotation;
			Shape b = new Shape();
			b.c = t.TransformPoint( center );
			b.r = -1f;
			b.ax = new Vector3[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward };
			b.h = new float[] { Mathf.Abs( s.x * size.x ) * 0.5f, Mathf.Abs( s.y * size.y ) * 0.5f, Mathf.Abs( s.z * size.z ) * 0.5f };
			return b;
		}

		internal static float Bound( Shape s )
		{
			return s.r >= 0f ? s.r : new Vector3( s.h[0], s.h[1], s.h[2] ).magnitude;
		}

		internal static Vector3 Closest( Shape s, Vector3 p )
		{
			Vector3 d = p - s.c;
			if( s.r >= 0f ) { return d.magnitude <= s.r ? p : s.c + d.normalized * s.r; }
			Vector3 q = s.c;
			for( int i = 0; i < 3; i++ ) { q += s.ax[i] * Mathf.Clamp( Vector3.Dot( d, s.ax[i] ), -s.h[i], s.h[i] ); }
			return q;
		}

		internal static bool Overlap( Shape a, Shape b )
		{
			if( ( a.c - b.c ).magnitude > Bound( a ) + Bound( b ) ) { return false; }
			if( a.r >= 0f ) { return ( Closest( b, a.c ) - a.c ).magnitude <= a.r; }
			if( b.r >= 0f ) { return ( Closest( a, b.c ) - b.c ).magnitude <= b.r; }
			// separating axis test of two oriented boxes: 3 + 3 face axes and 9 edge crossings
			Vector3 d = b.c - a.c;
			for( int i = 0; i < 15; i++ ) {
				Vector3 l = i < 3 ? a.ax[i] : i < 6 ? b.ax[i - 3] : Vector3.Cross( a.ax[( i - 6 ) / 3], b.ax[( i - 6 ) % 3] );
				if( Vector3.Dot( l, l ) < 1e-8f ) { continue; }
				float ra = 0f, rb = 0f;
				for( int k = 0; k < 3; k++ ) {
					ra += a.h[k] * Mathf.Abs( Vector3.Dot( a.ax[k], l ) );
					rb += b.h[k] * Mathf.Abs( Vector3.Dot( b.ax[k], l ) );
				}
				if( Mathf.Abs( Vector3.Dot( d, l ) ) > ra + rb ) { return false; }
			}
			return true;
		}

		// Distance along the ray (direction normalized) to where it enters the shape; rays starting inside miss, as in Unity.
		internal static bool Raycast( Shape s, Vector3 o, Vector3 dir, out float t )
		{
			t = 0f;
			Vector3 m = o - s.c;
			if( s.r >= 0f ) {
				float b = Vector3.Dot( m, dir ), c = Vector3.Dot( m, m ) - s.r * s.r, disc = b * b - c;
				if( c <= 0f || disc < 0f ) { return false; }
				t = -b - MathF.Sqrt( disc );
				return t >= 0f;
			}
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			for( int i = 0; i < 3; i++ ) {
				float p = Vector3.Dot( m, s.ax[i] ), v = Vector3.Dot( dir, s.ax[i] );
				if( Mathf.Abs( v ) < 1e-8f ) {
					if( Mathf.Abs( p ) > s.h[i] ) { return false; }
					continue;
				}
				float ta = ( -s.h[i] - p ) / v, tb = ( s.h[i] - p ) / v;
				t0 = Mathf.Max( t0, Mathf.Min( ta, tb ) );
				t1 = Mathf.Min( t1, Mathf.Max( ta, tb ) );
				if( t0 > t1 ) { return false; }
			}
			t = t0;
			return t0 >= 0f;
		}
	}
}
