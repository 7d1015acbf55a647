/*
 * Bomb attack: when its trigger touches an enemy that is neither dead nor already hit, it deals
 * its power with its element, then kills the enemy and blows it away if the damage call returns
 * true, or else switches it to the hit state. Explode plays a sound and spawns an explosion effect
 * chosen by ExplosionID and dragon rank. It is also where the sphere collider is fetched, so it
 * has to run before a kill calls Blow with that radius.
 */
using UnityEngine;


//=============================================================================
/**
 * @file	Attack_Bom.cs
 * @brief	爆弾攻撃クラス
 * @date	10 Apr. 2013
 */
//=============================================================================
public class Attack_Bom : Attack
{
	public float		ExplosionForce;		//爆発力
	public int			ExplosionID;		//爆発するエフェクトのID
	
	
	private	SphereCollider	m_SphereCollider;	// 自身のコライダー取得用
	
	
	/// <summary>
	/// 攻撃
	/// </summary>
	protected override void Attacking( Collider iCollider )
	{

		EnemyController	enemy			= iCollider.GetComponent<EnemyController>();
		if( enemy == null ) { return; }
		if( enemy.GetState() == ENEMY_STATE.DEAD ) { return; }
		if( enemy.GetState() == ENEMY_STATE.HIT ) { return; }
		
		if( enemy.Damage( GetPower(), Element ) )
		{
			enemy.ChangeFSMState( ENEMY_STATE.DEAD );
			enemy.Blow( ExplosionForce, this.transform.position, m_SphereCollider.radius, 3.0f );
		}
		else
		{
			enemy.ChangeFSMState( ENEMY_STATE.HIT );
		}
	}
	
	

	
	/// <summary>
	/// 爆発した
	/// </summary>
	public void Explode( int iDragonRank )
	{
		m_SphereCollider	= GetComponent<SphereCollider>();
		
		// Rank 4 or more gives level 3, rank 3 gives 2, and anything lower keeps 1; e.g. rank 5
		// with ExplosionID 2 loads Explosions/Explosion_02_003.
		int explosionLevel	= 1;
		
		//レアリティに応じて爆発演出を変動
		if( 4 <= iDragonRank )
			explosionLevel = 3;
		else if( 3 <= iDragonRank && iDragonRank < 4 )
			explosionLevel = 2;
		else if( iDragonRank < 3 )
			explosionLevel = 1;
		
		switch( ExplosionID )
		{
		case 1:
			SoundManager.Play( SE.FIRE );
			break;
		case 2:
			SoundManager.Play( SE.ICE );
			break;
		case 3:
			SoundManager.Play( SE.ACID );
			break;
		}
		
		string path	= string.Format ("Explosions/Explosion_{0:00}_{1:000}", ExplosionID, explosionLevel);

		Transform loadObject = ResourceManager.Load<Transform>( path );
		Transform explosion = SceneManager.Instantiate( loadObject );
		loadObject	= null;
		
		Destroy( explosion.gameObject, 3.8f );
		explosion.position = transform.position;

		
	}
	
	#region Event Function


	/// <summary>
	/// 自壊
	/// </summary>
	void OnDestroy()
	{
		BitsCounter.Commit( true );
	}

		
	/// <summary>
	/// 目覚め
	/// </summary>
	void Awake()
	{
		m_SphereCollider	= null;
		
	}
	#endregion
}
