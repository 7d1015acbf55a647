// Stand-in for Unity (UnityEngine): Camera, perspective or orthographic, looking along its transform's forward.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = false;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public TransparencySortMode transparencySortMode;

		static Camera sMain;

		public static Camera main {
			get {
				if( IsMain( sMain ) ) { return sMain; }
				sMain = null;
				foreach( GameObject go in GameObject.sLive ) {
					Camera c = go.GetComponent<Camera>();
					if( IsMain( c ) ) { return sMain = c; }
				}
				return null;
			}
		}

		static bool IsMain( Camera c )
		{
			return c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera";
		}

		/// <summary>
		/// Read-only here and always the fixed Screen ratio (800/480); Unity's aspect can also be
		/// set, until ResetAspect is called.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// half the view height: at distance 1 (perspective) or in world units (orthographic)
		float HalfHeight()
		{
			return orthographic ? orthographicSize : MathF.Tan( fieldOfView * 0.5f * MathF.PI / 180f );
		}

		public Ray ScreenPointToRay( Vector3 position )
		{
			Transform t = transform;
			float h = HalfHeight();
			float x = ( position.x / Screen.width * 2f - 1f ) * h * aspect;
			float y = ( position.y / Screen.height * 2f - 1f ) * h;
			Vector3 right = t.rotation * Vector3.right, up = t.rotation * Vector3.up, forward = t.rotation * Vector3.forward;
			if( orthographic ) {
				return new Ray( t.position + forward * nearClipPlane + right * x + up * y, forward );
			}
			Vector3 dir = ( forward + right * x + up * y ).normalized;
			return new Ray( t.position + dir * ( nearClipPlane / Vector3.Dot( dir, forward ) ), dir );
		}

		public Vector3 WorldToViewportPoint( Vector3 position )
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			float x = Vector3.Dot( d, t.rotation * Vector3.right );
			float y = Vector3.Dot( d, t.rotation * Vector3.up );
			float z = Vector3.Dot( d, t.rotation * Vector3.forward );
			float h = orthographic ? HalfHeight() : HalfHeight() * z;
			return new Vector3( x / ( h * aspect ) * 0.5f + 0.5f, y / h * 0.5f + 0.5f, z );
		}
	}
}
