/*
 * Keeps a camera rig on a target Transform, adds screen shake, and eases a zoom child along its
 * forward axis. Each Quake call queues a QuakeParameter. Update advances each queued quake, sums
 * their offsets into mQuakeOffset and drops the finished ones. LateUpdate then places the rig at
 * the target plus the follow offset and the shake. The tween methods use iTween to animate the
 * default target and the rotation-axis child, so the position tweens move the camera only while
 * that default object is the trace. Awake must run before any other call: it finds the children,
 * creates the default target and sets the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/* 対物理汎用カメラ制御クラス */
public class CameraController : MonoBehaviour
{
	/*------ メンバ定義 ------*/
	private class QuakeParameter
	{
		/// <summary>
		/// Selects how Update builds the offset: RANDOM draws a new value each frame, and SINE
		/// advances a phase angle.
		/// </summary>
		private QuakeType mType;
		private Vector3 mOffset;
		private Vector3 mAmplitude;
		/// <summary>
		/// Phase angle per axis, used only by SINE; it keeps growing from zero across updates.
		/// </summary>
		private Vector3 mSineAngle;
		private float   mSeconds;
		/// <summary>
		/// Counts down from mSeconds in Game.SPF steps and is clamped at 0, the value IsFinish
		/// tests for.
		/// </summary>
		private float   mRemainingSeconds;

	public QuakeParameter( QuakeType iType, Vector3 iAmplitude, float iSeconds )
		{
			mType             = iType;
			mOffset           = Vector3.zero;
			mAmplitude        = iAmplitude;
			mSineAngle        = Vector3.zero;
			mSeconds          = iSeconds;
			mRemainingSeconds = mSeconds;
		}

	public bool IsFinish()
		{
			// Exact comparison is reliable because Update clamps the remaining time to exactly 0
			// with Mathf.Max. A quake created with zero seconds is finished at once and is
			// removed after its first update, which gives no offset.
			return ( mRemainingSeconds == 0 );
		}

	public Vector3 GetOffset()
		{
			return mOffset;
		}

		public void Update()
		{
			switch ( mType )
			{
				// Each axis is drawn uniformly within plus or minus its own amplitude, so an axis
				// with zero amplitude stays still; the float and Vector2 Quake overloads always
				// leave z at 0.
				case QuakeType.RANDOM:
					mOffset.x = Random.Range( -mAmplitude.x, mAmplitude.x );
					mOffset.y = Random.Range( -mAmplitude.y, mAmplitude.y ); 
					mOffset.z = Random.Range( -mAmplitude.z, mAmplitude.z );
					break;
				case QuakeType.SINE:
					// Each axis advances by a random step between 0.2π and 0.6π radians per
					// update, so the axes drift out of phase while each offset stays within its
					// amplitude.
					mSineAngle.x += Random.Range( 0.2f * Mathf.PI, 0.6f * Mathf.PI );
					mSineAngle.y += Random.Range( 0.2f * Mathf.PI, 0.6f * Mathf.PI );
					mSineAngle.z += Random.Range( 0.2f * Mathf.PI, 0.6f * Mathf.PI );
					mOffset.x = mAmplitude.x * Mathf.Sin( mSineAngle.x );
					mOffset.y = mAmplitude.y * Mathf.Sin( mSineAngle.y );
					mOffset.z = mAmplitude.z * Mathf.Sin( mSineAngle.z );
					break;
			}
			// Linear fade-out: with 0.5 s remaining of a 1 s quake the offset is halved. A
			// zero-second quake gives no offset.
			mOffset *= ( mSeconds > 0.0f ) ? ( mRemainingSeconds / mSeconds ) : 0.0f;
			// Time drops by a fixed Game.SPF per call, not by Time.deltaTime. The fade above uses
			// the value from before this step, so the first update shakes at full amplitude.
			mRemainingSeconds = Mathf.Max( mRemainingSeconds - Game.SPF, 0.0f );
		}
	}

	/*------ メンバ定義 ------*/
	private static CameraController sInstance = null;          // インスタンス：外部からのアクセスはGetInstanceで

	/*------ メンバ変数 ------*/
	private Transform mTransform;							    // 制御対象のカメラのTransformコンポーネント
	/// <summary>
	/// Follow target that LateUpdate reads; while it is null, LateUpdate moves neither the rig nor
	/// the zoom child.
	/// </summary>
	private Transform mTrace;									// 目標地点となるTransformコンポーネント
	/// <summary>
	/// Created in Awake; it is the only object the position tweens animate.
	/// </summary>
	private Transform mDefaultTrace;
		
	private Transform mCameraAxisOfRotation;					// カメラの回転軸

	private Transform mZoom;

	/// <summary>
	/// Rotated by the rig's rotation in LateUpdate, so the offset acts along the rig's local axes.
	/// </summary>
	private Vector3   mTraceOffset;								// 目標地点のカメラからの補正ベクトル
	/// <summary>
	/// Sum of all active quake offsets; Update rebuilds it each frame and LateUpdate reads it.
	/// </summary>
	private Vector3   mQuakeOffset;
	private Vector3   mZoomOffset;

	/// <summary>
	/// LateUpdate multiplies this by Time.deltaTime to get the SmoothDamp smoothing time.
	/// </summary>
	private float     mZoomSmoothSeconds;

	private List<QuakeParameter> mQuakes;						// 揺れ情報リスト

	/*------ 参照メソッド ------*/
	public static CameraController GetInstance()
	{
		// Returns the instance from the most recent Awake, or null if no Awake has run yet.
		return sInstance;
	}

	public void SetTrace( Transform iTrace )
	{
		mTrace = iTrace;
		if ( mTrace != null )
		{
			// Stores the current world-space gap to the new target as the follow offset; a null
			// target keeps the previous offset.
			SetTraceOffset( mTransform.position - mTrace.position );
		}
	}

	public Transform GetTrace()
	{
		return mTrace;
	}

	public Vector3 GetQuakeOffset()
	{
		return mQuakeOffset;
	}

	public void SetTraceOffset( Vector3 iOffset )
	{
		mTraceOffset = iOffset;
	}

	public void Zoom( float iZoom, float iSmoothSeconds )
	{
		mZoomSmoothSeconds = iSmoothSeconds;
		// Only stores the goal; LateUpdate eases mZoom toward it. Example: Zoom(5, s) aims mZoom
		// at local position (0, 0, 5).
		mZoomOffset        = Vector3.forward * iZoom;
	}

	public Vector3 GetZoom()
	{
		return mZoomOffset;
	}

	public void SetAxisRotation( Vector3 iAxisRotation )
	{
		mCameraAxisOfRotation.localRotation = Quaternion.Euler( iAxisRotation );
	}

	public void TweenMoveOffset( Vector3 iPosition, Vector3 iRotation )
	{
		// Stops running tweens first so they don't fight this chain. The default target rises 2
		// units over 0.3 s, then after a 0.3 s delay moves to iPosition over 0.8 s.
		iTween.Stop( mDefaultTrace.gameObject );
		Hashtable lPositionHash = iTween.Hash();
		lPositionHash.Add( "position", mDefaultTrace.localPosition + Vector3.up * 2 );
		lPositionHash.Add( "time"    , 0.3f );
		lPositionHash.Add( "delay"   , 0.0f );
		lPositionHash.Add( "isLocal" , true );
		lPositionHash.Add( "easetype", iTween.EaseType.easeInOutSine );
		iTween.MoveTo( mDefaultTrace.gameObject, lPositionHash );

		lPositionHash = iTween.Hash();
		lPositionHash.Add( "position", iPosition );
		lPositionHash.Add( "time"    , 0.8f );
		lPositionHash.Add( "delay"   , 0.3f );
		lPositionHash.Add( "isLocal" , true );
		lPositionHash.Add( "easetype", iTween.EaseType.easeInOutSine );
		iTween.MoveTo( mDefaultTrace.gameObject, lPositionHash );

		iTween.Stop( mCameraAxisOfRotation.gameObject );
		Hashtable lRotationHash = iTween.Hash();
		// The rotation chain matches the move: a 0.5 degree tilt on x over 0.3 s, then, after the
		// same 0.3 s delay, a turn to iRotation.
		Vector3   lTargetRotation = mCameraAxisOfRotation.localRotation.eulerAngles;
		lTargetRotation.x += 0.5f;
		lRotationHash.Add( "rotation", lTargetRotation );
		lRotationHash.Add( "time"    , 0.3f );
		lRotationHash.Add( "delay"   , 0.0f );
		lRotationHash.Add( "isLocal" , true );
		lRotationHash.Add( "easetype", iTween.EaseType.easeInOutSine );
		iTween.RotateTo( mCameraAxisOfRotation.gameObject, lRotationHash );

		lRotationHash = iTween.Hash();
		lRotationHash.Add( "rotation", iRotation );
		lRotationHash.Add( "time"    , 0.8f );
		lRotationHash.Add( "delay"   , 0.3f );
		lRotationHash.Add( "isLocal" , true );
		lRotationHash.Add( "easetype", iTween.EaseType.easeInOutSine );
		iTween.RotateTo( mCameraAxisOfRotation.gameObject, lRotationHash );
	}

	public void TweenMoveTo( Vector3 iPosition, float iTime, float iDelay, iTween.EaseType iEaseType )
	{
		iTween.Stop( mDefaultTrace.gameObject );
		Hashtable lPositionHash = iTween.Hash();
		lPositionHash.Add( "position", iPosition );
		lPositionHash.Add( "time"    , iTime );
		lPositionHash.Add( "delay"   , iDelay );
		lPositionHash.Add( "isLocal" , true );
		lPositionHash.Add( "easetype", iEaseType );
		iTween.MoveTo( mDefaultTrace.gameObject, lPositionHash );
	}

	public void TweenRotateTo( Vector3 iToRotation, float iTime, float iDelay, iTween.EaseType iEaseType )
	{
		iTween.Stop( mCameraAxisOfRotation.gameObject );
		Hashtable lRotationHash = iTween.Hash();
		lRotationHash.Add( "rotation", iToRotation );
		lRotationHash.Add( "time"    , iTime );
		lRotationHash.Add( "delay"   , iDelay );
		lRotationHash.Add( "isLocal" , true );
		lRotationHash.Add( "easetype", iEaseType );
		iTween.RotateTo( mCameraAxisOfRotation.gameObject, lRotationHash );
	}

	public void Quake( QuakeType iType, float iForce, float iSeconds )
	{
		// The same force is used for x and y, and the z amplitude is 0.
		Quake( iType, iForce, iForce, iSeconds );
	}

	public void Quake( QuakeType iType, float iX, float iY, float iSeconds )
	{
		Quake( iType, new Vector3( iX, iY ), iSeconds );
	}

	public void Quake( QuakeType iType, Vector2 iAmplitude, float iSeconds )
	{
		Quake( iType, ( Vector3 )iAmplitude, iSeconds );
	}

	public void Quake( QuakeType iType, Vector3 iAmplitude, float iSeconds )
	{
		// Quakes stack: each call adds a new entry, and Update sums all active entries every
		// frame.
		mQuakes.Add( new QuakeParameter( iType, iAmplitude, iSeconds ) );
	}

	/*------ コンポーネントメソッド ------*/
	// 起動処理
	private void Awake()
	{
		sInstance               = this;

		mTransform              = transform;
		mTrace                  = null;
		mCameraAxisOfRotation   = transform.Find( "CameraAxisOfRotation" );
		mZoom                   = transform.Find( "CameraAxisOfRotation/Zoom" );
		mTraceOffset            = Vector3.zero;
		mQuakeOffset            = Vector3.zero;
		mZoomOffset             = Vector3.zero;
		mQuakes                 = new List<QuakeParameter>();
		
		// The default follow target is a new root object. It starts at the world origin, so the
		// initial offset equals the camera's own position.
		mDefaultTrace           = ( new GameObject( "CameraRootPosition") ).transform;
		SetTrace( mDefaultTrace );
	}

	// 更新処理
	private void Update()
	{
		// Reset to zero each frame, so a removed quake stops adding to the offset.
		mQuakeOffset = Vector3.zero;
		foreach ( QuakeParameter lQuake in mQuakes )
		{
			lQuake.Update();
			mQuakeOffset += lQuake.GetOffset();
		}
		// Removal happens after the loop because changing a List while enumerating it throws; a
		// quake that ends this frame still adds its last offset.
		mQuakes.RemoveAll( IsFinishQuake );
	}

	// 更新処理(遅延更新)
	private void LateUpdate()
	{
		if ( mTrace != null )
		{
			// Runs in LateUpdate so the target's movement for this frame is already applied.
			Vector3 lPosition = mTrace.position + mTransform.rotation * mTraceOffset;
			if ( mQuakeOffset != Vector3.zero )
			{
				lPosition += mTransform.rotation * mQuakeOffset;
			}
			mTransform.position = lPosition;
						
			// A new zero velocity each frame means SmoothDamp carries no speed over from the
			// previous frame.
			Vector3 velocity = Vector3.zero;
			mZoom.localPosition = Vector3.SmoothDamp( mZoom.localPosition, mZoomOffset, ref velocity, mZoomSmoothSeconds * Time.deltaTime );
		}
	}

	private static bool IsFinishQuake( QuakeParameter iQuake )
	{
		return iQuake.IsFinish();
	}
}
