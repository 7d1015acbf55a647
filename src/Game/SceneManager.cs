/*
 * Drives scene changes through a static state machine keyed by Game.Scene. Each scene has one
 * empty root Transform, and scene content is instantiated under it. A request stores the target
 * scene and a busy flag, then runs a chain: fade-out, loading screen, fade-in, state change,
 * fade-out, loading screen removal and a final fade-in. At each stage an interrupt code goes to
 * the current Scene state. The state machine, the roots and the flags are static and are created
 * in Initialize, so the static helpers assume Initialize has run. Apart from Initialize, only
 * OnSceneFadeIn clears the busy flag, and that ends the cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/*
 * @class	SceneManager
 * @brief	シーンの進行を制御するクラス
 */
public class SceneManager : EL_Singleton<SceneManager>
{
	/*
	 * 各種ワーク変数
	 */
	static	GameObject				sGameObject;		//このコンポーネントが結びついているゲームオブジェクト.
	/// <summary>
	/// Parent of every scene root built in Initialize.
	/// </summary>
	static	Transform				sTransform;			//<! このコンポーネントが結びついて居るTransform
	
	//遷移先シーン
	static	Game.Scene				sRequestScene	= Game.Scene.TITLE;
	
	//生成シーン登録領域
	static	Dictionary<Game.Scene,Transform>	sSceneTransforms;
	
	//シーン状態遷移
	static	EL_FSM<Game.Scene,SceneManager>		sFSM;
	
	//リセット判定
	static	bool	sIsChangeScene;
	
	/*
	 * 各種静的処理
	 */
	//遷移先取得
	public static Game.Scene GetRequestScene()
	{
		// After a change completes, the request normally equals the current scene; RequestScene
		// uses this to drop a request for the scene already requested.
		return sRequestScene;
	}
	
	//現在シーン取得
	//	現在のシーンを取得して返す
	public static Game.Scene GetCurrentScene()
	{
		// Reads the state machine, so this throws a NullReferenceException if called before
		// Initialize creates sFSM.
		return sFSM.GetCurrentState();
	}
	
	/*	シーン変更判定
	 * 
	 * 外部からシーンチェンジできるかの判定
	 * シーン変更できない...シーンチェンジの最中に再度リセット可能なのは破綻する
	 * と、判断される場合は falseを返す
	 */
	public static bool IsChangeScene()
	{
		// True from an accepted RequestScene until OnSceneFadeIn runs; while it is set,
		// RequestScene rejects new requests and Update ignores Escape.
		return sIsChangeScene;
	}
	
	//指定シーンへの遷移リクエスト
	public static bool RequestScene( Game.Scene iScene, bool iIsReload = false )
	{
		//現在シーンを発行しているならば無視
		if( IsChangeScene() == true ) return false;
		
		//遷移先に指定シーンを持たない...つまり遷移回数回避
		if( iIsReload == false && GetRequestScene() == iScene ) return false;
		
		//リクエストシーンの登録
		sRequestScene = iScene;
		
		// The flag is set before the fade starts, so a second request during the transition is
		// refused. Example: RequestScene(BATTLE) while BATTLE is already the request returns false
		// unless iIsReload is true, which is how a battle restarts itself.
		sIsChangeScene			= true;		//シーンチェンジ中
		
		//フェードアウト開始
		//	イベント(フェードアウト終了したとき、SceneManager.OnSceneFadeOutが実行される
		EL_ScreenFade.Fade( false, sGameObject, "OnSceneFadeOut" );
		
		//フェードアウト開始割込処理
		sFSM.Interrupt( Scene.INTERRUPT_FADE_OUT_START );

		// FADE_OUT_START goes to the current state right after the fade-out begins; the fade's end
		// then calls OnSceneFadeOut on sGameObject.
		return true;
	}
	
	//シーンルートの取得
	public static Transform GetSceneRoot()
	{
		// Looks up the root of whatever state the state machine reports as current; Initialize
		// creates a root for every Game.Scene value.
		return ( sSceneTransforms[GetCurrentScene()] );
	}
	
	//シーン以下にメッセージ送信
	public static void Broadcast( string iMessage, object iParameter )
	{
		var lSceneRoot	= GetSceneRoot();
		var lObject		= lSceneRoot.gameObject;
		
		// DontRequireReceiver stops Unity logging an error when no object under the root has a
		// method named iMessage.
		lObject.BroadcastMessage( iMessage, iParameter, SendMessageOptions.DontRequireReceiver );
		return ;
	}
	
	//生成
	public static T_TYPE Instantiate<T_TYPE>( T_TYPE iResource ) where T_TYPE : Component
	{
		// The overloads all funnel into the four-argument form; the defaults are a zero local
		// position, identity rotation and parenting under the current scene root.
		return ( Instantiate( iResource, true ) );
	}
	
	//生成
	public static T_TYPE Instantiate<T_TYPE>( T_TYPE iResource, Vector3 iPosition, Quaternion iRotation ) where T_TYPE : Component
	{
		return ( Instantiate( iResource, iPosition, iRotation, true ) );
	}
	
	//生成
	public static T_TYPE Instantiate<T_TYPE>( T_TYPE iResource, bool iInScene ) where T_TYPE : Component
	{
		return ( Instantiate( iResource, Vector3.zero, Quaternion.identity, iInScene ) );
	}
	
	//生成
	//	指定したリソースを現在シーンにあるルートの下
	//	Prefabとして登録されているリソースを生成する
	public static T_TYPE Instantiate<T_TYPE>( T_TYPE iResource, Vector3 iPosition, Quaternion iRotation, bool iInScene ) where T_TYPE : Component
	{
		// Instantiating a component clones its whole GameObject and returns the matching component
		// on the copy.
		T_TYPE aComponent = Object.Instantiate( iResource ) as T_TYPE;
		
		//存在するならば処理
		if( aComponent != null ) {
			//対象オブジェクトの取得
			Transform aTransform = aComponent.GetComponent<Transform>();
			
			//トランスフォームが存在するならば
			if( aTransform != null ) {
				//現在実行中のシーンの下に生成するかどうか
				if( iInScene == true ) {
					// Assigning parent keeps the world pose; the next two assignments overwrite
					// it, so iPosition and iRotation end up relative to the scene root.
					aTransform.parent = sSceneTransforms[ GetCurrentScene() ];
				}
				
				//位置と姿勢をローカル空間上で初期化
				aTransform.localPosition	= iPosition;
				aTransform.localRotation	= iRotation;
			}
		}
		
		return aComponent;
	}
	
	//リソースパスを元に生成（動的生成）
	// (構成)
	//	リソースパスの転送→リソースのロード→リソースのインスタンス化
	public static T_TYPE Instantiate<T_TYPE>( string iPath ) where T_TYPE : Component
	{
		//リソースを取得する
		T_TYPE aResource = ResourceManager.Load<T_TYPE>( iPath );
		
		//リソースを生成する
		T_TYPE aComponent = Instantiate<T_TYPE>( aResource, true );
		
		//Prefab破棄
		aResource = null;
		
		// Load returns null when the path holds no matching asset, and that null is passed
		// straight on to Instantiate.
		return aComponent;
	}
	
	//リソースに指定 Transformの座標変換の維持オプション
	//	第一引数のリソースのTransformを第二引数割り当てたリソースの子オブジェクトにし
	//	その座標などを初期化する
	public static void SetParent( Transform iChild, Transform iParent )
	{
		Vector3	aScale = iChild.localScale;
		
		// Assigning parent keeps the world transform by recomputing localScale; restoring the
		// saved value keeps the scale the child had before. Position and rotation are zeroed so
		// the child sits exactly on the parent.
		iChild.parent = iParent;
		iChild.localPosition	= Vector3.zero;
		iChild.localRotation	= Quaternion.identity;
		iChild.localScale		= aScale;
	}
	
	//遷移開始
	//	終了処理でも同じ遷移を使用
	public void	SceneTerminate()
	{
		// Called at the end of Scene.ExitProcess, after the old scene has terminated and its root
		// is empty. It moves the state machine to the requested scene, which for a reload is the
		// current one.
		sFSM.ChangeState( GetRequestScene(), true );
	}

	//状態開始
	public void SceneStart()
	{
		//ローディング開始処理を行う
		FinishLoading();
	}

	//状態の破棄
	// (構成)
	//	シーンルート取得→シーンルートの子リストなくなるまで
	//		子リストが存在→子リスト0を破棄、一回処理を待つ
	//		子リストが存在しない→処理を抜ける
	public IEnumerator DestroyScene( Game.Scene iScene )
	{
		Transform aSceneRoot = sSceneTransforms[iScene];
		
		// Destroy only takes effect at the end of the frame, so the child stays counted until
		// then. Yielding one frame per child lets childCount drop before the next check. A root
		// with five children takes five frames; an empty root finishes at once.
		while( aSceneRoot.childCount > 0 ) {
			Destroy( aSceneRoot.GetChild(0).gameObject );

			yield return null;
		}
	}

	//フェードアウト終了イベント
	void OnSceneFadeOut()
	{
		//フェードアウト終了割込処理
		sFSM.Interrupt( Scene.INTERRUPT_FADE_OUT_FINISH );

		//ローディング画面開始処理
		StartLoading();
	}
	
	//フェードイン終了イベント
	void OnSceneFadeIn()
	{
		//フェードイン終了割込処理
		sFSM.Interrupt( Scene.INTERRUPT_FADE_IN_FINISH );

		//リセットが完了したため
		sIsChangeScene = false;
	}

	/* 
	 * 各種処理
	 */
	
	//ローディング開始
	void StartLoading()
	{
		//コルーチン生成
		StartCoroutine( StartLoadingProcess() );
	}
	
	//ローディング処理：コルーチン
	// (構成)
	//	フェード中(シーンリセット中)のローディングは無効
	//	ヌルポ防止の為
	//	処理内容は、フェードイン処理だけ
	//		フェードの次はシーン切り替え処理なため、シーンを破棄させる
	IEnumerator StartLoadingProcess()
	{
		//フェードアウト処理の終了を待つ
		while( EL_ScreenFade.IsFading() ) {
			// The loading UI is created only once IsFading reports false.
			yield return null;
		}
		
		//ローディングの生成
		UI_Manager.StartLoadingUI();
		
		//フェードインの有効化
		EL_ScreenFade.Fade( true );
		
		//フェードインの終了を待つ
		while( EL_ScreenFade.IsFading() ) {
			// Once the loading screen has faded in, LOADING_START is sent. Scene.Interrupt answers
			// it by starting ExitProcess, which ends in SceneTerminate and the state change. The
			// direct ChangeState runs only if the interrupt returns 0.
			yield return null;
		}

		//シーンを切り替える前にローディング処理開始割込処理
		//0が返ってきた場合シーンを切り替える処理を発動
		if( sFSM.Interrupt( Scene.INTERRUPT_LOADING_START ) == 0 ) {
			//シーンの切り替え
			sFSM.ChangeState( GetRequestScene() );
		}
	}
	
	//ローディング終了
	void FinishLoading()
	{
		//ローディング終了割込処理
		sFSM.Interrupt( Scene.INTERRUPT_LOADING_FINISH );

		//コルーチン実行
		StartCoroutine( FinishLoadingProcess() );
	}
	
	//ローディング終了処理：コルーチン
	// (構成)
	//	フェード中(シーンリセット中)の処理は無効
	//	ヌルポ防止の為
	// 	
	// (処理)
	//	フェードアウト処理
	//	真っ黒になったらローディング画面削除処理
	//	真っ黒で何もない状態でフェードインを行う
	// (行わないこと)
	//	フェードイン実行直前にシーンチェンジはさせない
	//	シーンチェンジはフェードアウト直後に行う（ローディング開始処理の中身にあたる）
	IEnumerator FinishLoadingProcess()
	{
		//フェード処理の終了を待つ
		while( EL_ScreenFade.IsFading() ) {
			// FinishLoading is called from SceneStart, which Scene.EnterProcess calls only after
			// the new scene's SceneInitialize coroutine has finished.
			yield return null;
		}
		
		//フェードアウトの有効化
		EL_ScreenFade.Fade( false );
		
		//フェードアウトの終了を待つ
		while( EL_ScreenFade.IsFading() ) {
			// The loading UI is removed only after this fade-out ends. The following fade-in
			// registers OnSceneFadeIn, which closes the cycle.
			yield return null;
		}
		
		//ローディングの破棄
		UI_Manager.FinishLoadingUI();
		
		//フェードインの有効化
		//	(終了イベント)
		//	→SceneManager.OnSceneFadeInが実行される
		EL_ScreenFade.Fade( true, sGameObject, "OnSceneFadeIn" );
		
		//フェードイン開始割込処理
		sFSM.Interrupt( Scene.INTERRUPT_FADE_IN_START );
	}
	
	
	//更新処理：
	void Update()
	{
		// The state machine updates every frame, even during a transition; only the Escape
		// handling below is skipped while a change is in progress.
		sFSM.Update();
		
		//シーン遷移中は何もさせない
		//	→ヌルポ発生の芽を摘む
		if( IsChangeScene() == true )	return;
		
		//システム側として共通で終了ダイアログを起動する
		//※遷移中は受け付けない
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			UI_Manager.BootQuitDialog();
		}
	}
	
	void Start()
	{
		enabled = true;
	}
	
	//override:
	//	初期化:
	// a.登録情報の取得
	// b.状態の登録
	protected override void Initialize()
	{
		//処理時の高速化のため
		//静的変数に格納しておく
		sGameObject	= gameObject;
		// The object and transform are cached in statics because static members use them: fade
		// callbacks are registered on sGameObject, and the roots are parented to sTransform.
		sTransform	= transform;
		
		//静的ワーク領域の確保
		sSceneTransforms	= new Dictionary<Game.Scene, Transform>();
		sFSM				= new EL_FSM<Game.Scene, SceneManager>();
		
		//値のリセット
		sRequestScene	= Game.Scene.NONE;
		// Resetting the request to NONE overrides the TITLE field initializer, so a first
		// RequestScene for TITLE passes the duplicate-request check.
		sIsChangeScene	= false;
		
		//シーン分GameObjectを生成しTransformを使用して制御しやすいようにしておく
		System.Array	aScenes = System.Enum.GetValues( typeof( Game.Scene ) );
		
		foreach( Game.Scene vScene in aScenes ) {
			// Every enum value gets a root named after it, including NONE, so GetSceneRoot and
			// DestroyScene find a root for any Game.Scene.
			Transform aTransform = new GameObject().transform;
			
			//名称再設定
			aTransform.name = vScene.ToString();
			
			//親を借りている状態での生成処理が呼ばれるためローカルを初期化する
			aTransform.parent			= sTransform;
			// Roots sit at the manager's origin with unit scale, so positions relative to a root
			// are positions relative to the manager.
			aTransform.localPosition	= Vector3.zero;
			aTransform.localRotation	= Quaternion.identity;
			aTransform.localScale		= Vector3.one;
			
			//保存しておく
			sSceneTransforms.Add( vScene, aTransform );
		}
		
		//状態の登録
		sFSM.Initialize( this );
		// Only TITLE, BRIEFING and BATTLE are given states; NONE has a root but no state.
		sFSM.AddState( Game.Scene.TITLE, new Scene_Title() );
		sFSM.AddState( Game.Scene.BRIEFING, new Scene_Briefing() );
		sFSM.AddState( Game.Scene.BATTLE, new Scene_Battle() );
	}
}
