/*
 * Fires the active dragon at touched ground. Each frame it does nothing if a scene change is under
 * way, this attacker or the battle is paused, or no battle runs. Otherwise it reads one touch,
 * ignores it when it lies over UI, and casts a main-camera ray against the ground layer.
 */
using UnityEngine;


//=============================================================================
/**
 * @file	Attacker.cs
 * @brief	アタッカークラス
 * @date	10 Apr. 2013
 */
//=============================================================================
public class Attacker : MonoBehaviour
{
	private const string	OBJECT_NAME = "Attacker";


	private	bool	mIsPause;		// ポーズ中？



	/// <summary>
	/// ポーズ中かを取得
	/// </summary>
	public bool IsPause()
	{
		return mIsPause;
	}


	/// <summary>
	/// ポーズをセットする
	/// </summary>
	/// <param name="iPause">If set to <c>true</c> i pause.</param>
	public void SetPause( bool iPause )
	{
		mIsPause = iPause;
	}


	/// <summary>
	/// タッチでレーザー放射
	/// </summary>
	private bool Attack( Vector3 iTouchPosition )
	{
		Ray aRay = Camera.main.ScreenPointToRay( iTouchPosition );
		RaycastHit aHit;

		// メニュー同士のとき攻撃はキャンセル、その他で当たってたら判定の対象に入る。	
		if( !UI_Manager.IsBetweenUI( iTouchPosition ) && Physics.Raycast( aRay, out aHit, float.PositiveInfinity, Game.GetLayerMask( Game.Layer.GROUND ) ) ) {
			// 地面に当たって当たったオブジェクトのレイヤーが地面なら放射する。
			if( aHit.collider.gameObject.layer == (int)Game.Layer.GROUND ) {
				// Firing gets the ground hit point, and Attack returns its result; Attack returns
				// false when the touch is over UI, the ray hits nothing, or the hit object is not
				// on the ground layer.
				return BattleManager.GetDragonParty().GetActiveDragon().Firing( aHit.point );
			}
		}

		return false;
	}


	#region Event Function
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		if( SceneManager.IsChangeScene() ) { return; }
		if( IsPause() ) { return; }
		if( !BattleManager.IsBattle() ) { return; }
		if( BattleManager.IsPause() ) { return; }


		EL_InputManager.Touch aTouch = new EL_InputManager.Touch();
		if( EL_InputManager.GetTouch( out aTouch ) ) {
			// タッチ位置にアイコンがなかったらば攻撃開始い！
			if( !UI_Manager.IsBetweenUI( aTouch.position ) ) {
				if( Attack( aTouch.position ) ) {

				}
			}
		}
	}


	/// <summary>
	/// 覚醒
	/// </summary>
	void Awake()
	{

	}
	#endregion

}
