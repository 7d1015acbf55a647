/*
 * Projectile that carries attack settings until it hits something. The setters store power, range,
 * target point and explosion level. OnTriggerEnter either makes an enemy fall and leaves the shell
 * alive, or spawns an attack area at the stored target point and destroys the shell. The area
 * comes from the prefab chosen by AreaID and is removed after 0.3 seconds.
 */
using UnityEngine;

/*
 * @class	Shell
 * @brief	砲撃の挙動データ
 */
public class Shell : MonoBehaviour
{
	public	int		AreaID			= 0;	//!< @brief 何処から読み込まれた攻撃範囲を攻撃範囲にするか
	
	private	float	m_AttackPower	= 0.0f;		//!< @brief 与える攻撃力
	private	float	m_AttackRange	= 0.0f;		//!< @brief 攻撃範囲
	
	private	Vector3	m_TargetPosition	= Vector3.zero;		//!< @brief 攻撃点
	
	private	int		m_ExplosionLevel	= 0;				//!< @brief 爆発の規模を指定する
	
	
	/*
	 * @brief
	 * 与える攻撃力を設定する.
	 */
	public void SetAttackPower( float iPower )
	{
		m_AttackPower = iPower;
	}
	
	
	/*
	 * @brief
	 * 目標点設定.
	 */
	public void SetTargetPosition( Vector3 iPosition )
	{
		m_TargetPosition = iPosition;
	}
	
	
	/*
	 * @brief
	 * 攻撃範囲設定.
	 */
	public void SetAttackRange( float iRange )
	{
		m_AttackRange = iRange;
	}
	
	
	/*
	 * @brief
	 * 攻撃に与えるExplosionLevelの設定用メソッド.
	 */
	public void SetExplosionLevel( int iLevel )
	{
		m_ExplosionLevel = iLevel;
	}
	
	
	/*
	 * @brief
	 * 地面に接触時に生成される攻撃範囲生成処理.
	 */
	private void CreateAttackArea( Vector3 iPosition )
	{
		// For example, AreaID 4 gives "Attacks/AttackArea_04".
		var aPath		= string.Format( ResourcePath.FORM_ATTACK_AREA, AreaID );
		var aResource	= ResourceManager.Load<Transform>( aPath );
		var aInstance	= SceneManager.Instantiate( aResource );
		aResource = null;
		
		// The area is placed at the stored target point, not the contact point, relative to the
		// current scene root.
		aInstance.localPosition = iPosition;
		aInstance.localRotation = Quaternion.identity;
		
		//攻撃力設定
		aInstance.GetComponent<Attack>().SetPower( m_AttackPower );
		
		//攻撃範囲設定
		aInstance.GetComponent<SphereCollider>().radius = m_AttackRange;
		
		//爆発レベル設定
		aInstance.GetComponent<Attack_Bom>().Explode( m_ExplosionLevel );
		
		// The area object is destroyed 0.3 seconds after being configured.
		Destroy( aInstance.gameObject, 0.3f );
		
		aInstance = null;
	}

	/*
	 * 
	 * 各種処理
	 * 
	 */
	
	/*
	 * @brief
	 * 着弾時イベント. 
	 * 即アクティブ化し、爆破.
	 */
	private void OnTriggerEnter( Collider iOther )
	{
		//敵に接触したら、落下
		//敵レイヤー
		if( iOther.gameObject.layer == (int)Game.Layer.ENEMY ) {
			// Enemy contact only calls Fall; the shell is not destroyed here and keeps going.
			var aEnemyController = iOther.gameObject.GetComponent<EnemyController>();
			
			//落下処理
			aEnemyController.Fall();
			
		}else {
			//エリア攻撃
			CreateAttackArea( m_TargetPosition );
			
			//自身の消滅
			Destroy( gameObject );
		}
	}
	
	void Awake()
	{
		// Awake resets power, target and explosion level, but not range or AreaID.
		m_AttackPower		= 0.0f;
		m_TargetPosition	= Vector3.zero;
		m_ExplosionLevel	= 0;
	}
}
