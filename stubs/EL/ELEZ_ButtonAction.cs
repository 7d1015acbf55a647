// Stand-in for the maker's EL framework: ELEZ_ButtonAction and ELEZ_ButtonGroup, taps passed up to the menu.
using UnityEngine;

public class ELEZ_ButtonAction : MonoBehaviour
{
	object mParameter;

	public void SetParameter<T>( T iParameter ) { mParameter = iParameter; }

	public T GetParameter<T>() { return mParameter is T ? (T)mParameter : default( T ); }

	public bool IsParameter<T>() { return mParameter is T; }

	protected virtual void Awake() { }

	// Sent by EZ GUI's UIManager; each enclosing group records the caller and passes itself on to the menu.
	public void OnTap()
	{
		ELEZ_Button button = GetComponent<ELEZ_Button>();
		if( button != null && button.IsHidden() ) { return; }
		ELEZ_Menu menu = GetComponentInParent<ELEZ_Menu>();
		if( menu == null || !menu.IsEnable() ) { return; }
		ELEZ_ButtonAction caller = this;
		if( this is ELEZ_ButtonGroup ) { ( (ELEZ_ButtonGroup)this ).mCaller = this; }
		for( Transform t = transform.parent; t != null; t = t.parent ) {
			ELEZ_ButtonGroup group = t.GetComponent<ELEZ_ButtonGroup>();
			if( group != null ) {
				group.mCaller = caller;
				caller = group;
			}
			if( t == menu.transform ) { break; }
		}
		menu.OnButtonPressed( caller );
	}
}

public class ELEZ_ButtonGroup : ELEZ_ButtonAction
{
	internal ELEZ_ButtonAction mCaller;

	public ELEZ_ButtonAction GetCaller() { return mCaller; }
}
