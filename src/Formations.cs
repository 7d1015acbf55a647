/*
 * Holds the formation table held in FormationList and, once Initialize runs, publishes it through
 * static accessors as the raw array and as a dictionary keyed by Formation.ID; FormationPoint
 * pairs a time in seconds with a point number.
 */
using UnityEngine;

using System;

[Serializable]
public class FormationPoint
{
    public float Seconds;   // 通過秒数 [秒]
    public int PointNumber; // ポイント番号
}

public class Formations : EL_XMLImportSingleton<Formations>
{
    public Formation[] FormationList;

    static Formation[] sFormations = null;
    static System.Collections.Generic.Dictionary<int, Formation> sFormationMap;

    #region [ 関数 ]
    public static Formation[] GetFormations() { return sFormations; }

    /// <summary>
    /// Returns null for an unknown ID; sFormationMap is only built in Initialize, so this must not
    /// be called before that runs.
    /// </summary>
    public static Formation GetFormation(int iID)
    {
        return sFormationMap.ContainsKey(iID) ? sFormationMap[iID] : null;
    }
    #endregion

    #region [ イベント ]
    //---------------------------------------------------
    // 初期化
    //---------------------------------------------------
    protected override void Initialize()
    {
        // 配列を格納
        sFormations = FormationList;

        sFormationMap = new System.Collections.Generic.Dictionary<int, Formation>();
        for (int i = 0, count = FormationList.Length; i < count; ++i)
        {
            // Indexer assignment rather than Add, so a duplicate ID does not throw: the later
            // entry in FormationList replaces the earlier one.
            sFormationMap[FormationList[i].ID] = FormationList[i];
        }

        // ゲームインスタンスは不要のため enable を無効化する
        base.enabled = false;
    }
    #endregion
}
