// Stand-in for the maker's EL framework: EL_ScreenFade, a full-screen fade over 0.5 s of real time.
using UnityEngine;

public class EL_ScreenFade : MonoBehaviour
{
	const float SECONDS = 0.5f;

	static EL_ScreenFade sFade;

	float mAlpha;
	float mTarget;
	bool mIsFading;
	GameObject mReceiver;
	string mMessage;

	public static void Fade( bool iIsIn ) { Fade( iIsIn, null, null ); }

	// Fades in (to clear) or out (to black); when done, iMessage is sent to iTarget.
	public static void Fade( bool iIsIn, GameObject iTarget, string iMessage )
	{
		if( sFade == null ) { sFade = new GameObject( "EL_ScreenFade" ).AddComponent<EL_ScreenFade>(); }
		sFade.mTarget = iIsIn ? 0f : 1f;
		sFade.mIsFading = true;
		sFade.mReceiver = iTarget;
		sFade.mMessage = iMessage;
	}

	public static bool IsFading() { return sFade != null && sFade.mIsFading; }

	void Update()
	{
		if( !mIsFading ) { return; }
		float step = Time.unscaledDeltaTime / SECONDS;
		mAlpha = mAlpha < mTarget ? Mathf.Min( mAlpha + step, mTarget ) : Mathf.Max( mAlpha - step, mTarget );
		if( mAlpha != mTarget ) { return; }
		mIsFading = false;
		if( mReceiver != null && mMessage != null ) { mReceiver.SendMessage( mMessage, SendMessageOptions.DontRequireReceiver ); }
	}
}
