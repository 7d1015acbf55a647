/*
 * Each frame where a Tower exists, passes the battle hit point as a fraction of the tower's hit
 * point to the gauge, only on change.
 */
using UnityEngine;

public class UI_HitPointGauge_Tower : MonoBehaviour
{
  public ELEZ_Gauge Gauge;

  float m_CurrentValue;

  void Update() {
    if (Tower.GetInstance() == null) {
      return;
    }

    float value = BattleManager.GetHitPoint();
    if (m_CurrentValue != value) {
      m_CurrentValue = value;
      Gauge.SetValue(m_CurrentValue / Tower.GetHitPoint());
    }
  }
}
