/*
 * Static store of debug switches (render overlay, unlock-all, battle debug, no-attack, no-damage,
 * stopped waves, night start), plus helpers that open and close the debug menus through
 * UI_Manager. The flags live in one static struct whose fields start out false, so every debug
 * option is off until a setter turns it on. GetMapID turns the night flag into map ID 2, and into
 * 1 otherwise.
 */
using UnityEngine;

public static class GameDebug
{
    #region [ メンバ宣言 ]

    /// <summary>
    /// Menu names passed to UI_Manager to boot and look up the debug menu and the debug render
    /// overlay.
    /// </summary>
    const string DEBUG_MENU_NAME        = "Menu_Debug";
    const string DEBUG_RENDER_MENU_NAME = "Menu_DebugRender";

    //
    // デバッグ用パラメータ構造体
    //
    struct Parameters
    {
        /// <summary>
        /// Tracks whether SetDebugRender last booted or terminated the render menu.
        /// </summary>
        public bool DebugRender;

        public bool UnlockAll;          // 全要素アンロック
        public bool BattleDebug;
        public bool PlayerNoAttack;     // ドラゴンが攻撃しない
        public bool PlayerNoDamage;     // ドラゴンがダメージを受けない
        public bool StopWave;           // ウェーブを停止
        public bool IsNight;            // 夜のエリアでバトル開始
    }
    /// <summary>
    /// A struct held in a static field: the setters assign its members in place, which works only
    /// because sParameters is a field; assigning a member through a property that returns this
    /// struct would not compile.
    /// </summary>
    static Parameters sParameters;

    #endregion
    #region [ 関数 ]

    /// <summary>
    /// デバッグメニューを起動
    /// </summary>
    /// <param name="iResumeObject">復帰OBJ</param>
    public static bool BootDebugMenu(GameObject iResumeObject)
    {
        // Returns whatever UI_Manager.BootMenu reports for the menu named by DEBUG_MENU_NAME.
        return UI_Manager.BootMenu(iResumeObject, DEBUG_MENU_NAME);
    }
    /// <summary>
    /// デバッグメニューを終了
    /// </summary>
    public static void TerminateDebugMenu()
    {
        ELEZ_Menu tMenu = UI_Manager.GetMenu<ELEZ_Menu>( DEBUG_MENU_NAME, false );
        // There is nothing to close when the lookup returns null.
        if ( tMenu != null ) 
        {
            tMenu.Terminate();
        }
    }
    /// <summary>
    /// デバッグメニューか
    /// </summary>
    /// <returns>TRUEでデバッグメニュー表示中</returns>
    public static bool IsDebugMenu()
    {
        ELEZ_Menu tMenu = UI_Manager.GetMenu<ELEZ_Menu>( DEBUG_MENU_NAME, false );
        // False when the menu cannot be found, and also when it exists but is not booted.
        return ( tMenu != null && tMenu.IsBoot() );
    }

    /// <summary>
    /// デバッグ表示を設定
    /// </summary>
    /// <param name="iIsRender">TRUEでデバッグ表示</param>
    public static void SetDebugRender(bool iIsRender)
    {
        // The flag is stored first, so IsDebugRender already reports the new value when the branch
        // below reads it.
        sParameters.DebugRender = iIsRender;
        // Turning the flag on boots the render menu with no resume object; turning it off
        // terminates that menu only if the lookup finds it.
        if(IsDebugRender()) 
        {
            UI_Manager.BootMenu(null, DEBUG_RENDER_MENU_NAME);
        }
        else
        {
            ELEZ_Menu tMenu = UI_Manager.GetMenu<ELEZ_Menu>( DEBUG_RENDER_MENU_NAME, false );
            if ( tMenu != null ) 
            {
                tMenu.Terminate();
            }
        }
    }
    /// <summary>
    /// デバッグ表示か
    /// </summary>
    /// <returns>TRUEでデバッグ表示</returns>
    public static bool IsDebugRender()                              { return sParameters.DebugRender; }

    /// <summary>
    /// 全要素アンロックの設定
    /// </summary>
    /// <param name="iIs">ON(TRUE)/OFF(FALSE)</param>
    public static void SetUnlockAll(bool iIs)                       { sParameters.UnlockAll             = iIs ; }
    /// <summary>
    /// 全要素アンロック設定を取得
    /// </summary>
    /// <returns>ON(TRUE)/OFF(FALSE)</returns>
    public static bool IsUnlockAll()                                { return sParameters.UnlockAll; }

    public static void SetBattleDebug(bool iIs)                     { sParameters.BattleDebug = iIs; }
    public static bool IsBattleDebug()                              { return sParameters.BattleDebug; }

    /// <summary>
    /// プレイヤー攻撃なし設定
    /// </summary>
    /// <param name="iIs">ON(TRUE)/OFF(FALSE)</param>
    public static void SetPlayerNoAttack(bool iIs)                  { sParameters.PlayerNoAttack        = iIs; }
    /// <summary>
    /// プレイヤー攻撃なし設定を取得
    /// </summary>
    /// <returns>ON(TRUE)/OFF(FALSE)</returns>
    public static bool IsPlayerNoAttack()                           { return sParameters.PlayerNoAttack; }

    /// <summary>
    /// プレイヤーダメージなし設定
    /// </summary>
    /// <param name="iIs">ON(TRUE)/OFF(FALSE)</param>
    public static void SetPlayerNoDamage(bool iIs)                  { sParameters.PlayerNoDamage        = iIs; }
    /// <summary>
    /// プレイヤーダメージなし設定を取得
    /// </summary>
    /// <returns>ON(TRUE)/OFF(FALSE)</returns>
    public static bool IsPlayerNoDamage()                           { return sParameters.PlayerNoDamage; }


    /// <summary>
    /// ウェーブ停止設定
    /// </summary>
    /// <param name="iIs">ON(TRUE)/OFF(FALSE)</param>
    public static void SetStopWave(bool iIs)                        { sParameters.StopWave              = iIs; }
    /// <summary>
    /// ウェーブ停止設定を取得
    /// </summary>
    /// <returns>ON(TRUE)/OFF(FALSE)</returns>
    public static bool IsStopWave()                                 { return sParameters.StopWave; }
    

    /// <summary>
    /// 夜のエリアでバトル開始設定
    /// </summary>
    /// <param name="iIs">ON(TRUE)/OFF(FALSE)</param>
    public static void SetNight(bool iIs)                           { sParameters.IsNight             = iIs; }
    /// <summary>
    /// 夜のエリアでバトル開始設定を取得
    /// </summary>
    /// <returns>ON(TRUE)/OFF(FALSE)</returns>
    public static bool IsNight()                                    { return sParameters.IsNight; }
    /// <summary>
    /// バトル開始時のマップID
    /// </summary>
    public static int GetMapID()                            { return IsNight() ? 2/* night */ : 1/* day */; }


    #endregion
}
