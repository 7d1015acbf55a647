/*
 * Makes an object sink slowly during an unpaused battle and carries an attached target with it.
 * Attach records the target and a child named Bits000 as its anchor. LateUpdate then copies the
 * anchor's world pose onto the target. Detach releases the target and destroys the parachute
 * either at once or after its Detach clip.
 */
using UnityEngine;

/// <summary>
/// パラシュートクラス
/// </summary>
public class Parachute : MonoBehaviour
{
	private	Transform	mBits		= null;
	private	Transform	mLocator	= null;
	private	Animation	mAnimation	= null;
	
	
	public void Attach( Transform aTarget )
	{
		//追随対象を登録する
		mBits = aTarget;
		
		//音符の取り付け
		Transform[] aTransforms = GetComponentsInChildren<Transform>();
		foreach( Transform aT in aTransforms ) {
			if( aT.name == "Bits000" ) {
				mLocator = aT;
				break;
			}
		}
		return ;
	}
	
	/// <summary>
	/// With iInAir false, the Detach clip plays and the object is destroyed after the clip's
	/// length; otherwise it is destroyed immediately.
	/// </summary>
	public void Detach( bool iInAir )
	{
		//追随の解除
		mBits = null;
		
		//引数の指定で処理を分ける
		if( iInAir == false ) {
			//アニメーション実行
			mAnimation.Play( "Detach" );
			
			//アニメーション再生終了時に破棄
			Destroy( gameObject, mAnimation[ "Detach" ].length );
			
			return ;
		}else {
			//即座に破棄
			Destroy( gameObject );
			
			return ;
		}
	}
	
	/// <summary>
	/// パラシュートに付属した音符のTransformを取得する
	/// </summary>
	public Transform GetBits()
	{
		return mBits;
	}
	
	void Update()
	{
		if( BattleManager.IsBattle() == false ) return ;
		if( BattleManager.IsPause() == true ) return ;
		
		//落下処理
		Vector3	aPos = transform.localPosition;
		
		// Moves 0.1 units per second downward in the parent's space.
		aPos += Vector3.down * 0.1f * Time.deltaTime;
		
		transform.localPosition = aPos;

		return ;
	}
	
	/// <summary>
	/// LateUpdate runs after Update, so the target follows the anchor's final position for the
	/// frame.
	/// </summary>
	void LateUpdate()
	{
		//音符が存在する場合
		if( mBits !=  null ) {
			//追随
			mBits.position = mLocator.position;
			mBits.rotation = mLocator.rotation;
		}
		
		return ;
	}
	
	void Start()
	{
		mAnimation = GetComponentInChildren<Animation>();
		return ;
	}
}
