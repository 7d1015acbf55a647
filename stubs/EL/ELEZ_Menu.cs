// Stand-in for the maker's EL framework: ELEZ_Menu, a menu booted, brought in, and dismissed in unscaled time.
using UnityEngine;

public class ELEZ_Menu : MonoBehaviour
{
	enum Phase { NONE, BOOT, BRING_IN, ON, DISMISS }

	Phase mPhase;
	bool mIsBoot;
	bool mIsEnable;
	float mUntil;
	internal GameObject mResume;
	ELEZ_Menu mChild;

	public bool IsBoot() { return mIsBoot; }

	public bool IsEnable() { return mIsEnable; }

	// Activates the menu; BringIn follows once the caller's Boot has finished.
	public virtual void Boot( GameObject iResumeObject )
	{
		if( mIsBoot ) { return; }
		mIsBoot = true;
		mIsEnable = false;
		mResume = iResumeObject;
		mPhase = Phase.BOOT;
		gameObject.SetActive( true );
	}

	// This menu is disabled and blinded until iChild is dismissed.
	public void BootChild( ELEZ_Menu iChild )
	{
		if( iChild.IsBoot() ) { return; }
		mChild = iChild;
		mIsEnable = false;
		ExecuteTween( "OnBlindActive" );
		iChild.Boot( gameObject );
	}

	public virtual void Terminate()
	{
		if( !mIsBoot || mPhase == Phase.DISMISS ) { return; }
		if( mChild != null ) { mChild.Terminate(); }	// an open child goes with its parent
		mPhase = Phase.DISMISS;
		mIsEnable = false;
		mUntil = Time.realtimeSinceStartup;
		ExecuteTween( "OnDismiss" );
	}

	// As Terminate, with iNotify told of the dismissal instead of the resume object.
	public void Terminate( GameObject iNotify )
	{
		if( !mIsBoot || mPhase == Phase.DISMISS ) { return; }
		mResume = iNotify;
		Terminate();
	}

	public void ExecuteTween( string iActionID ) { ExecuteTween( iActionID, null ); }

	// Runs the action on every active ELEZ_Tween under the menu; a bring-in or dismissal lasts until the tweens run during it are done.
	public void ExecuteTween( string iActionID, object iParameter )
	{
		foreach( ELEZ_Tween t in GetComponentsInChildren<ELEZ_Tween>() ) { mUntil = Mathf.Max( mUntil, t.Run( iActionID, iParameter ) ); }
	}

	public bool IsExecutingTween( string iActionID )
	{
		foreach( ELEZ_Tween t in GetComponentsInChildren<ELEZ_Tween>() ) {
			if( t.IsInAction( iActionID ) ) { return true; }
		}
		return false;
	}

	public virtual void OnButtonPressed( ELEZ_ButtonAction iButton )
	{
		if( iButton.name == "Back" || iButton.name == "Close" ) { Terminate(); }
	}

	protected virtual void BringIn( GameObject iResumeObject ) { ExecuteTween( "OnBringIn" ); }

	protected virtual void OnBootFinish() { }

	protected virtual void OnTerminateFinish() { }

	// Received from a menu booted with this one as its resume object.
	protected virtual void OnBringInFinish( ELEZ_Menu iMenu ) { }

	protected virtual void OnDismissFinish( ELEZ_Menu iMenu )
	{
		if( iMenu != mChild ) { return; }
		mChild = null;
		mIsEnable = mPhase == Phase.ON;
		ExecuteTween( "OnBlindDeactive" );
	}

	protected virtual void Awake() { }

	// A menu that is not booted stays inactive.
	protected virtual void Start()
	{
		if( !mIsBoot ) { gameObject.SetActive( false ); }
	}

	void LateUpdate()
	{
		float now = Time.realtimeSinceStartup;
		if( mPhase == Phase.BOOT ) {
			mPhase = Phase.BRING_IN;
			mUntil = now;
			BringIn( mResume );
		}
		GameObject resume = mResume;
		if( mPhase == Phase.BRING_IN && now >= mUntil ) {
			mPhase = Phase.ON;
			mIsEnable = mChild == null;
			OnBootFinish();
			if( resume != null ) { resume.SendMessage( "OnBringInFinish", this, SendMessageOptions.DontRequireReceiver ); }
		} else if( mPhase == Phase.DISMISS && now >= mUntil ) {
			mPhase = Phase.NONE;
			mIsBoot = false;
			mChild = null;
			OnTerminateFinish();
			gameObject.SetActive( false );
			if( resume != null ) { resume.SendMessage( "OnDismissFinish", this, SendMessageOptions.DontRequireReceiver ); }
		}
	}
}
