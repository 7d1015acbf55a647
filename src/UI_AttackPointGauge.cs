/*
 * Shows how much attack remains for the dragon of one element, placed over that dragon on screen.
 * Each Update re-runs Setup, which finds the dragon, reads its full attack point and moves the
 * gauge to the dragon's viewport position. When any lookup fails, the frame is skipped.
 */
using UnityEngine;

public class UI_AttackPointGauge : MonoBehaviour
{
    public ELEZ_Gauge Gauge;
    public Dragon.ELEMENT Element;

    private DragonController m_TargetDragon;
    private float m_CurrentValue;
    private float m_MaxValue;

    /**********************************************************************/
    /// <summary> セットアップ </summary>
    /**********************************************************************/
    private bool Setup()
    {
        if( BattleManager.GetInstance() == null ) { return false; }
        if( BattleManager.GetDragonParty() == null ) { return false; }
        this.m_TargetDragon = BattleManager.GetDragonParty().GetDragon(
            this.Element );
        if( this.m_TargetDragon == null ) { return false; }
        this.m_MaxValue = this.m_TargetDragon.GetAttackPoint();

        Vector3 aViewportPosition = Camera.main.WorldToViewportPoint(
            this.m_TargetDragon.transform.position );
        Vector3 aLocalPosition = this.transform.localPosition;
        // Viewport coordinates from 0 to 1 are recentred to base-resolution units: an x of 0.75 on
        // a 960-wide base gives 240.
        aLocalPosition.x = ( aViewportPosition.x - 0.5f )
            * UI_Manager.BASED_RESOLUTION.x;
        aLocalPosition.y = ( aViewportPosition.y - 0.5f )
            * UI_Manager.BASED_RESOLUTION.y;
        this.transform.localPosition = aLocalPosition;

        return true;
    }

    /**********************************************************************/
    /// <summary> 更新 </summary>
    /**********************************************************************/
    void Update()
    {
        if( this.Setup() == false ) { return; }

        float aValue = this.m_TargetDragon.GetRemainingAttackPoint();
        if( this.m_CurrentValue != aValue )
        {
            this.m_CurrentValue = aValue;
            // The fill is remaining attack over full attack, e.g. 20 of 50 gives 0.4, and the
            // gauge is only touched when the value changes.
            this.Gauge.SetValue( this.m_CurrentValue / this.m_MaxValue );
        }
    }
}
