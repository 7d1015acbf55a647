using System.Collections;


/*
 * @class	Scene
 * @brief	シーンの共通仕様を記述したクラス
 */
public class Scene : EL_FSMState<Game.Scene,SceneManager>
{
	public	const	int		INTERRUPT_FADE_OUT_START	= 1;	//<! フェードアウト開始時の割り込み
	public	const	int		INTERRUPT_FADE_OUT_FINISH	= 2;	//<! フェードアウト終了時の割り込み
	public	const	int		INTERRUPT_LOADING_START		= 3;	//<! ロード開始時の割り込み
	public	const	int		INTERRUPT_LOADING_FINISH	= 4;	//<! ロード終了時の割り込み
	public	const	int		INTERRUPT_FADE_IN_START		= 5;	//<! フェードイン開始時の割り込み
	public	const	int		INTERRUPT_FADE_IN_FINISH	= 6;	//<! フェードイン終了時の割り込み


	//シーン初期化：
	//	シーン初期化処理を実行する
	protected virtual IEnumerator SceneInitialize()
	{
		// The default only waits one frame.
		yield return null;
	}
	
	//シーン終了：
	//	シーン終了時処理を実行する
	protected virtual IEnumerator SceneTerminate()
	{
		yield return null;
	}
	
	//override:
	//	状態開始時
	public sealed override void Enter()
	{
		//コルーチン内部から初期化開始
		//ゲームループタイミングの関係
		//Startタイミングで実行しているので、それに間に合わすため
		GetThis().StartCoroutine( EnterProcess() );
	}
	
	//override:
	//	状態終了時
	public sealed override void Exit()
	{
	}
	
	//初期化開始
	//	開始処理の実行を行うコルーチン処理
	public IEnumerator EnterProcess()
	{
		//初期化
		yield return GetThis().StartCoroutine( SceneInitialize() );
		
		// SceneStart begins the loading-screen teardown and fade-in, so it must wait for
		// SceneInitialize to finish.
		GetThis().SceneStart();
	}
	
	//終了処理
	//	終了処理の実行を行うコルーチン処理
	IEnumerator ExitProcess()
	{
		//シーンの破棄処理
		yield return GetThis().StartCoroutine( SceneTerminate() );
		
		//生成シーンの破棄
		yield return GetThis().StartCoroutine( GetThis().DestroyScene( GetID() ) );
		
		//次に移るステートを設定
		GetThis().SceneTerminate();
	}
	
	//override:
	//	割込み
	public override int Interrupt( int iParameter )
	{
		// Only LOADING_START starts teardown. ExitProcess clears the scene root and then changes
		// to the requested state itself.
		switch( iParameter )
		{
		//ローディング開始
		//	フェードアウト終了後
		case INTERRUPT_LOADING_START:
			//終了処理コルーチンの開始
			GetThis().StartCoroutine( ExitProcess() );
			break;
		}
		
		// Always returns 1, never 0, so StartLoadingProcess does not call ChangeState. The switch
		// comes from ExitProcess instead.
		return (INTERRUPT_FADE_OUT_START);
	}
}
