/*
 * While an enemy floats down on its parachute, waits until its height is 0.08 or lower. It then
 * releases the parachute on the ground and hands the enemy to WALK.
 */
using UnityEngine;

/// <SUMMARY>
///     EnemyState_Airborne
/// </SUMMARY>
public class EnemyState_Airborne : EL_FSMState<ENEMY_STATE, EnemyController>
{
    private Transform    m_This;
    private Enemy.TYPE   m_Type;

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Enter()
    {
        m_This  =   GetThis().transform;
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Update()
    {
        if(m_This.position.y <= 0.08f)
        {
            // false marks a landing, unlike the mid-air release done by Fall.
            m_This.GetComponent<EnemyController>().DetachParachute(false);

            GetFSM().ChangeState( ENEMY_STATE.WALK );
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
