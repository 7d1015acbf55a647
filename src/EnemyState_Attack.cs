/*
 * Repeats the enemy's attack every AttackInterval seconds of slow-scaled time, and stands still
 * while BattleManager pauses enemies.
 */
using UnityEngine;

/// <SUMMARY>
///     EnemyState_Attack
/// </SUMMARY>
public class EnemyState_Attack : EL_FSMState<ENEMY_STATE, EnemyController>
{
    // 攻撃間隔
    // 経過時間
    // 前状態の経過時間
    private float   m_AttackInterval;
    private float   m_Seconds;
    private float   m_SecondsBackup;

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Enter()
    {
        Enemy       tEnemy      = Enemies.GetEnemy( GetThis().GetEnemyID() );
        m_AttackInterval        = tEnemy.AttackInterval;
        // Restores the elapsed time saved by Exit, so leaving and re-entering the state does not
        // restart the cooldown. The state object belongs to the pooled controller, so the saved
        // time also carries over to its next use.
        m_Seconds               = m_SecondsBackup;
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Update()
    {
        if (BattleManager.IsPauseEnemy())
            return;

        // 攻撃
        if( m_Seconds >= m_AttackInterval && GetThis().Attack() )
        {
            m_Seconds   = 0.0f;
        }

        // Time is scaled by the slow rate: at 0.5, a 2 second interval takes 4 real seconds.
        m_Seconds   +=  Time.deltaTime * GetThis().GetSlowRate();
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Exit()
    {
        m_SecondsBackup = m_Seconds;
    }
}
