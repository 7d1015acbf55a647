/*
 * Provides a debug panel that pauses the game while it is open. BringIn stores the time scale and
 * sets it to zero, and OnTerminateFinish restores it and asks every status display under
 * UI_Manager to refresh. Buttons change the latest stage, pick and spawn enemies, add or remove
 * coins in an adjustable step, toggle debug flags, reset the save, or settle the current battle.
 * UpdateStatus mirrors all of these values on the panel.
 */
using UnityEngine;

/// <summary>
/// デバッグメニュー。
/// </summary>
public class Menu_Debug : ELEZ_Menu
{
	/// <summary>
	/// 背景。
	/// </summary>
	public Renderer Background;

	/// <summary>
	/// 背景表示。
	/// </summary>
	public SpriteText DebugMenuBG;

	/// <summary>
	/// デバッグ描画。
	/// </summary>
	public SpriteText DebugRender;

	/// <summary>
	/// 全開放。
	/// </summary>
	public SpriteText UnlockAll;

	/// <summary>
	/// バトルデバッグ。
	/// </summary>
	public SpriteText BattleDebug;

	/// <summary>
	/// ステージ。
	/// </summary>
	public SpriteText Stage;

	/// <summary>
	/// エネミーID。
	/// </summary>
	public SpriteText EnemyID;

	/// <summary>
	/// コイン。
	/// </summary>
	public SpriteText Coin;

	/// <summary>
	/// コイン加算量。
	/// </summary>
	public SpriteText CoinAdd;

	/// <summary>
	/// バックアップしていたタイムスケール。
	/// </summary>
	private float m_TimeScaleBackup;

	/// <summary>
	/// エネミーID。
	/// </summary>
	private int m_EnemyID;

	/// <summary>
	/// エネミー生成回数。
	/// </summary>
	private int m_EnemyGenerateCount;

	/// <summary>
	/// コイン加算量。
	/// </summary>
	private static int sCoinAdd = 1;

	#region メニュー

	/// <summary>
	/// メニュー入力待ち状態に入った時の処理。
	/// </summary>
	/// <param name="iResumeObject">メニュー入力待ち状態へ復帰させるオブジェクト</param>
	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);

		// ゲームをポーズ
		m_TimeScaleBackup = Time.timeScale;
		// OnTerminateFinish restores the value saved in m_TimeScaleBackup, so it must run for the
		// game to move again.
		Time.timeScale = 0.0f;

		// エネミー生成回数
		m_EnemyGenerateCount = 0;
		ExecuteTween("OnBlindActive", true);

		UpdateStatus();
	}

	#endregion // メニュー

	#region ボタン

	/// <summary>
	/// ボタンが押下された時の処理。
	/// </summary>
	/// <param name="iButton">押下されたボタン</param>
	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		// エネミーの生成
		if (iButton.name == "GenerateEnemy")
		{
			// Random.Range with int arguments excludes the upper bound, so 5 to 14 enemies are
			// spawned.
			Debug_CreateEnemy(m_EnemyID, Random.Range(5, 15));
			return;
		}

		// グループ
		ELEZ_ButtonGroup aGroup = iButton as ELEZ_ButtonGroup;
		if (aGroup != null)
		{
			if (aGroup.name == "Stage")
			{
				ELEZ_ButtonAction aCaller = aGroup.GetCaller();
				// ステージ進行加算
				if (aCaller.name == "Add")
				{
					int aStageID = Stages.GetLatestStageID() + 1;
					Stages.SetLatestStageID(aStageID);
					UpdateStatus();
				}
				// ステージ進行減算
				else if (aCaller.name == "Sub")
				{
					int aStageID = Stages.GetLatestStageID() - 1;
					// Lowering from stage 1 gives 0, which is pushed back to 1.
					if (aStageID == 0)
					{
						aStageID = 1;
					}
					Stages.SetLatestStageID(aStageID);
					UpdateStatus();
				}
				return;
			}
			if (aGroup.name == "EnemyID")
			{
				ELEZ_ButtonAction aCaller = aGroup.GetCaller();
				// エネミーID加算
				if (aCaller.name == "Add")
				{
					m_EnemyID++;
					// IDs wrap: stepping past the last enemy returns to 1, and stepping below a
					// valid ID jumps to the length of the enemy table.
					if (Enemies.GetEnemy(m_EnemyID) == null)
					{
						m_EnemyID = 1;
					}
					UpdateStatus();
				}
				// エネミーID減算
				else if (aCaller.name == "Sub")
				{
					m_EnemyID--;
					if (Enemies.GetEnemy(m_EnemyID) == null)
					{
						m_EnemyID = Enemies.GetEnemies().Length;
					}
					UpdateStatus();
				}
				// エネミーの生成
				else if (aCaller.name == "GenerateEnemy")
				{
					Debug_CreateEnemy(m_EnemyID, Random.Range(5, 15));
				}
				return;
			}
			if (aGroup.name == "Gold")
			{
				ELEZ_ButtonAction aCaller = aGroup.GetCaller();
				// ゴールド加算
				if (aCaller.name == "Add")
				{
					global::Coin.Add(sCoinAdd);
					UpdateStatus();
				}
				// ゴールド減算
				else if (aCaller.name == "Sub")
				{
					global::Coin.Add(-sCoinAdd);
					UpdateStatus();
				}
				return;
			}
			if (aGroup.name == "GoldAdd")
			{
				ELEZ_ButtonAction aCaller = aGroup.GetCaller();
				int aFigure = 1;
				// aFigure becomes the largest power of ten not above the step, so a step of 300
				// gives 100. It stays 1 for a step of 0 or 1.
				while (sCoinAdd >= aFigure * 10)
				{
					aFigure *= 10;
				}
				// ゴールド加算加算
				if (aCaller.name == "Add")
				{
					// Adds one unit of the leading digit, so 300 becomes 400, capped at 100000000.
					sCoinAdd = Mathf.Min(sCoinAdd + aFigure, 100000000);
					UpdateStatus();
				}
				// ゴールド加算減算
				else if (aCaller.name == "Sub")
				{
					// At an exact power of ten the step drops by the next smaller unit, so 100
					// becomes 90 rather than 0. At 1 the unit becomes 0 and the step stays 1.
					if (aFigure == sCoinAdd)
					{
						aFigure /= 10;
					}
					sCoinAdd = Mathf.Max(sCoinAdd - aFigure, 0);
					UpdateStatus();
				}
				return;
			}
		}

		// ゲーム初期化
		if (iButton.name == "ResetGame")
		{
			GameData.Reset();
			SceneManager.RequestScene(Game.Scene.BRIEFING, true);
			Terminate();
			return;
		}

		// 背景表示
		if (iButton.name == "DebugMenuBG")
		{
			Background.enabled = !Background.enabled;
			UpdateStatus();
			return;
		}

		// デバッグ描画
		if (iButton.name == "DebugRender")
		{
			GameDebug.SetDebugRender(!GameDebug.IsDebugRender());
			UpdateStatus();
			return;
		}

		// 全開放
		if (iButton.name == "UnlockAll")
		{
			GameDebug.SetUnlockAll(!GameDebug.IsUnlockAll());
			UpdateStatus();
			return;
		}

		// 勝利
		if (iButton.name == "Win")
		{
			// Win, Lose and Fever continue into the base handler after their own action.
			BattleManager.Settled(true);
			Terminate();
		}

		// 敗北
		if (iButton.name == "Lose")
		{
			BattleManager.Settled(false);
			Terminate();
		}

		// フィーバー
		if (iButton.name == "Fever")
		{
			ComboCounter.SetFeverSeconds(ComboCounter.GetFeverSeconds() + 10.0f);
		}

		base.OnButtonPressed(iButton);
	}

	#endregion // ボタン

	/// <summary>
	/// スタータス表示を更新する。
	/// </summary>
	private void UpdateStatus()
	{
		EnemyID.Text = m_EnemyID.ToString();
		DebugMenuBG.Text = Background.enabled.ToString();
		DebugRender.Text = GameDebug.IsDebugRender().ToString();
		UnlockAll.Text = GameDebug.IsUnlockAll().ToString();
		Coin.Text = global::Coin.Get().ToString();
		CoinAdd.Text = sCoinAdd.ToString();
		this.Stage.Text = string.Format("{0:000}", Stages.GetLatestStageID());
		BattleDebug.Text = GameDebug.IsBattleDebug().ToString();

		DebugMenuBG.SetColor(Background.enabled ? Color.white : Color.gray);
		DebugRender.SetColor(GameDebug.IsDebugRender() ? Color.white : Color.gray);
		UnlockAll.SetColor(GameDebug.IsUnlockAll() ? Color.white : Color.gray);
		BattleDebug.SetColor(GameDebug.IsBattleDebug() ? Color.white : Color.gray);
	}

	/// <summary>
	/// メニューを閉じる時の処理。
	/// </summary>
	protected override void OnTerminateFinish()
	{
		base.OnTerminateFinish();
		ExecuteTween("OnBlindDeactive", true);

		// ゲームをポーズ解除、元のタイムスケールへ戻す
		Time.timeScale = m_TimeScaleBackup;

		// メニューは複数表示することがあるので
		// スタータスの更新は子階層へ投げる。
		UI_Manager.GetInstance().BroadcastMessage("UpdateStatus", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// デバッグ用のエネミーを生成する。
	/// </summary>
	/// <param name="iEnemyID">エネミーID</param>
	/// <param name="iCount">生成数</param>
	private void Debug_CreateEnemy(int iEnemyID, int iCount)
	{
		// Enemies are placed 0.5 apart around x = 0. For 10 enemies the start is -2.5, and they
		// run from -2.5 to 2.0.
		float aWidth = (iCount * 0.5f / 2.0f) * -1.0f;
		for (int i = 0; i < iCount; i++)
		{
			EnemyController aEnemy = EnemyPool.Pop(iEnemyID);
			// Each batch sits 0.2 further along negative z than the one before, counted by
			// m_EnemyGenerateCount.
			aEnemy.transform.localPosition = new Vector3(aWidth + i * 0.5f, 0.05f, -8.0f + -0.2f * m_EnemyGenerateCount);
			aEnemy.transform.localRotation = Quaternion.identity;
			aEnemy.gameObject.SetActiveRecursively(true);
			aEnemy.ChangeFSMState(ENEMY_STATE.WALK);
			aEnemy = null;
		}
		m_EnemyGenerateCount++;
	}
	
	protected override void Awake()
	{
		// m_EnemyID starts at 1 here in Awake rather than in BringIn, so reopening this instance
		// keeps the chosen ID.
		base.Awake();
		
		// 初期エネミーID
		m_EnemyID = 1;
	}
}
