using UnityEngine;

/// <SUMMARY>
///     EnemyState_Stack
/// </SUMMARY>
public class EnemyState_Stack : EL_FSMState<ENEMY_STATE, EnemyController>
{
/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Enter()
    {
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Update()
    {
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Exit()
    {
    }
}
