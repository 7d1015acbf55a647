/*
 * Credits menu that fills its text slots from GameStrings, scrolls them upward every frame and
 * wraps the scroll back to the bottom once it passes the top of the screen. Awake records the
 * scroll's starting position, and each bring-in returns to it and refreshes the texts.
 */
using UnityEngine;


public class Menu_Credits : ELEZ_Menu
{
    #region [ 公開オブジェクト宣言 ]

    public Transform            Scroll;    
    public float                ScrollSpeed;    
    public SpriteText              Message;
    public SpriteText[]            Texts;

    #endregion

    #region [ メンバ宣言 ]

    Vector3                     mOriginalPosition;

    #endregion

    #region [ コールバック関数 ]

    //----------------------------------------------------
    // 入場開始時
    //----------------------------------------------------
    protected override void BringIn(GameObject iResumeObject)
    {
        base.BringIn(iResumeObject);

        // スクロール初期化
        if(mOriginalPosition != Scroll.localPosition) { Scroll.localPosition = mOriginalPosition; }

        // テキスト表示
        for(int i = 0; i < Texts.Length; ++i)
        {
            // Slot i reads the ID "Credits_Text_" plus i padded to three digits, e.g. slot 2 reads
            // "Credits_Text_002"; slots with no such string are hidden.
            GameString str = GameStrings.GetGameString(string.Format("Credits_Text_{0:000}", i));
            if(str != null)
            {
                Texts[i].Hide(false);
                Texts[i].Text = str;
            }
            else
            {
                Texts[i].Hide(true);
            }
        }
    }
    
    //----------------------------------------------------
    // 更新
    //---------------------------------------------------
    void Update()
    {
        if(!IsBoot()) { return; }
        if(!IsEnable()) { return; }
        Vector3 tmpPosition = Scroll.localPosition;
        // Moves by the fixed Game.SPF step rather than Time.deltaTime, so each Update adds
        // ScrollSpeed/30 units whatever the time scale is.
        tmpPosition.y += ScrollSpeed * Game.SPF;

        UI_Area area = Scroll.GetComponent<UI_Area>();

        // 画面上端を越えたら、画面下端の位置に戻す
        if(tmpPosition.y - area.Size.y > UI_Manager.BASED_RESOLUTION.y * 0.5f)
        {
            // Wraps once y minus the area height passes half the base height: with a base height
            // of 960 and an area 2000 tall, y above 2480 resets to -480.
            tmpPosition.y = -UI_Manager.BASED_RESOLUTION.y * 0.5f;
        }

        Scroll.localPosition = tmpPosition;
    }
    #endregion
    #region [ 関数コールバック ]

    //----------------------------------------
    // 開始時
    //----------------------------------------
    protected override void Start()
    {
        base.Start();

        // On the title screen the closing message is blank; everywhere else it shows the thank-you
        // string.
        if(SceneManager.GetCurrentScene() == Game.Scene.TITLE)
        {
            Message.Text = string.Empty;
        }
        else
        {
            Message.Text = GameStrings.GetString("Message_ThankYouForPlaying");
        }
    }
    
    //----------------------------------------
    // 初期化
    //----------------------------------------
    protected override void Awake()
    {
        base.Awake();

        mOriginalPosition = Scroll.localPosition;
    }

    #endregion
}
