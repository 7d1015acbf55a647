// Stand-in for iTween: MoveTo, ScaleTo, RotateTo and FadeTo as components that advance each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInQuad, easeOutQuad, easeInSine, easeInOutSine, easeOutExpo }
	public enum LoopType { none, pingPong }

	enum Kind { Move, Scale, Rotate, Fade }

	Kind mKind;
	Vector3 mFrom, mTo;
	float mAlpha;
	float mTime, mDelay, mElapsed;
	bool mLocal, mUnscaled, mStarted, mDone;
	EaseType mEase;
	LoopType mLoop;
	string mOnComplete;
	GameObject mTarget;
	object mParams;
	Renderer[] mRenderers;
	Color[] mColors;

	public static Hashtable Hash( params object[] args )
	{
		Hashtable h = new Hashtable();
		for( int i = 0; i + 1 < args.Length; i += 2 ) { h[args[i]] = args[i + 1]; }
		return h;
	}

	public static void MoveTo( GameObject target, Hashtable args ) { Launch( target, args, Kind.Move, "position" ); }
	public static void ScaleTo( GameObject target, Hashtable args ) { Launch( target, args, Kind.Scale, "scale" ); }
	public static void RotateTo( GameObject target, Hashtable args ) { Launch( target, args, Kind.Rotate, "rotation" ); }
	public static void FadeTo( GameObject target, Hashtable args ) { Launch( target, args, Kind.Fade, "alpha" ); }

	public static void Stop( GameObject target )
	{
		foreach( iTween t in target.GetComponents<iTween>() ) { t.Dispose(); }
	}

	// keys are read case-insensitively, as iTween does ("isLocal" or "islocal")
	static object Arg( Hashtable args, string key )
	{
		foreach( DictionaryEntry e in args ) {
			if( string.Equals( e.Key as string, key, StringComparison.OrdinalIgnoreCase ) ) { return e.Value; }
		}
		return null;
	}

	static void Launch( GameObject target, Hashtable args, Kind kind, string valueKey )
	{
		iTween t = target.AddComponent<iTween>();
		t.mKind = kind;
		object v = Arg( args, valueKey );
		// Only the one named key is read. It is cast straight to Vector3, or converted to a float
		// for a fade. iTween also accepts a Transform or separate x, y and z keys, which this stub
		// does not handle.
		if( kind == Kind.Fade ) { t.mAlpha = Convert.ToSingle( v ); } else { t.mTo = (Vector3)v; }
		object o = Arg( args, "time" );
		// iTween's speed key is not read here; the duration comes only from time, with a default
		// of 1 s as in iTween.
		t.mTime = o == null ? 1f : Convert.ToSingle( o );
		o = Arg( args, "delay" );
		t.mDelay = o == null ? 0f : Convert.ToSingle( o );
		o = Arg( args, "islocal" );
		t.mLocal = o != null && (bool)o;
		o = Arg( args, "ignoretimescale" );
		t.mUnscaled = o != null && (bool)o;
		o = Arg( args, "easetype" );
		t.mEase = o == null ? EaseType.easeOutExpo : o is string ? (EaseType)Enum.Parse( typeof( EaseType ), (string)o, true ) : (EaseType)o;
		o = Arg( args, "looptype" );
		t.mLoop = o == null ? LoopType.none : o is string ? (LoopType)Enum.Parse( typeof( LoopType ), (string)o, true ) : (LoopType)o;
		t.mOnComplete = Arg( args, "oncomplete" ) as string;
		t.mTarget = Arg( args, "oncompletetarget" ) as GameObject;
		t.mParams = Arg( args, "oncompleteparams" );
	}

	void Dispose()
	{
		mDone = true;
		Destroy( this );
	}

	// The start values are taken when the delay is over; a running tween of the same kind then gives way, as in iTween.
	void Begin()
	{
		mStarted = true;
		foreach( iTween t in GetComponents<iTween>() ) {
			if( t != this && t.mStarted && !t.mDone && t.mKind == mKind ) { t.Dispose(); }
		}
		Transform tr = transform;
		switch( mKind ) {
			case Kind.Move: mFrom = mLocal ? tr.localPosition : tr.position; break;
			case Kind.Scale: mFrom = tr.localScale; break;
			case Kind.Rotate:
				mFrom = ( mLocal ? tr.localRotation : tr.rotation ).eulerAngles;
				mTo = new Vector3( Near( mFrom.x, mTo.x ), Near( mFrom.y, mTo.y ), Near( mFrom.z, mTo.z ) );
				break;
			case Kind.Fade:
				mRenderers = GetComponentsInChildren<Renderer>();
				mColors = new Color[mRenderers.Length];
				for( int i = 0; i < mRenderers.Length; i++ ) { mColors[i] = mRenderers[i].material.color; }
				break;
		}
	}

	// the angle equal to 'to' that lies the shorter way round from 'from'
	static float Near( float from, float to ) { return from + ( ( ( to - from ) % 360f + 540f ) % 360f - 180f ); }

	void Update()
	{
		if( mDone ) { return; }
		mElapsed += mUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if( mElapsed < mDelay ) { return; }
		if( !mStarted ) { Begin(); }
		float p = mTime > 0f ? ( mElapsed - mDelay ) / mTime : 1f;
		bool end = mLoop == LoopType.none && p >= 1f;
		if( end ) { p = 1f; }
		else if( mLoop == LoopType.pingPong ) { p %= 2f; if( p > 1f ) { p = 2f - p; } }
		Apply( Ease( mEase, p ) );
		if( end ) {
			Dispose();
			if( !string.IsNullOrEmpty( mOnComplete ) ) {
				( mTarget != null ? mTarget : gameObject ).SendMessage( mOnComplete, mParams, SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	void Apply( float e )
	{
		Vector3 v = mFrom + ( mTo - mFrom ) * e;
		Transform tr = transform;
		switch( mKind ) {
			case Kind.Move: if( mLocal ) { tr.localPosition = v; } else { tr.position = v; } break;
			case Kind.Scale: tr.localScale = v; break;
			case Kind.Rotate: if( mLocal ) { tr.localRotation = Quaternion.Euler( v ); } else { tr.rotation = Quaternion.Euler( v ); } break;
			case Kind.Fade:
				for( int i = 0; i < mRenderers.Length; i++ ) {
					if( mRenderers[i] == null ) { continue; }
					Color c = mColors[i];
					c.a += ( mAlpha - c.a ) * e;
					mRenderers[i].material.color = c;
				}
				break;
		}
	}

	static float Ease( EaseType type, float p )
	{
		switch( type ) {
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return p * ( 2f - p );
			case EaseType.easeInSine: return 1f - MathF.Cos( p * MathF.PI * 0.5f );
			case EaseType.easeInOutSine: return ( 1f - MathF.Cos( p * MathF.PI ) ) * 0.5f;
			case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - MathF.Pow( 2f, -10f * p );
			case EaseType.spring: return ( MathF.Sin( p * MathF.PI * ( 0.2f + 2.5f * p * p * p ) ) * MathF.Pow( 1f - p, 2.2f ) + p ) * ( 1f + 1.2f * ( 1f - p ) );
			default: return p;
		}
	}
}
