/*
 * Walks an enemy in a straight line toward the tower at (0, 0, -2.3) at its speed scaled by the
 * slow rate. It switches to ATTACK once the enemy is close enough for its type.
 */
using UnityEngine;

/// <SUMMARY>
///     EnemyState_Walk
/// </SUMMARY>
public class EnemyState_Walk : EL_FSMState<ENEMY_STATE, EnemyController>
{
    private Transform    m_This;
    private Enemy.TYPE   m_Type;
    private float        m_Speed;
    private Vector3      m_TowerPosition;

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Enter()
    {
        m_This      =   GetThis().transform;
        // Speed is read once, on entry.
        m_Speed     =   GetThis().GetSpeed();
        m_TowerPosition =   Vector3.back * 2.3f;

        // Rotation is cleared before LookAt so the enemy faces the tower. Any Rigidbody left by
        // Blow or Fall is removed, so physics stops moving the enemy while this state sets its
        // position directly.
        m_This.localRotation = Quaternion.identity;
        m_This.LookAt( m_TowerPosition );
        m_Type = GetThis().GetEnemyType();

        Rigidbody   tRigidbody  = m_This.GetComponent<Rigidbody>();
        if( tRigidbody != null )
        {
            Object.Destroy( tRigidbody );
            tRigidbody = null;
        }
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Update()
    {
        if (BattleManager.IsPauseEnemy())
            return;


        Vector3 tPosition    = m_This.position;

        // towerまでの距離
        float   tRemainingDistance     = Vector3.Distance( tPosition, m_TowerPosition );

        // Each frame moves speed * deltaTime * slow rate along the direction to the tower and
        // holds y at 0. Enemy types other than SOLDIER and CANNON never leave this state from
        // here.
        tPosition   += ( m_TowerPosition - tPosition ).normalized * m_Speed * ( Time.deltaTime * GetThis().GetSlowRate() );
        tPosition.y = 0.0f;
        m_This.position = tPosition;

        // 攻撃ステートへ
        if( m_Type == Enemy.TYPE.SOLDIER )
        {
            // SOLDIER enemies stop at melee range and are listed as near the tower; CANNON enemies
            // stop at 5.5 units and are not listed.
            if(tRemainingDistance < 1.3f)
            {
                GetFSM().ChangeState( ENEMY_STATE.ATTACK );
                BattleManager.SetEnemyNearList( m_This.GetComponent<EnemyController>() );
            }
        }
        else if( m_Type == Enemy.TYPE.CANNON )
        {
            if(tRemainingDistance < 5.5f)
            {
                GetFSM().ChangeState( ENEMY_STATE.ATTACK );
            }
        }
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Exit()
    {
    }

/// <SUMMARY>
///     坂を登る
/// </SUMMARY>
    private void Slope()
    {
    }
}
