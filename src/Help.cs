/*
 * Help entries, each made of an ID, a localized name and pages of localized descriptions; Helps
 * keeps the array and, on Initialize, an EL_IDMap keyed by help ID for lookup.
 */
using UnityEngine;

using System;

[Serializable]
public class Help : EL_IDMapValue<int>
{
    /////////////////////////////////////
    // ヘルプ内容クラス
    //
    // ヘルプに表示する内容を格納するクラス
    //
    [Serializable]
    public class Page
    {
        public Localize.String Description;
    }


    public int              ID;
    public Localize.String  Name;

    public Page[]           Pages;

    public int GetID() { return ID; }
}

public class Helps : EL_XMLImportSingleton<Helps>
{
    public Help[] List;

    static Help[] sHelps = null;
    static EL_IDMap<int, Help> sHelpMap;

    #region [ 関数 ]

    public static Help[] GetHelps() { return sHelps; }
    public static Help GetHelp(int iHelpID)
    {
        // Returns null for an ID that is not in the map; the map exists only after Initialize.
        return sHelpMap.ContainsKey(iHelpID) ? sHelpMap[iHelpID] : null;
    }

    #endregion
    #region [ コールバック関数 ]
    //--------------------------------------
    // 初期化
    //--------------------------------------
    protected override void Initialize()
    {
        sHelps = List;
        sHelpMap = new EL_IDMap<int, Help>(List, 0);
    }

    #endregion
}
