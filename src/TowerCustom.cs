/*
 * One imported tower rank row, keyed by RankID in the TowerCustoms map.
 */
using UnityEngine;
using System;

[Serializable]
public class TowerCustom : EL_IDMapValue<int>
{
    // ID
    public int RankID;
    // カスタマイズ費用
    public int UpgradeCost;
    // ステータス
    public float HitPoint;

    // ID
    public int GetID() { return RankID; }
}
