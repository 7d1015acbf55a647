/*
 * Runs one battle as a single instance made by Initialize and reached through static accessors,
 * which give null, 0 or false when no instance exists. Prepare loads the map, enemy pool, dragon
 * party, attacker, stage, combo counter and earth spikes over several frames, and Begin fills the
 * hit points from the tower and starts the stage. Update ends the battle on a cleared stage or on
 * hit points at or below zero, and drives fever effects and camera zoom. Settled scores the
 * result, OnDismissFinish then opens the win or lose menu, and Finish tears the battle down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//=============================================================================
/**
 * @file	BattleManager.cs
 * @brief	バトルマネージャークラス
 * @date	10 Apr. 2013
 */
//=============================================================================
public class BattleManager : MonoBehaviour
{
	private const string	OBJECT_NAME = "BattleManager";

	/// <summary>
	/// Battle hit points, static so attacks reach them through AddHitPoint; filled from Tower in
	/// Begin and reset in Awake.
	/// </summary>
	static	float			s_HitPoint;


	private	Attacker		mAttacker;			// アタッカー
	private	DragonParty		mDragonParty;		// ドラゴンパーティ
	private	EarthSpike		m_EarthSpikes;

	// 敵生成に使う変数
	private	float			m_EnemyCreateInterval;	// 生成間隔
	private	int				m_EnemyID;				// 生成する敵のmID
	private	int				m_ActiveDragonIndex;	// アクティブドラゴン番号
	private	float			m_Seconds;				// 経過時間


	private	int				mScore;
	private	int				mAcquiredCoin;			// 獲得コイン量
	private	int				mMaxComboBonus;			// 最大コンボ数ボーナス
	private	int				mHitPointBonus;			// 残りHPボーナス
	private	int				mTotalScore;			// 合計スコア
	private	int				mScoreRank;
	private	bool			mIsNewRecord;


	private	Map				mMap;
	private	Menu_Battle		mBattleMenu;
	private	ELEZ_Menu		m_ResultMenu;

	// チュートリアル
	private	BattleTutorial	mTutorial;

	private ThankYouForPlaying mThankYouForPlaying;

	private StageController		mStageController;
	private	EarthSpikeController	m_EarthSpikeController;



	private	static BattleManager	sInstance;

	private	static bool				sIsVictory;
	private	bool					mIsBattle;
	private	bool					mIsPause;
	private	bool					mIsFever;

	/// <summary>
	/// Fever effect instance, non-null while that effect is shown; each place that removes it also
	/// fades the BGM back to the battle track.
	/// </summary>
	private	Transform				mUIFever;

	private bool						mIsPauseEnemy;					// エネミーのポーズ


	/// <summary>
	/// Enemies registered by SetEnemyNearList. While any remain the camera zooms in, and Update
	/// drops entries that are destroyed or dead. The list is null until PrepareProcess creates it.
	/// </summary>
	private	List<EnemyController>		mNearSideEnemy;

	private static int[]				s_DragonIDs = null;

	#region Global Function
	/// <summary>
	/// システム初期化
	/// </summary>
	public static void Initialize()
	{
		sInstance = new GameObject().AddComponent<BattleManager>();
		sInstance.name = OBJECT_NAME;
	}


	/// <summary>
	/// システム終了化
	/// </summary>
	public static void Terminate()
	{
		Destroy( sInstance.gameObject );
		sInstance = null;
	}


	/// <summary>
	/// インスタンスを取得
	/// </summary>
	public static BattleManager GetInstance()
	{
		return sInstance;
	}


	/// <summary>
	/// 決着
	/// </summary>
	public static void Settled( bool iIsVictory )
	{
		// どうなったのか保存
		sIsVictory = iIsVictory;

		// 進行停止
		sInstance.mIsBattle	= false;

		// ウェーブを強制終了
		sInstance.mStageController.SetStart( false );
		
		// フィーバー中だったら演出削除
		if( sInstance.mUIFever != null ) {
			Destroy( sInstance.mUIFever.gameObject );
			// BGMの切替
			SoundManager.CrossFade( BGM.BATTLE, 0.5f );
		}
		
		// ドラゴン行動再開
		Resume();
		
		// スローを解除
		Time.timeScale = 1.0f;

		// チュートリアル中だったら終了後、ブリーフィングへ
		if( IsTutorial() ) {
			// メダル関連のリセットをして、共通の終了処理へ移動
			Coin.SetPoolCount( 0.0f );
			// Tutorial battles award nothing: the coin pool and every result figure are zeroed
			// before the jump to the briefing scene.
			sInstance.mAcquiredCoin	= 0;
			sInstance.mMaxComboBonus= 0;
			sInstance.mHitPointBonus= 0;
			sInstance.mTotalScore	= 0;
			sInstance.mScore		= 0;
			
			sInstance.mBattleMenu.Terminate( sInstance.gameObject );
			SceneManager.RequestScene( Game.Scene.BRIEFING, true );

			// あ、ここで備忘録
			GameData.Save( true );
		} else {
			// 勝敗によって処理を分岐
			if( IsVictory() ) {

				// Winning the final stage while the ThankYouForPlaying preference is still 0
				// spawns that object; the preference is not set here.
				if( Stages.GetCurrentStageID() == Stages.GetMaxID() && PlayerPrefs.GetInt( "ThankYouForPlaying", 0 ) == 0 ) {
					ThankYouForPlaying aThankYouForPlayingResource = ResourceManager.Load<ThankYouForPlaying>( "Objects/ThankYouForPlaying" );
					sInstance.mThankYouForPlaying = SceneManager.Instantiate<ThankYouForPlaying>( aThankYouForPlayingResource, true );
					aThankYouForPlayingResource = null;
				}


				// 最新ステージIDの場合はインクリメントする
				bool isLatestID = false;
				// Clearing the latest unlocked stage unlocks the next ID and marks the win as a
				// first clear, which pays full coins instead of half.
				if( Stages.GetCurrentStageID() == Stages.GetLatestStageID() ) {
					isLatestID = true;
					Stages.SetLatestStageID( Stages.GetCurrentStageID()+1 );
				}

				int aScore = (int)Coin.GetPoolCount();
				// Worked example: a pool of 1000 on a replayed stage gives score 1000 and coin
				// 500. A max combo of 30 out of 60 appearances adds 500*0.5 = 250, and 50 of 100
				// hit points left adds another 250, for a total of 1500. Both bonuses scale with
				// coin, not score.
				int aCoin = (int)(Coin.GetPoolCount()/(isLatestID ? 1.0f : 2.0f));
				int aMaxComboBonus	= (int)(aCoin * ((float)ComboCounter.GetMaxComboCount() / (float)GetStageController().GetMaxAppearanceCount()));
				int aHitpointBonus = (int)(aCoin * ( s_HitPoint / Tower.GetHitPoint()));

				int aAllScore		= aScore +  aMaxComboBonus + aHitpointBonus;

				Stage aCurrentStage = Stages.GetStage( Stages.GetCurrentStageID() );
				// The rank is computed on every win but stored on the stage only with a new high
				// score.
				sInstance.mScoreRank = Stages.CalcScoreRank( aCurrentStage, aAllScore );

				if( aCurrentStage.GetHighScores() < aAllScore ) {
					sInstance.mIsNewRecord = true;
					aCurrentStage.SetHighScores( aAllScore );
					aCurrentStage.SetScoreRank( sInstance.mScoreRank );
				}

				sInstance.mScore		= aScore;
				sInstance.mAcquiredCoin = aCoin;
				sInstance.mMaxComboBonus= aMaxComboBonus;
				sInstance.mHitPointBonus= aHitpointBonus;
				sInstance.mTotalScore	= aAllScore;  

				// コインの集計
				Coin.Add( aCoin );
				// The pool is cleared once its coins are banked, so they are not counted again.
				Coin.InitPoolCount();

				// ここで何かしらの集計をおこなってdatに保存
				GameData.Save( true );

				// 勝利音楽
				SoundManager.Play( SE.BATTLE_WIN );
			} else {
				Coin.InitPoolCount();
				sInstance.mAcquiredCoin	= 0;
				sInstance.mMaxComboBonus= 0;
				sInstance.mHitPointBonus= 0;
				sInstance.mTotalScore	= 0;
			}
		}
		// カメラ位置初期化
		CameraController.GetInstance().Zoom( CameraZoomDefault(), 0 );
		// The camera goes back to its default zoom, position and 13-degree tilt with near-instant
		// tweens.
		CameraController.GetInstance().TweenMoveTo( new Vector3( 0.0f, 0.0f, 0.0f ), 0.001f, 0, iTween.EaseType.linear );
		CameraController.GetInstance().TweenRotateTo( new Vector3( 13.0f, 0.0f, 0.0f ), 0.001f, 0, iTween.EaseType.linear );
		sInstance.mBattleMenu.Terminate( sInstance.gameObject );
	}
	
	/// <summary>
	/// When Menu_Battle finishes dismissing after the battle has ended, time runs normally again
	/// and the win or lose result menu is booted. A tutorial opens no result menu because Settled
	/// already requested the briefing scene.
	/// </summary>
	void OnDismissFinish( ELEZ_Menu iMenu )
	{
		if( !IsBattle() && iMenu.name == "Menu_Battle" ) {
			// 時間の流れるスピードを初期化
			Time.timeScale	= 1.0f;

			// チュートリアル中だったら終了後、ブリーフィングへ
			if( IsTutorial() ) {
				return;
			}

			// 決着がついていたらリザルト画面へ
			if( IsVictory() ) {
				m_ResultMenu = UI_Manager.GetMenu<ELEZ_Menu>( "Menu_Result_Win", true );
				UI_Manager.BootMenu( gameObject, "Menu_Result_Win" );
			} else {
				m_ResultMenu = UI_Manager.GetMenu<ELEZ_Menu>( "Menu_Result_Lose", true );
				UI_Manager.BootMenu( gameObject, "Menu_Result_Lose" );
			}
		}
	}



	/// <summary>
	/// 準備
	/// </summary>
	public YieldInstruction Prepare()
	{
		// Returns the coroutine so a caller can yield until every battle object is loaded; Begin
		// uses objects it creates.
		return StartCoroutine( PrepareProcess() );
	}


	/// <summary>
	/// 終了
	/// </summary>
	public YieldInstruction Finish()
	{
		// Like Prepare, returns the teardown coroutine to yield on.
		return StartCoroutine( TerminateProcess() );
	}


	/// <summary>
	/// 開始
	/// </summary>
	public void Begin()
	{
		// Hit points start at the tower's value and the coin pool at zero before the stage starts,
		// since Settled scores from both.
		s_HitPoint = Tower.GetHitPoint();
		Coin.SetPoolCount( 0.0f );
		mStageController.SetStart( true );
		mIsBattle = true;

		if( IsTutorial() ) {
			// チュートリアルの開始
			mTutorial.Boot();
		} else {
			// バトル開始エフェクト表示
			Transform effect = UI_Manager.CreateUI<Transform>( mBattleMenu.transform, "Effect_BattleStart" );
			UI_Manager.ResolutionAdjustment();
			Destroy( effect.gameObject, 3.0f );

			SoundManager.Play( SE.BATTLE_START );
		}
	}


	/// <summary>
	/// 決着がついたかを取得
	/// </summary>
	public static bool IsVictory()
	{
		return sIsVictory;
	}


	/// <summary>
	/// マップを取得
	/// </summary>
	public static Map GetMap()
	{
		return sInstance != null ? sInstance.mMap : null;
	}


	/// <summary>
	/// バトルメニューを取得
	/// </summary>
	public static Menu_Battle GetBattleMenu()
	{
		return sInstance != null ? sInstance.mBattleMenu : null;
	}
	

	/// <summary>
	/// アタッカーを取得
	/// </summary>
	public static Attacker GetAttacker()
	{
		return sInstance != null ? sInstance.mAttacker : null;
	}
	

	/// <summary>
	/// ドラゴンパーティを取得
	/// </summary>
	public static DragonParty GetDragonParty()
	{
		return sInstance != null ? sInstance.mDragonParty : null;
	}
 

	/// <summary>
	/// ステージ管理クラスを取得
	/// </summary>
	public static StageController GetStageController()
	{
		return sInstance != null ? sInstance.mStageController : null;
	}

	public static ThankYouForPlaying GetThankYouForPlaying()
	{
		return sInstance != null ? sInstance.mThankYouForPlaying : null;
	}


	/// <summary>
	/// スコアを取得
	/// </summary>
	public static int GetScore()
	{
		return sInstance != null ? sInstance.mScore : 0;
	}


	/// <summary>
	/// 獲得したメダル量
	/// </summary>
	public static int GetAcquiredCoin()
	{
		return sInstance != null ? sInstance.mAcquiredCoin : 0;
	}
	

	/// <summary>
	/// 最大コンボ数ボーナス
	/// </summary>
	public static int GetMaxComboBonus()
	{
		return sInstance != null ? sInstance.mMaxComboBonus : 0;
	}


	/// <summary>
	/// 残りHPボーナス
	/// </summary>
	public static int GetHitpointBonus()
	{
		return sInstance != null ? sInstance.mHitPointBonus : 0;
	}


	/// <summary>
	/// 合計Score
	/// </summary>
	public static int GetTotalScore()
	{
		return sInstance != null ? sInstance.mTotalScore : 0;
	}


	/// <summary>
	/// 戦闘中かを取得
	/// </summary>
	public static bool IsBattle()
	{
		return sInstance != null ? sInstance.mIsBattle : false;
	}


	/// <summary>
	/// 一時停止中か
	/// </summary>
	public static bool IsPause()
	{
		return sInstance != null ? sInstance.mIsPause : false;
	}


	/// <summary>
	/// 新記録か？
	/// </summary>
	public static bool IsNewRecord()
	{
		return sInstance != null ? sInstance.mIsNewRecord : false;
	}


	/// <summary>
	/// 敵がポーズ中か
	/// </summary>
	public static bool IsPauseEnemy()
	{
		return sInstance != null ? sInstance.mIsPauseEnemy : false;
	}


	/// <summary>
	/// チュートリアルか
	/// </summary>
	public static bool IsTutorial()
	{
		// Tutorial mode means exactly that PrepareProcess created a tutorial object, which it does
		// only while BattleTutorial is not finished.
		return sInstance != null && sInstance.mTutorial != null;
	}


	/// <summary>
	/// 敵の一時停止を設定
	/// </summary>
	/// <param name="iPause">If set to <c>true</c> i pause.</param>
	public static void SetPauseEnemy( bool iPause )
	{
		if( sInstance != null ) {
			sInstance.mIsPauseEnemy = iPause;
		}
	}


	/// <summary>
	/// Hpを取得
	/// </summary>
	public static float GetHitPoint()
	{
		return s_HitPoint;
	}


	/// <summary>
	/// HPを加算
	/// </summary>
	public static void AddHitPoint( float iValue )
	{
		// Damage flashes the battle menu red and shakes the camera only when no quake offset is
		// active, so hits do not stack shakes. Hit points are not clamped and may go below zero;
		// Update treats 0 or less as a loss.
		if( iValue < 0 ) {
			if( CameraController.GetInstance().GetQuakeOffset().magnitude <= 0 ) {
				CameraController.GetInstance().Quake( QuakeType.SINE, Vector3.up * 0.1f, 0.28f );
			}
			GetBattleMenu().RedFlash();
			SoundManager.Play( SE.TOWER_DAMAGE );
		}

		s_HitPoint += iValue;
	}


	/// <summary>
	/// エネミーを手前リストへ追加
	/// </summary>
	public static void SetEnemyNearList( EnemyController iEnemy )
	{
		// No duplicate check; this needs an instance whose PrepareProcess has already created the
		// list.
		sInstance.mNearSideEnemy.Add( iEnemy );
	}


	/// <summary>
	/// バトル停止
	/// </summary>
	public static void Pause()
	{
		// Pause and Resume do nothing when already in the requested state; pausing broadcasts
		// SetPause and stops time with timeScale 0.
		if( IsPause() ) { return; }

		SceneManager.Broadcast( "SetPause", true );

		sInstance.mIsPause	= true;

		Time.timeScale	= 0.0f;
	}

	
	/// <summary>
	/// バトル再開
	/// </summary>
	public static void Resume()
	{
		if( !IsPause() ) { return; }

		Time.timeScale	= 1.0f;
		SceneManager.Broadcast( "SetPause", false );

		sInstance.mIsPause	= false;

	}


	/// <summary>
	/// リスタート
	/// </summary>
	public static void Restart()
	{
		// Resuming first restores timeScale to 1 before the battle scene is reloaded.
		Resume();
		
		// バトルを再ロード
		SceneManager.RequestScene( Game.Scene.BATTLE, true );
	}


	/// <summary>
	/// 抜ける
	/// </summary>
	public static void Exit()
	{
		Resume();
		
		// ブリーフィング画面へ
		SceneManager.RequestScene( Game.Scene.BRIEFING, false );
	}
	#endregion


	#region Inside Function
	/// <summary>
	/// 準備
	/// </summary>
	private IEnumerator PrepareProcess()
	{
		// Each step yields null so loading is spread across frames.
		mThankYouForPlaying = null;	
		mNearSideEnemy = new List<EnemyController>();

		if( !BattleTutorial.IsFinish() ) {
			// The tutorial stage ID is set before the camera setup and the stage lookup below, so
			// both use the tutorial stage.
			Stages.SetTutorialID();

			Transform aResource_Tutorial = PrepareResource( "Objects/BattleTutorial" );
			yield return null;
			mTutorial = PrepareInstance<BattleTutorial>( aResource_Tutorial );
			yield return null;
		}

		CameraController aCamera = CameraController.GetInstance();
		if( aCamera != null ) {
			// カメラ位置初期化
			CameraController.GetInstance().Zoom( CameraZoomDefault(), 0 );
			aCamera.GetComponentInChildren<Camera>().fieldOfView = 60.0f;
			aCamera.GetTrace().localPosition = Vector3.zero;
			aCamera.SetTraceOffset( new Vector3( 0.0f, 1.8f, -10.0f ) );
			aCamera.SetAxisRotation( new Vector3( 13.0f, 0.0f, 0.0f ) );
		}

		// バトルメニュー
		mBattleMenu = UI_Manager.GetMenu<Menu_Battle>( "Menu_Battle", true );
		yield return null;
		UI_Manager.BootMenu( gameObject, "Menu_Battle" );
		yield return null;
		
		// マップ
		string aPath		= string.Format ("Map/{0}", "Map");
		Transform aResource	= ResourceManager.Load<Transform>( aPath );
		mMap				= SceneManager.Instantiate<Transform>( aResource ).GetComponent<Map>();
		yield return null;
		
		// EnemyPool
		aPath				= string.Format ("Objects/{0}", "EnemyPool");
		aResource			= ResourceManager.Load<Transform>( aPath );
		SceneManager.Instantiate( aResource );
		yield return null;
	
		// ドラゴンパーティ
		aPath	= string.Format ("Objects/{0}", "DragonParty");
		DragonParty aPartyResource = ResourceManager.Load<DragonParty>( aPath );
		mDragonParty	= SceneManager.Instantiate( aPartyResource );
		aPartyResource	= null;
		yield return null;
		
		// 配置したいドラゴンをここで
		GetDragonParty().PlaceDragon( 1, 2 );
		yield return null;
		
		GetDragonParty().PlaceDragon( 2, 3 );
		yield return null;
	
		// The third placement's return value becomes the active dragon.
		GetDragonParty().SetActiveDragon( GetDragonParty().PlaceDragon( 0, 1 ), true );
		yield return null;
		
		// アタッカー
		aPath	= string.Format ("Objects/{0}", "Attacker");
		Attacker aAttackerResource	= ResourceManager.Load<Attacker>( aPath );
		mAttacker	= SceneManager.Instantiate( aAttackerResource );
		aAttackerResource = null;
		yield return null;
		
		// ステージ管理
		aPath	= string.Format ("Objects/{0}", "StageController");
		StageController aStageControllerResource = ResourceManager.Load<StageController>( aPath );
		mStageController	= SceneManager.Instantiate( aStageControllerResource );
		aStageControllerResource = null;

		Stage aStage = Stages.GetStage( Stages.GetCurrentStageID() );
		mStageController.SetParam( aStage );
		yield return null;
		
		// コンボカウンター
		aPath	= string.Format ("Objects/{0}", "ComboCounter");
		ComboCounter aComboCounterResource = ResourceManager.Load<ComboCounter>( aPath );
		SceneManager.Instantiate( aComboCounterResource );
		// Needs the stage controller parameters set just above; Settled divides the max combo by
		// this same count.
		ComboCounter.SetMaxAppearanceCount( mStageController.GetMaxAppearanceCount() );
		aComboCounterResource = null;
		yield return null;


		aPath	= string.Format ("Objects/{0}", "EarthSpikeController");
		EarthSpikeController aEarthSpikeControllerResource = ResourceManager.Load<EarthSpikeController>( aPath );
		m_EarthSpikeController = SceneManager.Instantiate( aEarthSpikeControllerResource );
		aEarthSpikeControllerResource = null;
		m_EarthSpikeController.SetParam();
		yield return null;
		
		// リソースのチェック
		aResource = null;

		// チュートリアルの準備
		if( IsTutorial() ) {
			// Tutorial preparation runs only after all battle objects exist.
			yield return mTutorial.Prepare();
		}

		// Resources.UnloadUnusedAssets frees assets no longer referenced now that loading is done.
		yield return Resources.UnloadUnusedAssets();
	}


	/// <summary>
	/// 終了
	/// </summary>
	private IEnumerator TerminateProcess()
	{
		// Teardown order is the battle menu, any fever effect with its BGM fade, any leftover
		// result menu, the map, then every menu, with a frame yielded between steps.
		mBattleMenu.Terminate();
		mBattleMenu = null;
		yield return null;

		// フィーバー中だったら演出削除
		if( sInstance.mUIFever != null ) {
			Destroy( sInstance.mUIFever.gameObject );
			// BGMの切替
			SoundManager.CrossFade( BGM.BATTLE, 0.5f );

			yield return null;
		}

		// 残存リザルドメニューがあったら削除
		if( m_ResultMenu != null ) {
			m_ResultMenu.Terminate();
			m_ResultMenu = null;
			yield return null;
		}
			
		TerminateInstance<Map>( ref mMap );
		yield return null;

		yield return null;

		UI_Manager.DestroyMenus();
		yield return null;
	}
	#endregion


	#region Util Function
	/// <summary>
	/// プレハブロード
	/// </summary>
	Transform PrepareResource( string iResourcePath )
	{
		// Loads straight through Resources.Load, unlike the other loads, which go through
		// ResourceManager.
		return (Transform)Resources.Load( iResourcePath, typeof( Transform ) );
	}


	/// <summary>
	/// ゲームロード
	/// </summary>
	T_TYPE PrepareInstance<T_TYPE>( Transform iResource ) where T_TYPE : Component
	{
		// The instance takes the prefab's own local position and rotation.
		Transform aInstance = SceneManager.Instantiate<Transform>( iResource, iResource.localPosition, iResource.localRotation );
		iResource = null;
		return aInstance.GetComponent<T_TYPE>();
	}


	/// <summary>
	/// インスタンス終了
	/// </summary>
	void TerminateInstance<T_TYPE>( ref T_TYPE iInstance ) where T_TYPE : Component
	{
		// Returns early on null, and also clears the caller's reference through ref.
		if( iInstance == null ) { return; }
		
		Destroy( iInstance.gameObject );
		iInstance = null;
	}

	/// <summary>
	/// カメラズーム初期値取得
	/// </summary>
	static float CameraZoomDefault()
	{
		int aStageID = Stages.GetCurrentStageID();

		// The tutorial and stages up to 20 use zoom 1.2, later stages 0; e.g. stage 25 gives 0.
		if( aStageID == Stages.TUTORIAL_ID || aStageID <= 20) {
			return 1.2f;
		}
		return 0;
	}


	/// <summary>
	/// 手前リスト更新
	/// </summary>
	bool EndNearSide( EnemyController iController )
	{
		// Predicate for RemoveAll: it returns true to drop an entry that is destroyed, which
		// Unity's == null reports, or dead.
		if( iController == null ) {
			return true;
		} 

		if( iController.IsDead() ) {
			return true;
		}

		return false;
	}
	#endregion


	#region Event Function
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		if( SceneManager.IsChangeScene() ) { return; }
		if( mStageController == null ) { return; }
		if( !IsBattle() ) { return; }
		if( IsPause() ) { return; }

		// 終了判定
		if( mStageController.IsFinish() && EnemyPool.GetActiveCount() == 0 ) {
			// A win needs the stage finished and no active enemies, and the loss check runs only
			// when that fails. After Settled, mIsBattle is false, so later frames stop at the
			// guard, though the rest of this frame still runs.
			Settled( true );
		} else if( s_HitPoint <= 0 ) {
			Settled( false );
		}

		// 更新
		if( ComboCounter.IsFever() != mIsFever ) {
			// Fever work runs only when the combo counter's fever flag changes. The old effect is
			// removed, a new one and the fever BGM come when fever starts, and the dragons' idle
			// animation is refreshed either way.
			mIsFever = ComboCounter.IsFever();

			// フィーバー中だったら演出削除
			if( mUIFever != null ) {
				Destroy( mUIFever.gameObject );
				// BGMの切替
				SoundManager.CrossFade( BGM.BATTLE, 0.8f );
			}

			// フィーバーのチェック
			if( mIsFever ) {
				mUIFever	= UI_Manager.CreateUI( "Effect_Fever" );

				// BGMの切替
				SoundManager.CrossFade( BGM.FEVER, 0.8f );
			}

			// ドラゴンの状態を切り替える
			mDragonParty.UpdateIdlingAnim();
		}

		
		// 手前リストを参照してズーム位置変更
		bool isDefaultZoom = ( CameraController.GetInstance().GetZoom().magnitude == CameraZoomDefault() );

		// Exact float comparison: zooming in to 3.8 starts only from exactly the default zoom, and
		// zooming back starts whenever the zoom exceeds the default.
		if( 0 < mNearSideEnemy.Count ) {
			if( isDefaultZoom ) {
				CameraController.GetInstance().Zoom( 3.8f, 5.0f );
				CameraController.GetInstance().TweenMoveTo( new Vector3( 0.0f, 2.0f, 0.0f ), 0.3f, 0, iTween.EaseType.linear );
				CameraController.GetInstance().TweenRotateTo( new Vector3( 23.0f, 0.0f, 0.0f ), 0.3f, 0, iTween.EaseType.linear );
			}
		} else {		
			if( CameraController.GetInstance().GetZoom().magnitude > CameraZoomDefault() ) {
				CameraController.GetInstance().Zoom( CameraZoomDefault(), 7.0f );
				CameraController.GetInstance().TweenMoveTo( new Vector3( 0.0f, 0.0f, 0.0f ), 0.3f, 0, iTween.EaseType.linear );
				CameraController.GetInstance().TweenRotateTo( new Vector3( 13.0f, 0.0f, 0.0f ), 0.3f, 0, iTween.EaseType.linear );
			}
		}
		// Pruning comes after the zoom decision, so an enemy that died this frame still holds the
		// zoom during this frame.
		mNearSideEnemy.RemoveAll( EndNearSide );
	}


	/// <summary>
	/// 目覚め
	/// </summary>
	void Awake()
	{
		// s_HitPoint is static, so each new instance resets it here; the near-side list stays null
		// until PrepareProcess.
		s_HitPoint				= 0.0f;
		mAcquiredCoin			= 0;
		mScore					= 0;

		mBattleMenu				= null;
		m_ResultMenu			= null;

		mStageController		= null;
		
		mIsBattle				= false;
		mIsPause				= false;
		mIsFever				= false;
		mIsNewRecord			= false;

		mNearSideEnemy			= null;
	}
	#endregion
}
