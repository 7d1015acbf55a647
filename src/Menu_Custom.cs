/*
 * Runs the customization hub. Boot swings the camera to a fixed view, shows the gimmick on/off
 * switch only once the EarthSpike custom rank is above zero, and redraws the Off button.
 * OnButtonPressed sends Back to the stage select menu and sends a dragon, tower or gimmick choice
 * to Menu_CustomDetail, which is configured before it boots. The switch group calls
 * EarthSpike.SetActive. The mIsInAction flag is held for the length of Boot and raised again when
 * a menu change starts, so later presses are dropped.
 */
using UnityEngine;

/// <summary>
/// カスタムメニュー。
/// </summary>
public class Menu_Custom : ELEZ_Menu
{
	/// <summary>
	/// ギミックスイッチのラベル。
	/// </summary>
	public SpriteText GimmickSwitchLabel;

	/// <summary>
	/// 有効にするボタン。
	/// </summary>
	public ELEZ_Button GimmickSwitchOn;

	/// <summary>
	/// 無効にするボタン。
	/// </summary>
	public ELEZ_Button GimmickSwitchOff;

	/// <summary>
	/// 動作中フラグ。
	/// </summary>
	private bool mIsInAction;

	/// <summary>
	/// カメラのポジション。
	/// </summary>
	private readonly Vector3 CAMERA_POSITION = new Vector3(-10.0f, 3.0f, 14.0f);

	/// <summary>
	/// カメラのローテーション。
	/// </summary>
	private readonly Vector3 CAMERA_ROTATION = new Vector3(26.0f, 144.0f, 0.0f);

	/// <summary>
	/// 起動。
	/// </summary>
	/// <param name="iResumeObject">メニュー入力待ち状態へ復帰させるオブジェクト</param>
	public override void Boot(GameObject iResumeObject)
	{
		// Held true while Boot runs and cleared at its end, so a press arriving during the boot is
		// dropped by OnButtonPressed.
		mIsInAction = true;
		base.Boot(iResumeObject);

		// カメラの位置と方向を変更する。
		CameraController aCamera = CameraController.GetInstance();
		if (aCamera != null)
		{
			aCamera.GetComponentInChildren<Camera>().fieldOfView = 60.0f;
			aCamera.SetTraceOffset(Vector3.zero);
			aCamera.Zoom(0.0f, 0.0f);
			aCamera.TweenMoveOffset(CAMERA_POSITION, CAMERA_ROTATION);
		}

		// ギミックの無効スイッチ
		GimmickSwitchLabel.Hide(EarthSpike.GetCurrentCustomRank() == 0);
		// A rank of zero hides the label and both switch buttons, and UpdateStatus below only acts
		// when the rank is positive, so a locked gimmick shows no switch at all.
		GimmickSwitchOn.SetHide(EarthSpike.GetCurrentCustomRank() == 0);
		GimmickSwitchOff.SetHide(EarthSpike.GetCurrentCustomRank() == 0);

		// アニメーション
		MAP_BackGrrunod.PlayAnimation("idlemaster");

		UpdateStatus();
		mIsInAction = false;
	}

	/// <summary>
	/// ステージ選択メニューへ移行。
	/// </summary>
	public void GoToStageSelect()
	{
		UI_Manager.BootMenu(null, "Menu_StageSelect");
		Terminate();
	}

	/// <summary>
	/// ボタンが押下された時の処理。
	/// </summary>
	/// <param name="iButton">押下されたボタン</param>
	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		// チュートリアル用ダイアログ表示中は操作を受け付けない
		if (!BriefingTutorial.IsFinish())
		{
			return;
		}

		// Navigation branches set this flag and never clear it here; only a fresh Boot clears it
		// again.
		if (mIsInAction)
		{
			return;
		}

		// 戻る
		if (iButton.name == "Back")
		{
			mIsInAction = true;
			GoToStageSelect();
		}

		// グループ
		ELEZ_ButtonGroup aGroup = iButton as ELEZ_ButtonGroup;
		if (aGroup != null)
		{
			if (aGroup.name == "Dragons")
			{
				mIsInAction = true;
				ELEZ_ButtonAction aCaller = aGroup.GetCaller();
				// Caller names are read as "Dragon_" followed by a number: "Dragon_3" gives the ID
				// 3. A name whose remainder does not parse opens no detail menu.
				string aID = aCaller.name.Substring("Dragon_".Length);
				int aDragonID = 0;
				if (int.TryParse(aID, out aDragonID))
				{
					// The type and the ID must be set on the detail menu before BootMenu, because
					// its Boot and BringIn read them to aim the camera and fill the panel.
					Menu_CustomDetail aMenu = UI_Manager.GetMenu<Menu_CustomDetail>("Menu_CustomDetail", true);
					aMenu.SetCustomType(Menu_CustomDetail.CUSTOM_TYPE.DRAGON);
					aMenu.SetDragonID(aDragonID);
					SoundManager.Play(SE.BUTTON);
					Terminate();
					UI_Manager.BootMenu(null, "Menu_CustomDetail");
					// UIレイアウトの解像度差吸収。
					UI_Manager.ResolutionAdjustment();
				}
			}

			if (aGroup.name == "GimmickSwitch")
			{
				ELEZ_ButtonAction aCaller = aGroup.GetCaller();
				if (aCaller.name == "On")
				{
					EarthSpike.SetActive(true);
				}
				if (aCaller.name == "Off")
				{
					EarthSpike.SetActive(false);
				}
				SoundManager.Play(SE.BUTTON);
				UpdateStatus();
			}
			// Every group press returns here, so grouped buttons never reach the base handler.
			return;
		}

		// 宝箱
		if (iButton.name == "Tower")
		{
			mIsInAction = true;
			Menu_CustomDetail aMenu = UI_Manager.GetMenu<Menu_CustomDetail>("Menu_CustomDetail", true);
			aMenu.SetCustomType(Menu_CustomDetail.CUSTOM_TYPE.TOWER);
			UI_Manager.BootMenu(null, "Menu_CustomDetail");
			SoundManager.Play(SE.BUTTON);
			Terminate();
		}

		// 仕掛け
		if (iButton.name == "Gimmick")
		{
			mIsInAction = true;
			Menu_CustomDetail aMenu = UI_Manager.GetMenu<Menu_CustomDetail>("Menu_CustomDetail", true);
			aMenu.SetCustomType(Menu_CustomDetail.CUSTOM_TYPE.GIMMICK);
			UI_Manager.BootMenu(null, "Menu_CustomDetail");
			SoundManager.Play(SE.BUTTON);
			Terminate();
		}

		// Back, Tower and Gimmick presses also reach the base handler after their own steps.
		base.OnButtonPressed(iButton);
	}

	/// <summary>
	/// スタータス表示を更新する。
	/// </summary>
	private void UpdateStatus()
	{
		if (EarthSpike.GetCurrentCustomRank() > 0)
		{
			// The Off button is hidden while the gimmick is inactive and shown while it is active.
			GimmickSwitchOff.SetHide(!EarthSpike.IsActive());
		}
	}
}
