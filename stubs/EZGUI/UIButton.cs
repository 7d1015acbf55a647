// Stand-in for EZ GUI: UIButton, a sized control whose taps UIManager delivers as "OnTap".
using UnityEngine;

public class UIButton : MonoBehaviour
{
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
