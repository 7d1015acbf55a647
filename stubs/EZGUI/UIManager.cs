// Stand-in for EZ GUI: UIManager, turns a press and release on the same UI-layer collider into "OnTap" on its object.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager instance;

	public Camera rayCamera;

	GameObject mPressed;

	void Awake() { instance = this; }

	GameObject Pick()
	{
		RaycastHit hit;
		if( rayCamera == null || !Physics.Raycast( rayCamera.ScreenPointToRay( Input.mousePosition ), out hit, float.PositiveInfinity, 1 << 12 ) ) { return null; }
		return hit.collider.gameObject;
	}

	void Update()
	{
		if( Input.GetMouseButtonDown( 0 ) ) {
			mPressed = Pick();
			UIButton pressed = mPressed == null ? null : mPressed.GetComponent<UIButton>();
			if( pressed != null && pressed.whenToInvoke == UIButton.INPUT_EVENT.PRESS ) {
				GameObject go = mPressed;
				mPressed = null;
				if( !pressed.IsHidden() ) { go.SendMessage( "OnTap", SendMessageOptions.DontRequireReceiver ); }
			}
		}
		if( Input.GetMouseButtonUp( 0 ) ) {
			GameObject go = mPressed;
			mPressed = null;
			if( go == null || Pick() != go ) { return; }
			UIButton button = go.GetComponent<UIButton>();
			if( button == null || !button.IsHidden() ) {
				go.SendMessage( "OnTap", SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}
