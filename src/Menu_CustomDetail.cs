/*
 * Shows and performs one upgrade step for a single dragon, the tower or the EarthSpike gimmick.
 * The caller sets the type, and for dragons the ID, first. Boot then aims the camera at that
 * object, and BringIn shows the matching name label and fills the panel through UpdateStatus.
 * Pressing Upgrade opens a yes/no dialog when coins suffice, and on yes OnDialogFinish spends the
 * cost, raises the rank, saves and plays an effect. UpdateStatus reads the custom table entry at
 * current rank + 1 for the values and cost of the next upgrade, and hides the Upgrade button when
 * that entry is missing.
 */
using UnityEngine;

/// <summary>
/// カスタムメニュー詳細。
/// </summary>
public class Menu_CustomDetail : ELEZ_Menu
{
	/// <summary>
	/// 強化ボタン。
	/// </summary>
	public ELEZ_Button Upgrade;

	/// <summary>
	/// 強化費用。
	/// </summary>
	public SpriteText UpgradeCost;

	/// <summary>
	/// 現在レベル。
	/// </summary>
	public SpriteText LevelCurrent;

	/// <summary>
	/// 次レベル。
	/// </summary>
	public SpriteText LevelNext;

	/// <summary>
	/// 説明。
	/// </summary>
	public SpriteText Description;

	/// <summary>
	/// ラベル1
	/// </summary>
	public SpriteText Label_001;

	/// <summary>
	/// ラベル2
	/// </summary>
	public SpriteText Label_002;

	/// <summary>
	/// ラベル3
	/// </summary>
	public SpriteText Label_003;

	/// <summary>
	/// ラベル4
	/// </summary>
	public SpriteText Label_004;

	/// <summary>
	/// 現在値1
	/// </summary>
	public SpriteText CurrentValue_001;

	/// <summary>
	/// 現在値2
	/// </summary>
	public SpriteText CurrentValue_002;

	/// <summary>
	/// 現在値3
	/// </summary>
	public SpriteText CurrentValue_003;

	/// <summary>
	/// 現在値4
	/// </summary>
	public SpriteText CurrentValue_004;

	/// <summary>
	/// 次の値1
	/// </summary>
	public SpriteText NextValue_001;

	/// <summary>
	/// 次の値2
	/// </summary>
	public SpriteText NextValue_002;

	/// <summary>
	/// 次の値3
	/// </summary>
	public SpriteText NextValue_003;

	/// <summary>
	/// 次の値4
	/// </summary>
	public SpriteText NextValue_004;

	/// <summary>
	/// アロー。
	/// </summary>
	public UIButton Arrow;

	/// <summary>
	/// ウィンドウ。
	/// </summary>
	public UIButton Window;

	/// <summary>
	/// 中央位置。
	/// </summary>
	public Transform CenterLocator;

	/// <summary>
	/// 炎の名前ラベル。
	/// </summary>
	public UIButton NameFire;

	/// <summary>
	/// 氷の名前ラベル。
	/// </summary>
	public UIButton NameIce;

	/// <summary>
	/// 酸の名前ラベル。
	/// </summary>
	public UIButton NameAcid;

	/// <summary>
	/// タワーの名前ラベル。
	/// </summary>
	public UIButton NameTower;

	/// <summary>
	/// ギミックの名前ラベル。
	/// </summary>
	public UIButton NameGimmick;

	/// <summary>
	/// カスタム種別。
	/// </summary>
	private CUSTOM_TYPE mCustomType;

	/// <summary>
	/// ドラゴンID。
	/// </summary>
	private int mDragonID;

	/// <summary>
	/// 強化費用。
	/// </summary>
	private int mUpgradeCost;

	/// <summary>
	/// 強化確認中フラグ。
	/// </summary>
	private bool mIsQuestionUpgrade;

	/// <summary>
	/// 強化エフェクト。
	/// </summary>
	private Transform mEffectUpgrade;

	/// <summary>
	/// カスタム種別。
	/// </summary>
	public enum CUSTOM_TYPE
	{
		DRAGON,
		TOWER,
		GIMMICK,
	}

	/// <summary>
	/// カスタム種別を設定する。
	/// </summary>
	/// <param name="iType">カスタム種別</param>
	public void SetCustomType(CUSTOM_TYPE iType)
	{
		// Boot, BringIn, UpdateStatus and ExecuteUpgrade all read this value, so it must be set
		// before the menu boots.
		mCustomType = iType;
	}

	/// <summary>
	/// ドラゴンIDを設定する。
	/// </summary>
	/// <param name="iID">ドラゴンID</param>
	public void SetDragonID(int iID)
	{
		// Used only when the type is DRAGON. It picks the dragon from Dragons and its rate from
		// each DragonCustom entry.
		mDragonID = iID;
	}

	/// <summary>
	/// 起動。
	/// </summary>
	/// <param name="iResumeObject">メニュー入力待ち状態へ復帰させるオブジェクト</param>
	public override void Boot(GameObject iResumeObject)
	{
		base.Boot(iResumeObject);
		// 強化エフェクトを消す。
		if (mEffectUpgrade != null)
		{
			// An upgrade effect left from an earlier visit to this instance is removed when the
			// menu boots again.
			Destroy(mEffectUpgrade.gameObject);
		}

		// カメラの位置と方向を変更する。
		CameraController aCamera = CameraController.GetInstance();
		if (aCamera != null)
		{
			aCamera.GetComponentInChildren<Camera>().fieldOfView = 60.0f;
			// Each dragon element gets its own camera offset with the same rotation, and only x
			// differs: -0.9 for fire, -8.4 for ice and 6.4 for acid.
			if (mCustomType == CUSTOM_TYPE.DRAGON)
			{
				if (Dragons.GetDragon(mDragonID).Element == Dragon.ELEMENT.FIRE)
				{
					aCamera.SetTraceOffset(Vector3.zero);
					aCamera.Zoom(0.0f, 0.0f);
					aCamera.TweenMoveOffset(new Vector3(-0.9f, 0.0f, 8.2f), new Vector3(0.0f, 187.0f, 0.0f));
				}
				if (Dragons.GetDragon(mDragonID).Element == Dragon.ELEMENT.ICE)
				{
					aCamera.SetTraceOffset(Vector3.zero);
					aCamera.Zoom(0.0f, 0.0f);
					aCamera.TweenMoveOffset(new Vector3(-8.4f, 0.0f, 8.2f), new Vector3(0.0f, 187.0f, 0.0f));
				}
				if (Dragons.GetDragon(mDragonID).Element == Dragon.ELEMENT.ACID)
				{
					aCamera.SetTraceOffset(Vector3.zero);
					aCamera.Zoom(0.0f, 0.0f);
					aCamera.TweenMoveOffset(new Vector3(6.4f, 0.0f, 8.2f), new Vector3(0.0f, 187.0f, 0.0f));
				}
			}
			if (mCustomType == CUSTOM_TYPE.TOWER)
			{
				aCamera.SetTraceOffset(Vector3.zero);
				aCamera.Zoom(0.0f, 0.0f);
				aCamera.TweenMoveOffset(new Vector3(-0.3f, -1.5f, 13.2f), new Vector3(10.0f, 186.0f, 0.0f));
			}
			if (mCustomType == CUSTOM_TYPE.GIMMICK)
			{
				aCamera.SetTraceOffset(Vector3.zero);
				aCamera.Zoom(0.0f, 0.0f);
				aCamera.TweenMoveOffset(new Vector3(-9.8f, -1.4f, 11.4f), new Vector3(11.0f, 192.0f, 0.0f));
			}
		}
	}

	/// <summary>
	/// メニュー入力待ち状態に入った時の処理。
	/// </summary>
	/// <param name="iResumeObject">メニュー入力待ち状態へ復帰させるオブジェクト</param>
	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
		// Each input phase starts with no upgrade question pending.
		mIsQuestionUpgrade = false;

		// At most one of the five name labels stays visible: the one whose type, and for dragons
		// whose element, matches.
		NameFire.Hide(!(mCustomType == CUSTOM_TYPE.DRAGON && Dragons.GetDragon(mDragonID).Element == Dragon.ELEMENT.FIRE));
		NameIce.Hide(!(mCustomType == CUSTOM_TYPE.DRAGON && Dragons.GetDragon(mDragonID).Element == Dragon.ELEMENT.ICE));
		NameAcid.Hide(!(mCustomType == CUSTOM_TYPE.DRAGON && Dragons.GetDragon(mDragonID).Element == Dragon.ELEMENT.ACID));
		NameTower.Hide(!(mCustomType == CUSTOM_TYPE.TOWER));
		NameGimmick.Hide(!(mCustomType == CUSTOM_TYPE.GIMMICK));

		UpdateStatus();

		// アニメーション
		MAP_BackGrrunod.PlayAnimation("rotation");

		// ステップイン演出
		ExecuteTween("OnStepIn");
	}

	/// <summary>
	/// ボタンが押下された時の処理。
	/// </summary>
	/// <param name="iButton">押下されたボタン</param>
	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		// 強化
		if (iButton.name == "Upgrade")
		{
			// mUpgradeCost is the cost computed by the most recent UpdateStatus.
			if (Coin.Get() >= mUpgradeCost)
			{
				UI_Manager.BootCommonDialogYesNo(gameObject, GameStrings.GetString("Upgrade_Question"));
				// Set only for the yes/no question, so the OK dialog about missing coins is
				// ignored by OnDialogFinish.
				mIsQuestionUpgrade = true;
			}
			else
			{
				UI_Manager.BootCommonDialogOK(gameObject, GameStrings.GetString("Upgrade_ShortageOfCoin"));
			}
			SoundManager.Play(SE.BUTTON);
			return;
		}
		// 閉じる
		else if (iButton.name == "Close" || iButton.name == "Back")
		{
			// Closing boots Menu_Custom again, whose Boot points the camera back at the overview.
			Terminate();
			ExecuteTween("OnStepOut");
			UI_Manager.BootMenu(null, "Menu_Custom");
			return;
		}

		base.OnButtonPressed(iButton);
	}

	/// <summary>
	/// ダイアログ終了イベントを受信した時の処理。
	/// </summary>
	/// <param name="iDialog">終了したダイアログ</param>
	private void OnDialogFinish(ELEZ_Dialog iDialog)
	{
		if (mIsQuestionUpgrade)
		{
			if (iDialog.GetResult() == UI_Manager.DIALOG_YES)
			{
				// 強化エフェクトを消す。
				if (mEffectUpgrade != null)
				{
					Destroy(mEffectUpgrade.gameObject);
				}

				// Coins are spent, the rank raised and the status redrawn in ExecuteUpgrade;
				// GameData.Save runs only after both.
				Coin.Add(-mUpgradeCost);
				ExecuteUpgrade();
				GameData.Save(true);

				// Kept in mEffectUpgrade and parented to this menu, so the next upgrade or the
				// next Boot destroys it first.
				mEffectUpgrade = UI_Manager.CreateUI("Effect_Upgrade");
				SceneManager.SetParent(mEffectUpgrade, transform);

				// アニメーション
				MAP_BackGrrunod.PlayAnimation("UP");

				SoundManager.Play(SE.UPGRADE);
			}
			// Cleared after either answer, so a later dialog is not taken as an upgrade
			// confirmation.
			mIsQuestionUpgrade = false;
		}
	}

	/// <summary>
	/// 強化を行う。
	/// </summary>
	private void ExecuteUpgrade()
	{
		// Each branch raises the rank by exactly one and then ReflectCustomValue applies the new
		// rank. UpdateStatus then shows the following step: rank 2 becomes 3, and the panel reads
		// the table entry for 4.
		if (mCustomType == CUSTOM_TYPE.DRAGON)
		{
			Dragon aDragon = Dragons.GetDragon(mDragonID);
			aDragon.SetupCustomRank(aDragon.GetCurrentCustomRank() + 1);
			aDragon.ReflectCustomValue();
		}
		if (mCustomType == CUSTOM_TYPE.TOWER)
		{
			Tower.SetupCustomRank(Tower.GetCurrentCustomRank() + 1);
			Tower.ReflectCustomValue();
		}
		if (mCustomType == CUSTOM_TYPE.GIMMICK)
		{
			EarthSpike.SetupCustomRank(EarthSpike.GetCurrentCustomRank() + 1);
			EarthSpike.ReflectCustomValue();
		}
		UpdateStatus();
	}

	/// <summary>
	/// スタータス表示を更新する。
	/// </summary>
	private void UpdateStatus()
	{
		// Everything starts cleared, with the Upgrade button and the arrow hidden. A branch
		// reveals them only after it finds a table entry for the next rank, so an early return at
		// max level leaves them hidden.
		Arrow.Hide(true);
		Upgrade.SetHide(true);
		UpgradeCost.Text = string.Empty;
		LevelNext.Text = string.Empty;
		Description.Text = string.Empty;

		Label_001.Text = string.Empty;
		Label_002.Text = string.Empty;
		Label_003.Text = string.Empty;
		Label_004.Text = string.Empty;

		CurrentValue_001.Text = string.Empty;
		CurrentValue_002.Text = string.Empty;
		CurrentValue_003.Text = string.Empty;
		CurrentValue_004.Text = string.Empty;

		NextValue_001.Text = string.Empty;
		NextValue_002.Text = string.Empty;
		NextValue_003.Text = string.Empty;
		NextValue_004.Text = string.Empty;

		// ドラゴン
		if (mCustomType == CUSTOM_TYPE.DRAGON)
		{
			Dragon aDragon = Dragons.GetDragon(mDragonID);

			Label_001.Text = GameStrings.GetString("Custom_AttackPower");
			CurrentValue_001.Text = aDragon.GetAttackPower().ToString();
			Label_002.Text = GameStrings.GetString("Custom_AttackInterval");
			CurrentValue_002.Text = aDragon.GetAttackInterval().ToString();
			Label_003.Text = GameStrings.GetString("Custom_AttackRange");
			CurrentValue_003.Text = aDragon.GetAttackRange().ToString();
			// Acid and ice dragons use a fourth row for their specialized rate, shown as a
			// percent: a rate of 0.25 reads 25%.
			if (aDragon.Element == Dragon.ELEMENT.ACID)
			{
				Label_004.Text = GameStrings.GetString("Custom_SpecializedRate");
				CurrentValue_004.Text = (aDragon.GetSpecializedRate() * 100.0f).ToString() + "%";
				Description.Text = GameStrings.GetString("Custom_Description_Acid");
			}
			if (aDragon.Element == Dragon.ELEMENT.ICE)
			{
				Label_004.Text = GameStrings.GetString("Custom_SpecializedRate");
				CurrentValue_004.Text = (aDragon.GetSpecializedRate() * 100.0f).ToString() + "%";
				Description.Text = GameStrings.GetString("Custom_Description_Ice");
			}
			// Fire dragons have only three rows, so their window is 64 units shorter and the
			// content is shifted down 30 to stay centred.
			if (aDragon.Element != Dragon.ELEMENT.FIRE)
			{
				Window.SetSize(340.0f, 284.0f);
				CenterLocator.localPosition = Vector3.zero;
			}
			else
			{
				Window.SetSize(340.0f, 220.0f);
				CenterLocator.localPosition = new Vector3(0.0f, -30.0f, 0.0f);
			}

			// The entry at current rank + 1 holds the values and cost that the next upgrade gives.
			// A missing entry, or a missing rate for this dragon, means no upgrade is left.
			int aNextRank = aDragon.GetCurrentCustomRank() + 1;
			DragonCustom aCurrentDragonCustom = DragonCustoms.GetCustom(aNextRank);
			if (aCurrentDragonCustom == null)
			{
				LevelCurrent.Text = "Lv.MAX";
				return;
			}
			DragonCustom.CustomRate aCurrentRate = aCurrentDragonCustom.GetCustomRate(mDragonID);
			if (aCurrentRate == null)
			{
				LevelCurrent.Text = "Lv.MAX";
				return;
			}
			LevelCurrent.Text = "Lv." + aDragon.GetCurrentCustomRank();
			// The entry after that one decides the next-level label. At rank 2, entry 3 gives the
			// values, and LevelNext reads Lv.3 if entry 4 exists, otherwise Lv.MAX.
			DragonCustom aNextDragonCustom = DragonCustoms.GetCustom(aNextRank + 1);
			if (aNextDragonCustom == null)
			{
				LevelNext.Text = "Lv.MAX";
			}
			else
			{
				DragonCustom.CustomRate aNextRate = aNextDragonCustom.GetCustomRate(mDragonID);
				LevelNext.Text = "Lv." + (aNextRate != null ? aNextRank.ToString() : "MAX");
			}
			NextValue_001.Text = aCurrentRate.Power.ToString();
			NextValue_002.Text = aCurrentRate.Interval.ToString();
			NextValue_003.Text = aCurrentRate.Range.ToString();
			if (aDragon.Element != Dragon.ELEMENT.FIRE)
			{
				// Fire dragons leave the fourth next value empty, matching their empty fourth row.
				NextValue_004.Text = (aCurrentRate.SpecializedRate * 100.0f).ToString() + "%";
			}
			mUpgradeCost = aCurrentDragonCustom.GetCustomRate(mDragonID).UpgradeCost;
			Upgrade.SetHide(false);
			Arrow.Hide(false);
			UpgradeCost.Text = mUpgradeCost.ToString();
		}
		// 宝箱
		if (mCustomType == CUSTOM_TYPE.TOWER)
		{
			// The tower has a single hit point row, hence the shortest window and the lowest
			// centre offset.
			Window.SetSize(340.0f, 150.0f);
			Label_001.Text = GameStrings.GetString("Custom_HitPoint");
			CurrentValue_001.Text = Tower.GetHitPoint().ToString();
			CenterLocator.localPosition = new Vector3(0.0f, -70.0f, 0.0f);

			// Same lookup as for dragons: entry rank + 1 gives the next hit points and cost, and
			// entry rank + 2 decides whether the next level shows a number or MAX.
			TowerCustom aCurrentTowerCustom = TowerCustoms.GetCustom(Tower.GetCurrentCustomRank() + 1);
			if (aCurrentTowerCustom == null)
			{
				LevelCurrent.Text = "Lv.MAX";
				return;
			}
			LevelCurrent.Text = "Lv." + Tower.GetCurrentCustomRank();
			TowerCustom aNextTowerCustom = TowerCustoms.GetCustom(Tower.GetCurrentCustomRank() + 2);
			LevelNext.Text = "Lv." + (aNextTowerCustom != null ? (Tower.GetCurrentCustomRank() + 1).ToString() : "MAX");
			NextValue_001.Text = aCurrentTowerCustom.HitPoint.ToString();
			mUpgradeCost = aCurrentTowerCustom.UpgradeCost;
			Upgrade.SetHide(false);
			Arrow.Hide(false);
			UpgradeCost.Text = mUpgradeCost.ToString();
		}
		// 仕掛け
		if (mCustomType == CUSTOM_TYPE.GIMMICK)
		{
			// The gimmick rows are attack power, interval and appearance count, filled from
			// EarthSpike's current values.
			Window.SetSize(340.0f, 220.0f);
			Label_001.Text = GameStrings.GetString("Custom_AttackPower");
			Label_002.Text = GameStrings.GetString("Custom_AttackInterval");
			Label_003.Text = GameStrings.GetString("Custom_AppearanceCount");

			CurrentValue_001.Text = EarthSpike.GetPower().ToString();
			CurrentValue_002.Text = EarthSpike.GetAttackInterval().ToString();
			CurrentValue_003.Text = EarthSpike.GetAttackCount().ToString();
			CenterLocator.localPosition = new Vector3(0.0f, -30.0f, 0.0f);

			// Uses the same rank + 1 and rank + 2 lookups as the tower.
			EarthSpikeCustom aCurrentCustom = EarthSpikeCustoms.GetCustom(EarthSpike.GetCurrentCustomRank() + 1);
			if (aCurrentCustom == null)
			{
				LevelCurrent.Text = "Lv.MAX";
				return;
			}
			LevelCurrent.Text = "Lv." + EarthSpike.GetCurrentCustomRank();
			EarthSpikeCustom aNextCustom = EarthSpikeCustoms.GetCustom(EarthSpike.GetCurrentCustomRank() + 2);
			LevelNext.Text = "Lv." + (aNextCustom != null ? (EarthSpike.GetCurrentCustomRank() + 1).ToString() : "MAX");
			NextValue_001.Text = aCurrentCustom.Power.ToString();
			NextValue_002.Text = aCurrentCustom.Interval.ToString();
			NextValue_003.Text = aCurrentCustom.AttackCount.ToString();
			mUpgradeCost = aCurrentCustom.UpgradeCost;
			Upgrade.SetHide(false);
			Arrow.Hide(false);
			UpgradeCost.Text = mUpgradeCost.ToString();
		}
	}
}
