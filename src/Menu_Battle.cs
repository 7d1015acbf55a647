/*
 * Battle HUD menu that shows the stage number, toggles between normal and double game speed, opens
 * the pause menu as a child and flashes a red screen on request. Pausing is split across
 * callbacks. A Pause press boots Menu_Pause, and its bring-in finish starts a coroutine that waits
 * for the blind effect, stores the time scale and pauses the battle. Its dismiss finish resumes
 * the battle and restores that scale.
 */
using UnityEngine;

public class Menu_Battle : ELEZ_Menu
{
    [System.Serializable]
    public class CursorPoint
    {
        public Dragon.ELEMENT Element;
        public Vector3 Point;
    }

    #region [ 公開オブジェクト宣言 ]

    public ELEZ_Button  SpeedNomal;
    public ELEZ_Button  SpeedFast;
    public UIButton SpeedFastMessage;
    public UI_String Level;
    public UnityEngine.Animation        RedScreen;
    public UI_Combo ComboCount;	
   
    public Transform  Anchor_TC;
    public Transform  Anchor_TR;
    public Transform  Anchor_CC;     
    public Transform  Anchor_CR;     
    public Transform  Anchor_BR;     
    public Transform  Anchor_BL;     

    #endregion
 
    #region [ メンバ宣言 ]

    ELEZ_Tween_Blind    m_Blind;
    /// <summary>
    /// Set by other code through SetButtonDisabled; while true, every button press is ignored.
    /// </summary>
    bool                mIsButtonDisabled;
    Menu_Pause          mPauseMenu;
    /// <summary>
    /// The time scale saved when the pause takes effect, e.g. 2 while fast speed was on, and put
    /// back when the pause menu leaves.
    /// </summary>
    float               mTimeScale;

    #endregion

    #region [ 関数 ]
    //
    // CursorCtrlMenu関連 :: 他メンバから受け取るためのアクセサ
    // 
    public UI_Combo GetComboCount()
    {
        return ComboCount;
    }
    //
    // CursorCtrlMenu関連 :: 他メンバが自信の一部を更新するための設定の関数群
    //
    public void SetButtonDisabled(bool iIsDisabled)
    {
        mIsButtonDisabled = iIsDisabled;
    }

    public bool IsButtonDisabled()
    {
        return mIsButtonDisabled;
    }

    public override void Boot(GameObject iResumeObject)
    {
        base.Boot(iResumeObject);
        // Boot starts in the normal-speed state: only the SpeedFast button shows, and the
        // fast-speed message is hidden.
        SpeedNomal.SetHide(true);
        SpeedFast.SetHide(false);
        SpeedFastMessage.Hide(true);


        // The tutorial stage shows as "0"; any other stage shows its own ID.
        string stageNumber = Stages.GetCurrentStageID()==Stages.TUTORIAL_ID ? "0": Stages.GetCurrentStageID().ToString();
        //イレギュラーで999が来たら0という表示にします
        Level.SetString(stageNumber);
    }

    protected override void BringIn(GameObject iResumeObject)
    {
        base.BringIn(iResumeObject);

        BitsCounter.Initialize();
    }

    public void RedFlash()
    {
        RedScreen.Play();
    }

    

    #endregion
    #region [ コールバック関数 ]

    /// <summary>
    /// ボタン押下時
    /// </summary>
    /// <param name="iButton">ボタンの情報</param>
    public override void OnButtonPressed(ELEZ_ButtonAction iButton)
    {
        // Presses are dropped during a scene change, while buttons are disabled, or outside an
        // active battle; these checks come before the base handler, so it never sees such presses.
        if (SceneManager.IsChangeScene()) { return; }

        if (IsButtonDisabled()) { return; }

        if (!BattleManager.IsBattle()) { return; }

        base.OnButtonPressed(iButton);
        
        // The speed checks come after this, so speed cannot change while the pause menu is up.
        if (IsBootPauseMenu()) { return; }

        if (iButton.name == "SpeedFast")
        {
            // Each speed button hides itself and shows the other, so only the button for the other
            // speed is visible; the early return skips the pause and debug checks.
            Time.timeScale = 2.0f;
            SpeedNomal.SetHide(false);
            SpeedFast.SetHide(true);
            SpeedFastMessage.Hide(false);
            SoundManager.Play(SE.BUTTON);
            return;
        }
        else if (iButton.name == "SpeedNomal")
        {
            Time.timeScale = 1.0f;
            SpeedNomal.SetHide(true);
            SpeedFast.SetHide(false);
            SpeedFastMessage.Hide(true);
            SoundManager.Play(SE.BUTTON);
            return;
        }

        // The speed changes above still work in the tutorial; pause and debug are blocked from
        // here on.
        if (BattleManager.IsTutorial()) { return; }

        /* ブラインド演出中は何もしない */
        if (m_Blind.IsInAction("OnBlindActive") || m_Blind.IsInAction("OnBlindDeactive")) { return; }
        
        // ポーズメニューを開く
        if (!IsBootPauseMenu() && iButton.name == "Pause")
        {
            SoundManager.Play(SE.BUTTON);
            // ポーズメニューを表示する
            mPauseMenu = UI_Manager.GetMenu<Menu_Pause>("Menu_Pause", true);
            // mPauseMenu is fetched just before this, so IsBootPauseMenu can follow the child menu
            // once it is booted.
            UI_Manager.BootChildMenu(this, "Menu_Pause");
            UI_Manager.ResolutionAdjustment();
            return ;
        }

        if (iButton.name == "Debug")
        {
            GameDebug.BootDebugMenu(this.gameObject);
            return;
        }
    }

    /// <summary>
    /// ポーズメニューが起動しているかどうか
    /// </summary>
    /// <returns>TRUEの場合でポーズメニューを起動中</returns>
    private bool IsBootPauseMenu()
    {
        return (mPauseMenu != null && mPauseMenu.IsBoot());
    }

    //------------------------------------------------
    // 入場完了
    //-----------------------------------------------
    protected override void OnBringInFinish(ELEZ_Menu iMenu)
    {
        base.OnBringInFinish(iMenu);

        if (iMenu.name == "Menu_Pause")
        {
            StartCoroutine(Pause());
            return;
        }
    }

    //------------------------------------------------
    // 退場完了
    //-----------------------------------------------
    protected override void OnDismissFinish(ELEZ_Menu iMenu)
    {
        base.OnDismissFinish(iMenu);

        // Restores the scale captured by Pause, so fast speed carries on after resuming if it was
        // on.
        if (iMenu.name == "Menu_Pause")
        {
            BattleManager.Resume();
            Time.timeScale = mTimeScale;
            return;
        }
    }

    #endregion
    #region [ プライベート コルーチン関数 ]

    /// <summary>
    /// Waits until the blind's activation action has finished before pausing, so the battle stops
    /// only after that effect completes.
    /// </summary>
    System.Collections.IEnumerator Pause()
    {
        // 完全に始まったら
        while (m_Blind.IsInAction("OnBlindActive")) { yield return null; }

        // Captured before BattleManager.Pause so that OnDismissFinish can restore the same speed.
        mTimeScale = Time.timeScale;
        BattleManager.Pause();
    }

    #endregion
    #region [ 関数コールバック ]

    //----------------------------------------
    // 初期化
    //----------------------------------------
    protected override void Awake()
    {
        base.Awake();

        m_Blind = GetComponentInChildren<ELEZ_Tween_Blind>();

        mIsButtonDisabled = false;

        mPauseMenu = null;

        mTimeScale = 0.0f;
    }

    #endregion
}
