/*
 * Runs one pooled enemy. SetupParam loads its stats scaled by the stage rates. The two Damage
 * overloads add up hits and handle the rewards on death. Update advances the ice slow and acid
 * damage, then drives the state machine built in Awake. The states call back into Attack, GetSpeed
 * and GetSlowRate and switch state through ChangeFSMState, while Update itself forces AIRBORNE
 * while a parachute is attached and STACK when no battle is running. LateUpdate keeps a
 * screen-space HP gauge over the enemy for a while after each hit it survives, and InitParam
 * clears the combat values when the pool takes the enemy back.
 */
using UnityEngine;
using System;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Seconds the HP gauge stays visible after a hit the enemy survives; Damage copies it into
    /// mHPGaugeSeconds and LateUpdate counts it down.
    /// </summary>
    public float HPGaugeSeconds;

    // memmber
    private bool                                m_IsDead;
    private bool                                m_IsSlow;
    private bool                                m_IsAcid;
    private int                                 m_EnemyID;
    private Enemy.TYPE                          m_EnemyType;
    /// <summary>
    /// Scaled maximum HP. It is never reduced: damage is summed separately in m_Damage, and
    /// remaining HP is m_HitPoint - m_Damage.
    /// </summary>
    private float                               m_HitPoint;
    private float                               m_Attack;
    private float                               m_Speed;
                                                
    /// <summary>
    /// Multiplier the walk and attack states apply to elapsed time, where 1.0 is normal speed. An
    /// ice hit replaces it with the ICE dragon's slow rate until m_SlowSeconds runs out.
    /// </summary>
    private float                               m_SlowRate;
    private float                               m_SlowSeconds;

    /// <summary>
    /// Acid uses two timers. m_AcidAvailableSeconds is the total time left on the effect, and
    /// m_AcidSeconds counts down to the next tick; it is refilled from m_AcidParSeconds after each
    /// tick that does not kill.
    /// </summary>
    private float                               m_AcidAvailableSeconds;
    private float                               m_AcidSeconds;
    private float                               m_AcidParSeconds;
    private float                               m_AcidPower;

    private float                               m_Damage;
    private float                               m_DamageRateFire;
    private float                               m_DamageRateIce;
    private float                               m_DamageRateAcid;
                                                
    private float                               m_Coin;
                                                
    private Transform                           mHPGaugeTransform;
    private UI_Gauge                            mHPGauge;
    private float                               mHPGaugeSeconds;

    /// <summary>
    /// Built once in Awake with one instance of each state class, so the state objects and the
    /// fields they keep live as long as this pooled object.
    /// </summary>
    private EL_FSM<ENEMY_STATE, EnemyController>    m_FSM;
    private Parachute                           mParachute;
    private Transform                           mAcidIcon;
    private Transform                           mIceIcon;


    public int GetEnemyID()
    {
        return m_EnemyID;
    }

    public Enemy.TYPE GetEnemyType()
    {
        return m_EnemyType;
    }

    public float GetSpeed()
    {
        return m_Speed;
    }

    public float GetSlowRate()
    {
        return m_SlowRate;
    }

    public float GetCoin()
    {
        return m_Coin;
    }

    public bool IsDead()
    {
        return m_IsDead;
    }

/// <SUMMARY>
///     Param を設定
/// </SUMMARY>
    public void SetupParam(Enemy iEnemy, float iAbilityRate, float iSpeedRate, float iCoinRate)
    {
        // InitParam first clears status effects and accumulated damage, so a reused enemy starts
        // at full HP with no slow or acid. The stats are then scaled: for example, HP 100 with
        // iAbilityRate 1.5 gives m_HitPoint 150.
        InitParam();

        m_EnemyID           = iEnemy.GetID();
        m_EnemyType         = iEnemy.Type;
        m_Attack            = iEnemy.Attack * iAbilityRate;
        m_HitPoint          = iEnemy.HP * iAbilityRate;
        m_Speed             = iEnemy.Speed * iSpeedRate;
        m_DamageRateFire    = iEnemy.DamageRateFire;
        m_DamageRateIce     = iEnemy.DamageRateIce;
        m_DamageRateAcid    = iEnemy.DamageRateAcid;
        m_Coin              = iEnemy.Coin * iCoinRate;

        if(iEnemy.IsHPGage)
        {
            // Any gauge from an earlier setup is destroyed before a new one is created, so calling
            // SetupParam again replaces the gauge instead of adding a second one.
            if(mHPGaugeTransform != null)
            {
                Destroy(mHPGaugeTransform.gameObject);
            }

            mHPGaugeTransform = UI_Manager.CreateUI("UI_HPEnemy");
            mHPGauge = mHPGaugeTransform.GetComponent<UI_Gauge>();

            mHPGaugeSeconds = 0.0f;
        }
    }

/// <SUMMARY>
///     Param を初期化
/// </SUMMARY>
    public void InitParam()
    {
        m_IsDead                = false;
        m_IsSlow                = false;
        m_IsAcid                = false;
        m_EnemyID               = 0;
        m_Attack                = 0.0f;
        m_HitPoint              = 0.0f;
        m_Speed                 = 0.0f;
        m_SlowRate              = 1.0f;
        m_SlowSeconds           = 0.0f;
        m_AcidAvailableSeconds  = 0.0f;
        m_AcidSeconds           = 0.0f;
        m_AcidParSeconds        = 0.0f;
        m_AcidPower             = 0.0f;
        m_Damage                = 0.0f;
        m_Coin                  = 0.0f;
        m_DamageRateFire        = 0.0f;
        m_DamageRateIce         = 0.0f;
        m_DamageRateAcid        = 0.0f;
        mHPGaugeSeconds         = 0.0f;
    }

/// <SUMMARY>
///     攻撃
/// </SUMMARY>
    public bool Attack()
    {
        // Returns true only when an attack was made. EnemyState_Attack resets its cooldown only on
        // true, so types other than SOLDIER and CANNON keep their timer running and never attack.
        if( m_EnemyType == Enemy.TYPE.SOLDIER )
        {
            // A SOLDIER enemy hits the tower directly with no projectile.
            BattleManager.AddHitPoint( -m_Attack );
            return true;
        }
        else if( m_EnemyType == Enemy.TYPE.CANNON )
        {
            // A CANNON enemy spawns a shell prefab, gives it this enemy's attack power, and hands
            // it to the Cannon component aimed at Vector3.back * 2.5.
            string tResourcePath    = string.Format( "Enemies/Shell" );
            Transform tResource     = ResourceManager.Load<Transform>( tResourcePath );
            Transform tTransform    = SceneManager.Instantiate<Transform>( tResource );
            tResource               = null;

            Attack tAttack  = tTransform.GetComponent<Attack>();
                   tAttack.SetPower( m_Attack );

            GetComponent<Cannon>().Firing( tTransform, Vector3.back * 2.5f );
            SoundManager.Play( SE.CANNON_FIRE );
            return true;
        }

        return false;
    }

/// <SUMMARY>
///     属性ダメージ
/// </SUMMARY>
    public bool Damage( float iDamage, Dragon.ELEMENT iElement )
    {
        // An enemy that is already dead reports true, so callers treat it as killed. An AIRBORNE
        // enemy takes no damage and no status effect.
        if( m_IsDead )
        {
            return m_IsDead;
        }

        if( GetState() == ENEMY_STATE.AIRBORNE )
        {
            return false;
        }

        // FIRE, ICE and ACID use the enemy's own rate for that element; any other element deals
        // damage at rate 1.0.
        float tDamageRate   = GetDamageRate( iElement );

        m_IsDead = Damage( iDamage, tDamageRate );
        // Status effects apply only to an enemy that survives the hit, and their values come from
        // the party's dragon for that element. A repeated hit refills the timers, so a second ICE
        // hit restarts the slow with its full duration.
        if( !m_IsDead )
        {
            Dragon tElementDragon = BattleManager.GetDragonParty().GetDragon( iElement ).GetParam();

            // ドラゴンの属性により、敵にデメリットを与える
            if( iElement == Dragon.ELEMENT.ICE )
            {
                m_IsSlow        = true;
                m_SlowRate      = tElementDragon.GetSlowRate();
                m_SlowSeconds   = tElementDragon.GetSlowSeconds();
            }
            else if( iElement == Dragon.ELEMENT.ACID )
            {
                m_IsAcid                = true;
                m_AcidPower             = tElementDragon.GetAcidPower();
                m_AcidAvailableSeconds  = tElementDragon.GetAcidSeconds();
                m_AcidParSeconds        = tElementDragon.GetAcidParSeconds();
                // The first acid tick therefore lands one full tick interval after the hit, not at
                // once.
                m_AcidSeconds           = m_AcidParSeconds;
            }
        }

        return m_IsDead;
    }

/// <SUMMARY>
///     ダメージ
/// </SUMMARY>
    public bool Damage( float iDamage, float iDamageRate )
    {
        if( m_IsDead )
        {
            return m_IsDead;
        }

        if( GetState() == ENEMY_STATE.AIRBORNE )
        {
            return false;
        }

        // Damage accumulates. With m_HitPoint 100, a hit of 30 at rate 1.5 adds 45 and leaves 55;
        // a further 55 or more at rate 1.0 brings the remainder to zero or below and kills.
        m_Damage   += iDamage * iDamageRate;
        m_IsDead    = (m_HitPoint - m_Damage) <= 0.0f;

        if( m_IsDead )
        {
            mHPGaugeSeconds = 0.0f;
            if(mHPGaugeTransform != null)
            {
                Destroy(mHPGaugeTransform.gameObject);
            }

            // ビットをカウントする
            BitsCounter.AddCount( GetEnemyID(), 1 );

            // 実績統計をとる
            Achievement.AddObliterateBitsCount( 1 );

            // The combo counter is advanced first, and the value it returns is passed with the
            // coin amount.
            Coin.Pool( GetCoin(), ComboCounter.AddCount(1) );

            // Random.Range with int arguments excludes the upper bound, so this picks 0, 1 or 2
            // with equal chance, one for each death sound.
            int tRandom = UnityEngine.Random.Range( 0, 3 );

            switch( tRandom )
            {
            case 0: SoundManager.Play( SE.ENEMY_DETH_001 ); break;
            case 1: SoundManager.Play( SE.ENEMY_DETH_002 ); break;
            case 2: SoundManager.Play( SE.ENEMY_DETH_003 ); break;
			}
            
            // 減るのビット
            if( mParachute != null )
            {
                // The bits object is moved under the pool's transform first, so it is no longer a
                // child of the parachute when the parachute object is destroyed.
                if( mParachute.GetBits() != null )
                {
                    mParachute.GetBits().parent = EnemyPool.GetInstance().transform;
                }
                Destroy( mParachute.gameObject );
            }
        }
        else
        {
            // A survived hit restarts the gauge display time, and LateUpdate shows the gauge while
            // that time is positive.
            mHPGaugeSeconds = HPGaugeSeconds;
        }

        return m_IsDead;
    }

/// <SUMMARY>
///     GetDamageRate
/// </SUMMARY>
    private float GetDamageRate( Dragon.ELEMENT iElement )
    {
        switch( iElement )
        {
            case Dragon.ELEMENT.FIRE:   return m_DamageRateFire;
            case Dragon.ELEMENT.ICE:    return m_DamageRateIce;
            case Dragon.ELEMENT.ACID:   return m_DamageRateAcid;
            default:                    break;
        }

        return 1.0f;
    }

/// <SUMMARY>
///     Blow
/// </SUMMARY>
    public void Blow( float iExplosionForce, Vector3 iCenterOfExplosion, float iRadius, float iUpwardsModifier = 3.0f )
    {
        // AddExplosionForce needs a Rigidbody, so one is added when missing, and a sleeping body
        // is woken so the force takes effect. EnemyState_Walk removes the body again on entry.
        if( rigidbody == null )
        {
            gameObject.AddComponent<Rigidbody>();
        }
        else if( rigidbody.IsSleeping() )
        {
            rigidbody.WakeUp();
        }

        rigidbody.AddExplosionForce( iExplosionForce, iCenterOfExplosion, iRadius, iUpwardsModifier );
    }

/// <SUMMARY>
///     FALL
/// </SUMMARY>
    public void Fall()
    {
        // The parachute is released in mid-air. A Rigidbody is then added or woken so physics
        // brings the enemy down; a newly added body starts at zero velocity.
        DetachParachute( true );

        Rigidbody   tRigidbody = rigidbody;
        if( tRigidbody == null )
        {
            tRigidbody = gameObject.AddComponent<Rigidbody>();
            tRigidbody.velocity = Vector3.zero;
        }

        if( tRigidbody.IsSleeping() )
        {
            tRigidbody.WakeUp();
        }

        tRigidbody = null;
    }

/// <SUMMARY>
///     空挺アタッチ
/// </SUMMARY>
    public void AttachParachute( Vector3 iPosition )
    {
        // An enemy has at most one parachute, so an existing one is destroyed first.
        if( mParachute != null )
        {
            Destroy( mParachute.gameObject );
        }

        Parachute   tResource   = ResourceManager.Load<Parachute>( "Enemies/Parachute" );
                    mParachute  = (Parachute)Instantiate( tResource, transform.position, Quaternion.identity );

        // The parachute is a sibling of the enemy, not its child, and iPosition is its local
        // position under their shared parent; Attach then links the enemy to it.
        mParachute.transform.parent         = transform.parent;
        mParachute.transform.localPosition  = iPosition;

        mParachute.Attach( transform );

        tResource = null;
    }

/// <SUMMARY>
///     空挺デタッチ
/// </SUMMARY>
    public void DetachParachute( bool iIsInAir )
    {
        // Does nothing when there is no parachute, so Fall and the airborne state can call it in
        // every case.
        if(mParachute == null)
        {
            return;
        }
        mParachute.Detach( iIsInAir );
    }

    //-----------------------------------------------------------
    //  State
    //-----------------------------------------------------------
/// <SUMMARY>
///     ステートの変更
/// </SUMMARY>
    public void ChangeFSMState( ENEMY_STATE iState )
    {
        m_FSM.ChangeState( iState );
    }

/// <SUMMARY>
///     現在のステートを取得
/// </SUMMARY>
    public ENEMY_STATE GetState()
    {
        return m_FSM.GetCurrentState();
    }


    //-----------------------------------------------------------
    //  MonoBehaviour
    //-----------------------------------------------------------
/// <SUMMARY>
///     MonoBehaviour
/// </SUMMARY>
    private void Update()
    {
        // While a parachute exists the enemy is pulled back into AIRBORNE every frame, so any
        // other state set in the meantime lasts at most until the next Update.
        if( mParachute != null && GetState() != ENEMY_STATE.AIRBORNE )
        {
            ChangeFSMState( ENEMY_STATE.AIRBORNE );
        }

        // Each status icon is shown only while its effect is active and the enemy is alive. It is
        // positioned when shown: 0.4 up for enemy ID 9, 0.05 up for all others.
        if( m_IsSlow )
        {
            if( m_IsDead )
            {
                mIceIcon.gameObject.SetActiveRecursively( false );
            }
            else if( !mIceIcon.gameObject.active )
            {
                mIceIcon.gameObject.SetActiveRecursively( true );
                mIceIcon.localPosition = m_EnemyID == 9 ? Vector3.up * 0.4f : Vector3.up * 0.05f;
            }
        }
        else if( mIceIcon.gameObject.active )
        {
            mIceIcon.gameObject.SetActiveRecursively( false );
        }

        if( m_IsAcid )
        {
            if( m_IsDead )
            {
                mAcidIcon.gameObject.SetActiveRecursively( false );
            }
            else if( !mAcidIcon.gameObject.active )
            {
                mAcidIcon.gameObject.SetActiveRecursively( true );
                mAcidIcon.localPosition = m_EnemyID == 9 ? Vector3.up * 0.4f : Vector3.up * 0.05f;
            }
        }
        else if( mAcidIcon.gameObject.active )
        {
            mAcidIcon.gameObject.SetActiveRecursively( false );
        }


        // On the title scene the STACK check and the status timers are skipped; only the icons and
        // the state machine run.
        if( SceneManager.GetCurrentScene() == Game.Scene.TITLE )
        {
        }
        else
        {
            // Outside a battle every enemy is parked in STACK. The slow and acid timers below
            // advance only while the enemy is alive.
            if( !BattleManager.IsBattle() && GetState() != ENEMY_STATE.STACK )
            {
                ChangeFSMState( ENEMY_STATE.STACK );
            }

            if( !IsDead() )
            {
                if( m_IsSlow )
                {
                    if( m_SlowSeconds > 0.0f )
                    {
                        m_SlowSeconds -= Time.deltaTime;
                    }
                    else
                    {
                        m_IsSlow        = false;
                        m_SlowRate      = 1.0f;
                        m_SlowSeconds   = 0.0f;
                    }
                }

                // Acid example: 3 seconds available with a 1 second tick gives ticks at about 1, 2
                // and 3 seconds. The third tick lands in the frame the available time runs out,
                // because the tick check comes after the decrement.
                if( m_IsAcid )
                {
                    if( m_AcidAvailableSeconds > 0.0f )
                    {
                        m_AcidAvailableSeconds  -= Time.deltaTime;
                        m_AcidSeconds           -= Time.deltaTime;

                        if( m_AcidSeconds <= 0.0f )
                        {
                            // The tick goes through the plain Damage overload with the acid rate,
                            // so it adds no new status. A killing tick moves the enemy to DEAD and
                            // knocks it back from a point shifted randomly by up to 0.3 on x and
                            // z.
                            if( Damage( m_AcidPower, GetDamageRate( Dragon.ELEMENT.ACID ) ) )
                            {
                                m_IsAcid        = false;
                                ChangeFSMState( ENEMY_STATE.DEAD );

                                Vector3 tCenterOfExplosion  = transform.position;
                                Vector3 tRandomPosition      = new Vector3( UnityEngine.Random.Range( -0.3f, 0.3f ), 0.0f, UnityEngine.Random.Range( -0.3f, 0.3f ) );

                                Blow( 500.0f, tCenterOfExplosion + tRandomPosition, 0.35f, 0.05f );
                            }
                            else
                            {
                                m_AcidSeconds = m_AcidParSeconds;
                            }
                        }
                    }
                    else
                    {
                        // When the acid time runs out the power and tick timer are cleared, and
                        // with m_IsAcid false the icon is hidden on the next frame.
                        m_IsAcid        = false;
                        m_AcidPower     = 0.0f;
                        m_AcidSeconds   = 0.0f;
                    }
                }
            }
        }

        // The state machine runs last, so the states see the slow rate and death flag already
        // updated this frame.
        m_FSM.Update();
    }
    private void LateUpdate()
    {
        if(mHPGaugeTransform != null)
        {
            if(mHPGaugeSeconds > 0.0f)
            {
                // Viewport coordinates run from 0 to 1. Subtracting 0.5 centres them, and scaling
                // by BASED_RESOLUTION turns them into UI units; if BASED_RESOLUTION.x were 1000,
                // viewport x 0.75 would give a local x of 250.
                Vector3     tPosition   =   Camera.main.WorldToViewportPoint( transform.position );
                Vector3     tLocalPos   =   mHPGaugeTransform.localPosition;

                tLocalPos.x             =   (tPosition.x - 0.5f) * UI_Manager.BASED_RESOLUTION.x;
                tLocalPos.y             =   (tPosition.y - 0.5f) * UI_Manager.BASED_RESOLUTION.y;
                mHPGaugeTransform.localPosition = tLocalPos;

                // The gauge shows the remaining fraction of HP, so 55 left of 100 gives 0.55.
                mHPGauge.SetValue((m_HitPoint - m_Damage)/m_HitPoint);
                mHPGauge.gameObject.SetActiveRecursively(true);
            }
            else
            {
                mHPGauge.gameObject.SetActiveRecursively(false);
            }

            mHPGaugeSeconds = Mathf.Max(mHPGaugeSeconds-Time.deltaTime, 0.0f);
        }
    }

    private void OnDestroy()
    {
        // The gauge is not a child of this object, so it is destroyed explicitly along with the
        // enemy.
        if(mHPGauge != null)
        {
            Destroy(mHPGauge.gameObject);
        }
    }

/// <SUMMARY>
///     MonoBehaviour
/// </SUMMARY>
    private void Start()
    {
        // アイコン生成
        {
            // Both status icons are created once per instance as hidden children of the enemy;
            // Update shows and positions them.
            string              tResourcePath;
            Transform           tResource;
            tResourcePath   = string.Format("Objects/{0}", "Icon_Acid");
            tResource       = ResourceManager.Load<Transform>(tResourcePath);
            mAcidIcon       = (Transform)Transform.Instantiate(tResource);
            SceneManager.SetParent(mAcidIcon, this.transform);
            mAcidIcon.gameObject.SetActiveRecursively(false);
            tResource       = null;
        }


        {
            string              tResourcePath;
            Transform           tResource;
            tResourcePath   = string.Format("Objects/{0}", "Icon_Ice");
            tResource       = ResourceManager.Load<Transform>(tResourcePath);
            mIceIcon        = (Transform)Transform.Instantiate(tResource);
            SceneManager.SetParent(mIceIcon, this.transform);
            mIceIcon.gameObject.SetActiveRecursively(false);
            tResource       = null;
        }
    }
    private void Awake()
    {
        // Applies the same resets as InitParam except the damage rates and gauge timer, then
        // builds the state machine once, registering a handler for each of the eight states.
        m_IsDead                    = false;
        m_IsSlow                    = false;
        m_IsAcid                    = false;
        m_EnemyID                   = 0;
        m_Attack                    = 0.0f;
        m_HitPoint                  = 0.0f;
        m_Speed                     = 0.0f;
        m_SlowRate                  = 1.0f;
        m_SlowSeconds               = 0.0f;
        m_AcidAvailableSeconds      = 0.0f;
        m_AcidSeconds               = 0.0f;
        m_AcidParSeconds            = 0.0f;
        m_AcidPower                 = 0.0f;
        m_Damage                    = 0.0f;
        m_Coin                      = 0.0f;

        m_FSM           = new EL_FSM<ENEMY_STATE, EnemyController>();
        m_FSM.Initialize( this );

        m_FSM.AddState( ENEMY_STATE.STACK,      new EnemyState_Stack() );
        m_FSM.AddState( ENEMY_STATE.WALK,       new EnemyState_Walk() );
        m_FSM.AddState( ENEMY_STATE.ATTACK,     new EnemyState_Attack() );
        m_FSM.AddState( ENEMY_STATE.HIT,        new EnemyState_Hit() );
        m_FSM.AddState( ENEMY_STATE.DEAD,       new EnemyState_Dead() );
        m_FSM.AddState( ENEMY_STATE.TITLE,      new EnemyState_Title() );
        m_FSM.AddState( ENEMY_STATE.SHELL,      new EnemyState_Shell() );
        m_FSM.AddState( ENEMY_STATE.AIRBORNE,   new EnemyState_Airborne() );
    }
}
