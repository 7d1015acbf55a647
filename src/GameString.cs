/*
 * Keeps the localized display strings. On Initialize, GameStrings stores the array and builds an
 * ID-keyed EL_IDMap from it. GameString adds a string ID to Localize.String so the map can key on
 * GetID.
 */
using System;

using UnityEngine;

//////////////////////////////////////////////////////////////////////
// 文字情報クラス
//
// ゲーム上に表示する文字を格納するクラス
// 多言語対応一時情報ファイルをロードした場合は
// 差し替える予定
//
// Version 2014/07/17 作成
//
[Serializable]
public class GameString : Localize.String, EL_IDMapValue<string>
{
    public string ID;
    public string GetID() { return ID; }
}

public class GameStrings : EL_XMLImportSingleton<GameStrings>
{
    public GameString[] List;
    
    static GameString[] sGameStrings = null;
    static EL_IDMap<string, GameString> sGameStringMap;

    #region [ 関数 ]

    public static string GetString(string iID)
    {
        // The GameString becomes text through Localize.String's implicit conversion, which returns
        // the version for the current language.
        return GetGameString(iID);
    }

    public static string GetString(string iID, params object[] iParams)
    {
        // The looked-up text serves as the format string, e.g. a string "{0} coins" with 5 gives
        // "5 coins".
        return string.Format(GetString(iID), iParams);
    }

    public static GameString[] GetGameStrings()  { return sGameStrings; }
    public static GameString GetGameString(string iID)
    {
        return sGameStringMap.ContainsKey(iID) ? sGameStringMap[iID] : null;
    }

    #endregion
    #region [ コールバック関数 ]

    //-----------------------------------------------
    // 初期化
    //-----------------------------------------------
    protected override void Initialize()
    {
        sGameStrings = List;
        sGameStringMap = new EL_IDMap<string, GameString>(List, null);
    }

    #endregion
}
