using UnityEngine;


//=============================================================================
/**
 * @file	Attack_EarthSpike.cs
 * @brief	地面から出現するトゲの攻撃クラス
 * @date	10 Apr. 2013
 */
//=============================================================================
public class Attack_EarthSpike : Attack
{
	public float		ExplosionForce;		//爆発力

	public float		ExplosionID;		//爆発するエフェクトのID

	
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
		
		// Unlike the bomb, damage here takes a plain 1.0f rather than the Element field.
		if( enemy.Damage( GetPower(),1.0f ) )
		{
			enemy.ChangeFSMState( ENEMY_STATE.DEAD );
			// Radius comes from the collider cached in Start, so a trigger firing before Start
			// would find it null.
			enemy.Blow( ExplosionForce, this.transform.position, m_SphereCollider.radius, 3.0f );
		}
		else
		{
			enemy.ChangeFSMState( ENEMY_STATE.HIT );
		}
	}

	
	void Start()
	{
		m_SphereCollider	= GetComponent<SphereCollider>();
		
		// ExplosionID is a float here; the "00" format still pads it, e.g. 5 gives
		// "Explosion_05_001". The effect spawns as soon as the spike starts and, as the bomb's,
		// destroys itself after 3.8 s.
		string path	= string.Format ("Explosions/Explosion_{0:00}_{1:000}", ExplosionID, 1);

		Transform loadObject = ResourceManager.Load<Transform>( path );
		Transform explode = SceneManager.Instantiate( loadObject ) ;
		loadObject	= null;
		
		Destroy( explode.gameObject, 3.8f );
		explode.position = transform.position;
		
		SoundManager.Play( SE.EARTH_SPIKE );
	}
	
	#region Event Function


		
	/// <summary>
	/// 目覚め
	/// </summary>
	void Awake()
	{
		m_SphereCollider	= null;
		
	}
	#endregion
}
