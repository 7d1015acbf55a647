// Stand-in for the maker's EL framework: ELEZ_Button, a button that can be hidden (no taps while hidden).
using UnityEngine;

public class ELEZ_Button : MonoBehaviour
{
	bool mIsHide;

	// Hides or shows the UIButtons and SpriteTexts of this object and its children.
	public void SetHide( bool iIsHide )
	{
		mIsHide = iIsHide;
		foreach( UIButton b in GetComponentsInChildren<UIButton>() ) { b.Hide( iIsHide ); }
		foreach( SpriteText s in GetComponentsInChildren<SpriteText>() ) { s.Hide( iIsHide ); }
	}

	public bool IsHidden() { return mIsHide; }
}
