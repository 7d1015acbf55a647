/*
 * Sends a hit enemy to DEAD if the hit killed it, and otherwise back to WALK.
 */
using UnityEngine;

/// <SUMMARY>
///     EnemyState_Hit
/// </SUMMARY>
public class EnemyState_Hit : EL_FSMState<ENEMY_STATE, EnemyController>
{
    // member
    private float   m_DamageInterval;

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Enter()
    {
        m_DamageInterval = 0.0f;
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Update()
    {
        if( GetThis().IsDead())
        {
            GetThis().ChangeFSMState( ENEMY_STATE.DEAD );
        }
        else if( m_DamageInterval > 0.1f )
        {
            m_DamageInterval -= Time.deltaTime;
        }
        else
        {
            GetThis().ChangeFSMState( ENEMY_STATE.WALK );
        }
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Exit()
    {
    }
}
