// Stand-in for EZ GUI: UIButton, a sized control whose taps UIManager delivers as "OnTap".
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public enum INPUT_EVENT { TAP, PRESS }

	// PRESS: the control acts as soon as it is pressed (sliders, which then follow the drag).
	public INPUT_EVENT whenToInvoke;
	public float width;
	public float height;

	bool mHidden;

	public void Hide( bool tf ) { mHidden = tf; }

	public bool IsHidden() { return mHidden; }

	public void SetSize( float w, float h )
	{
		width = w;
		height = h;
	}
}
