// Stand-in for the maker's EL framework: ELEZ_Dialog, a message with some of the buttons OK, Yes and No.
using UnityEngine;

public class ELEZ_Dialog : ELEZ_Menu
{
	// the same values as UI_Manager.DIALOG_*
	public enum Select { CANCEL, OK, YES, NO }

	static readonly string[] BUTTONS = { null, "OK", "Yes", "No" };

	int mResult;

	// Shows iMessage in child "Message" and only the buttons in iButtons; false while booted.
	public bool Setup( string iMessage, int[] iButtons )
	{
		if( IsBoot() ) { return false; }
		mResult = (int)Select.CANCEL;
		Transform t = Find( transform, "Message" );
		SpriteText text = t != null ? t.GetComponent<SpriteText>() : null;
		if( text != null ) { text.Text = iMessage; }
		for( int i = 1; i < BUTTONS.Length; i++ ) {
			t = Find( transform, BUTTONS[i] );
			if( t != null ) { t.gameObject.SetActive( iButtons != null && System.Array.IndexOf( iButtons, i ) >= 0 ); }
		}
		return true;
	}

	public int GetResult() { return mResult; }

	public override void OnButtonPressed( ELEZ_ButtonAction iButton )
	{
		int i = System.Array.IndexOf( BUTTONS, iButton.name );
		if( i > 0 ) {
			mResult = i;
			Terminate();
			return;
		}
		base.OnButtonPressed( iButton );
	}

	protected override void OnTerminateFinish()
	{
		base.OnTerminateFinish();
		if( mResume != null ) { mResume.SendMessage( "OnDialogFinish", this, SendMessageOptions.DontRequireReceiver ); }
	}

	static Transform Find( Transform iRoot, string iName )
	{
		for( int i = 0; i < iRoot.childCount; i++ ) {
			Transform c = iRoot.GetChild( i );
			Transform found = c.name == iName ? c : Find( c, iName );
			if( found != null ) { return found; }
		}
		return null;
	}
}
