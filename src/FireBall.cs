/*
 * A projectile that, on entering any trigger, spawns an attack area at its stored target position
 * rather than where it hit, then destroys itself. The caller sets the power and target beforehand;
 * Awake defaults both to zero.
 */
using UnityEngine;

/// <SUMMARY>
///     ファイヤーボール
/// </SUMMARY>
public class FireBall : MonoBehaviour
{
    // エリア ID
    public int AreaID;

    // 攻撃値
    private float       m_AttackPower;

    // ターゲットポジション
    private Vector3     m_TargetPosition;

/// <SUMMARY>
///     SetAttackPower
/// </SUMMARY>
    public void SetAttackPower( float iPower )
    {
        m_AttackPower = iPower;
    }

/// <SUMMARY>
///     SetTargetPosition
/// </SUMMARY>
    public void SetTargetPosition( Vector3 iPosition )
    {
        m_TargetPosition = iPosition;
    }

/// <SUMMARY>
///     CreateAttackArea
/// </SUMMARY>
    private void CreateAttackArea( Vector3 iPosition )
    {
        // AreaID picks the prefab, zero-padded to two digits, so 3 loads Attacks/AttackArea_03.
        // The area gets the fireball's power and is destroyed after 0.3 seconds.
        string      tResourcePath           = string.Format("Attacks/AttackArea_{0:00}", AreaID);
        Transform   tAttackAreaResource     = ResourceManager.Load<Transform>( tResourcePath );

        Transform   tAttackAreaTransform    = SceneManager.Instantiate<Transform>( tAttackAreaResource, true); 
        tAttackAreaResource                 = null;

        tAttackAreaTransform.localPosition      = iPosition;
        tAttackAreaTransform.localRotation      = Quaternion.identity;

        Attack      tAttack = tAttackAreaTransform.GetComponent<Attack>();
                    tAttack.SetPower( m_AttackPower );

        Object.Destroy( tAttackAreaTransform.gameObject, 0.3f );

        tAttackAreaTransform = null;
    }

/// <SUMMARY>
///     MonoBehaviourから
/// </SUMMARY>
    private void OnTriggerEnter( Collider iOther )
    {
        CreateAttackArea( m_TargetPosition );
        Destroy( gameObject );
    }

/// <SUMMARY>
///     MonoBehaviourから
/// </SUMMARY>
    private void Awake()
    {
        m_AttackPower       = 0.0f;
        m_TargetPosition    = Vector3.zero;
    }
}
