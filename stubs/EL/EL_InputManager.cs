// Stand-in for the maker's EL framework: EL_InputManager, the current touch taken from the mouse.
using UnityEngine;

public static class EL_InputManager
{
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	static int sFrame = -1;
	static Vector3 sPrevious, sCurrent;

	// False when there is no touch: pressed this frame -> Began, held -> Moved/Stationary, released this frame -> Ended.
	public static bool GetTouch( out Touch oTouch )
	{
		oTouch = new Touch();
		Vector3 p = Input.mousePosition;
		if( sFrame != Time.frameCount ) {
			sFrame = Time.frameCount;
			sPrevious = sCurrent;
			sCurrent = p;
		}
		if( Input.GetMouseButtonDown( 0 ) ) { oTouch.phase = TouchPhase.Began; }
		else if( Input.GetMouseButtonUp( 0 ) ) { oTouch.phase = TouchPhase.Ended; }
		else if( Input.GetMouseButton( 0 ) ) { oTouch.phase = sPrevious != sCurrent ? TouchPhase.Moved : TouchPhase.Stationary; }
		else { return false; }
		oTouch.position = new Vector2( p.x, p.y );
		return true;
	}
}
