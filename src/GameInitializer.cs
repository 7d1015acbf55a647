/*
 * Bootstraps the game. Initialize starts a coroutine that sets the frame rate and instantiates
 * each SystemList entry one frame apart, in array order. It then applies the custom values, sets
 * the animation step, requests TargetScene and destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

//////////////////////////////////////////////////////////////////////
// ゲームシステム初期化クラス
//
// 各ゲームシステムを設定された順に初期化する
//
// Version 2014/07/19 作成
//
public class GameInitializer : EL_Singleton<GameInitializer>
{
    /// <summary>
    /// The global:: qualifier is needed because, inside this class, the name System refers to the
    /// nested class declared here, not to the namespace.
    /// </summary>
    [global::System.Serializable]
    public class System
    {
        public int      Priority;
        public Transform Object;
    }

    public Game.Scene TargetScene;
    public System[] SystemList;

    #region [ プライベート 関数 ]
    //-----------------------------------------------------
    // 初期化開始
    //---------------------------------------------------
    // この関数を呼ぶと初期化処理を開始する
    //
    void StartInitialize()
    {
        StartCoroutine(StartInitializeProcess());
    }
    #endregion

    #region [ プライベート コルーチン関数 ]

    IEnumerator StartInitializeProcess()
    {

        // 更新FPSを Game.FPS に設定
        Application.targetFrameRate = Game.FPS;


        // 各システムを順に生成
        foreach(System aSystem in SystemList)
        {
            // Instantiate names the copy with a "(Clone)" suffix, so the copy is renamed to the
            // prefab's own name.
            Object.Instantiate(aSystem.Object).name = aSystem.Object.name;
    

            // 次のフレームへ
            yield return null;
        }

        Dragons.ReflectCustomValue();       // プレフィがロード後にカスタム数値読込
        Tower.ReflectCustomValue();       // プレフィがロード後にカスタム数値読込
        EarthSpike.ReflectCustomValue();      

        // アニメーション時間を Game.SPF に設定
        EL_FrameAnimation.SetTimeStep(Game.SPF);

        // シーンを変更
        SceneManager.RequestScene(TargetScene,false);
        UI_Manager.SetQuitDialogEnable(true);   // 終了ダイアログを有効化

        //
        // ゲーム初期化が完了したらこの初期化プロセスは不要なので
        // ゲームオブジェクトを削除して、コンポーネントイベントを停止する
        //
        Time.timeScale = 1.0f;
        // Once setup is done, destroying the GameObject removes this component; the coroutine has
        // already reached its end.
        Destroy(gameObject);
    }
    #endregion
    #region [ コールバック関数 ]
    //----------------------------------------------
    // 初期化
    //----------------------------------------------
    protected override void Initialize()
    {
        // 初期化開始
        StartInitialize();
    }

    #endregion
}
