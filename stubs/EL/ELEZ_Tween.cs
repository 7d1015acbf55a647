// Stand-in for the maker's EL framework: ELEZ_Tween and ELEZ_Tween_Blind, named actions a menu runs on its parts.
using UnityEngine;

public abstract class ELEZ_Tween : MonoBehaviour
{
	string mAction;
	float mEnd;

	protected virtual void Awake() { }

	// True when the action is handled here; oSeconds is how long it runs.
	protected abstract bool Execute( out float oSeconds, string iActionID, object iParameter );

	// The real time the action ends, 0 when it is not handled.
	internal float Run( string iActionID, object iParameter )
	{
		float seconds;
		if( !Execute( out seconds, iActionID, iParameter ) ) { return 0f; }
		mAction = iActionID;
		mEnd = Time.realtimeSinceStartup + seconds;
		return mEnd;
	}

	public bool IsInAction( string iActionID ) { return mAction == iActionID && Time.realtimeSinceStartup < mEnd; }
}

// Fades the renderers of its own object (a plate in front of the menu, no collider) in and out.
public class ELEZ_Tween_Blind : ELEZ_Tween
{
	// alpha of the plate while blinded
	public float Alpha = 0.5f;
	// seconds of the fade
	public float Seconds = 0.25f;

	protected override bool Execute( out float oSeconds, string iActionID, object iParameter )
	{
		oSeconds = Seconds;
		if( iActionID != "OnBlindActive" && iActionID != "OnBlindDeactive" ) { return false; }
		iTween.Stop( gameObject );
		iTween.FadeTo( gameObject, iTween.Hash( "alpha", iActionID == "OnBlindActive" ? Alpha : 0f, "time", Seconds, "ignoretimescale", true ) );
		return true;
	}
}
