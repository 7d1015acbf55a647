/*
 * Loops an enemy along its forward direction on the title screen. Each frame it eases toward a
 * point 18 units ahead, and once within 2 units of it, it jumps back to where the state began.
 */
using UnityEngine;

/// <SUMMARY>
///     EnemyState_Title
/// </SUMMARY>
public class EnemyState_Title : EL_FSMState<ENEMY_STATE, EnemyController>
{
    private Transform   mTransform;
    private float       mSpeed;
    private Vector3     mMoveFromPosition;
    private Vector3     mMoveToPosition;

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Enter()
    {
        mTransform              = GetThis().transform;
        mMoveFromPosition       = mTransform.position; 

        mSpeed                  = 0.1f;
        mMoveToPosition         = mMoveFromPosition + (mTransform.TransformDirection(Vector3.forward) * 18.0f);
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Update()
    {
        Vector3 tPosition    = mTransform.position;

        float   tDistance   = Vector3.Distance(tPosition, mMoveToPosition);
        if(tDistance < 2.0f)
        {
            tPosition = mMoveFromPosition;
        }

        // Lerp covers a fraction mSpeed * deltaTime of the remaining distance each frame, so the
        // motion slows near the target. At 60 frames per second that fraction is about 0.0017, or
        // 0.03 units of the first 18.
        tPosition = Vector3.Lerp(tPosition, mMoveToPosition, mSpeed * Time.deltaTime);

        mTransform.position = tPosition;
	}

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    public override void Exit()
    {
    }
}
