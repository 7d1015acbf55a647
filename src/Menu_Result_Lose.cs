/*
 * Plays the defeat sequence in steps counted by mStep. BringIn runs step 0, which plays the lose
 * sound and breaks up the tower. Update then runs step 1, which creates the lose effect, and step
 * 2, which shows the Retry and Menu buttons. Each of these waits until the map reports no tower
 * animation playing. Boot hides both buttons so they cannot be pressed before the sequence ends.
 */
using UnityEngine;

public class Menu_Result_Lose : ELEZ_Menu
{
	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// Begin:

	public ELEZ_Button Retry;

	public ELEZ_Button Menu;

	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// End:

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// Begin:

	private int mStep;

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// End:


	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// Begin:

	public override void Boot(GameObject iResumeObject)
	{
		base.Boot(iResumeObject);
		this.Retry.SetHide(true);
		// The button's child SpriteText label is hidden separately from the button.
		this.Retry.GetComponentInChildren<SpriteText>().Hide(true);
		this.Menu.SetHide(true);
		this.Menu.GetComponentInChildren<SpriteText>().Hide(true);
	}

	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
		this.ExecuteNextStep();
	}

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		//リトライ
		if (iButton.name == "Retry")
		{
			// Presses other than Retry and Menu are not passed to the base menu.
			BattleManager.Restart();
		}

		//メニューへ戻る
		if (iButton.name == "Menu")
		{
			BattleManager.Exit();
		}
	}

	private void ExecuteNextStep()
	{
		if (this.mStep == 0)
		{
			SoundManager.Play(SE.BATTLE_LOSE);
			BattleManager.GetMap().BreakUpTower();
			++this.mStep;
		}
		else if (this.mStep == 1)
		{
			//effectを生成
			Transform effectLose = UI_Manager.CreateUI("Effect_Lose");
			// The lose effect is parented under this menu.
			SceneManager.SetParent(effectLose, this.transform);
			++this.mStep;
		}
		else if (this.mStep == 2)
		{
			// 999 matches no branch here or in Update, so the sequence stops for good.
			this.mStep = 999;
			this.Retry.SetHide(false);
			this.Retry.GetComponentInChildren<SpriteText>().Hide(false);
			this.Menu.SetHide(false);
			this.Menu.GetComponentInChildren<SpriteText>().Hide(false);
		}
	}

	private void Update()
	{
		// Step 1 waits for the tower animation started by BreakUpTower. Step 2 tests the same
		// condition, so the buttons appear on a later frame once it still holds.
		if (this.mStep == 1 && !BattleManager.GetMap().IsPlayTowerAnimation())
		{
			this.ExecuteNextStep();
			return;
		}
		if (this.mStep == 2 && !BattleManager.GetMap().IsPlayTowerAnimation())
		{
			this.ExecuteNextStep();
			return;
		}

		EL_InputManager.Touch touch;
		if (EL_InputManager.GetTouch(out touch) && touch.phase == TouchPhase.Began)
		{
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Starts the sequence from step 0 for the BringIn call.
		this.mStep = 0;
	}

	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// End:
}
