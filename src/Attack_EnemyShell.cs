/*
 * Enemy shell projectile: Start loads a random enemy prefab, Enemy_01 to Enemy_07 since the int
 * Random.Range excludes 8, then parents it under the shell, tilts it, turns off its mesh collider
 * and puts it in the SHELL state. On its first collision the shell spawns a one-second explosion
 * at the first contact point, takes its power off the battle hit points through
 * BattleManager.AddHitPoint and destroys itself.
 */
using UnityEngine;


//=============================================================================
/**
 * @file	Attack_EnemyShell.cs
 * @brief	敵の殻攻撃クラス
 * @date	10 Apr. 2013
 */
//=============================================================================
public class Attack_EnemyShell : Attack
{
	public float		ExplosionID;		//爆発するエフェクトのID
	 
	private	EnemyController	mBits;

	
	/// <summary>
	/// コリジョン開始
	/// </summary>
	void OnCollisionEnter( Collision iCollision )
	{
		string path	= string.Format ("Explosions/Explosion_{0:00}_{1:000}", ExplosionID, 1);
		
		Transform loadObject = ResourceManager.Load<Transform>( path );
		Transform explode = SceneManager.Instantiate( loadObject );

		loadObject	= null;
		
		explode.position = iCollision.contacts[ 0 ].point;
		
		Destroy( explode.gameObject, 1.0f );
		BattleManager.AddHitPoint( -GetPower() );
		Destroy( gameObject );
	}

	
	/// <summary>
	/// スタート
	/// </summary>
	void Start()
	{
		string path	= "Enemies/Enemy_" + string.Format ("{0:00}", Random.Range(1,8));

		EnemyController enemy = ResourceManager.Load<EnemyController>( path );
		mBits = SceneManager.Instantiate( enemy, false );
		enemy = null;
		
		SceneManager.SetParent( mBits.transform, transform );
		
		// カメ君の傾き修正
		mBits.transform.localRotation=Quaternion.Euler(Vector3.right * 50);
		
		mBits.gameObject.SetActiveRecursively( true );
		mBits.enabled = true;
		mBits.GetComponent<MeshCollider>().enabled = false;
		mBits.ChangeFSMState( ENEMY_STATE.SHELL );
	}
}
