/*
 * Holds a killed enemy for three seconds, then moves it to STACK. Leaving the state strips any
 * Rigidbody added for the death blow, deactivates the object and returns it to EnemyPool.
 */
using UnityEngine;

/// <SUMMARY>
///     EnemyState_Dead
/// </SUMMARY>
public class EnemyState_Dead : EL_FSMState<ENEMY_STATE, EnemyController>
{
    // member
    private EnemyController m_This;
    private float           m_Seconds;

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Enter()
    {
        m_This      = GetThis();
        m_Seconds   = 0.0f;
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Update()
    {
        m_Seconds += Time.deltaTime;

        if( m_Seconds >= 3.0f )
        {
            GetFSM().ChangeState( ENEMY_STATE.STACK );
        }
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Exit()
    {
        if( m_This.rigidbody != null )
        {
            Object.Destroy( m_This.rigidbody );
        }

        // The object is deactivated before Push, which also resets its parameters and disables the
        // controller.
        m_This.gameObject.SetActiveRecursively( false );

        EnemyPool.Push( m_This.GetEnemyID(), m_This );
    }
}
