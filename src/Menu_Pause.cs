/*
 * Pause menu shown during a battle, offering resume, retry and quit. Back and Resume set
 * Time.timeScale back to 1 and close the menu. Retry and QuitGame open a yes/no dialog owned by
 * this object and note which question is pending. OnDialogFinish then acts on the answer.
 * mIsCommit blocks further presses from the first accepted one until the menu closes or the dialog
 * is answered No.
 */
using UnityEngine;

public class Menu_Pause : ELEZ_Menu
{
	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// Begin:

	private bool mIsQuestionRestart;

	/// <summary>
	/// Together with mIsQuestionRestart, this records which question the open dialog is asking.
	/// Both are cleared once the answer is handled.
	/// </summary>
	private bool mIsQuestionQuit;

	/// <summary>
	/// Set by any accepted button. While it is true, OnButtonPressed ignores input, so a second
	/// action can't start.
	/// </summary>
	private bool mIsCommit;

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// End:


	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// Begin:

	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
		this.mIsQuestionRestart = false;
		this.mIsQuestionQuit = false;
		this.mIsCommit = false;
	}

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		if (this.mIsCommit)
		{
			return;
		}

		// Presses are ignored unless BattleManager reports that the battle is paused.
		if (!BattleManager.IsPause())
		{
			return;
		}

		if (iButton.name == "Back")
		{
			this.mIsCommit = true;
			// Returns time to normal speed before the menu closes.
			Time.timeScale = 1.0f;
			this.Terminate();
		}

		//再開
		if (iButton.name == "Resume")
		{
			this.mIsCommit = true;
			Time.timeScale = 1.0f;
			this.Terminate();
		}

		//やり直し
		if (iButton.name == "Retry")
		{
			this.mIsCommit = true;
			UI_Manager.BootCommonDialogYesNo(this.gameObject, GameStrings.GetString("Pause_RestartQuestion"));
			UI_Manager.ResolutionAdjustment();
			this.mIsQuestionRestart = true;
			return;
		}

		//終了
		if (iButton.name == "QuitGame")
		{
			this.mIsCommit = true;
			UI_Manager.BootCommonDialogYesNo(this.gameObject, GameStrings.GetString("Pause_ExitQuestion"));
			UI_Manager.ResolutionAdjustment();
			this.mIsQuestionQuit = true;
			return;
		}

		base.OnButtonPressed(iButton);
	}

	/// <summary>
	/// Handles the end of the yes/no dialog. A Yes restarts or leaves the battle according to the
	/// pending question.
	/// </summary>
	private void OnDialogFinish(ELEZ_Dialog iDialog)
	{
		if (this.mIsQuestionRestart)
		{
			if (iDialog.GetResult() == UI_Manager.DIALOG_YES)
			{
				BattleManager.Restart();
				this.Terminate();
			}
			else
			{
				// On No, clearing mIsCommit makes the pause buttons respond again.
				this.mIsCommit = false;
			}
			this.mIsQuestionRestart = false;
		}
		if (this.mIsQuestionQuit)
		{
			if (iDialog.GetResult() == UI_Manager.DIALOG_YES)
			{
				BattleManager.Exit();
				this.Terminate();
			}
			else
			{
				this.mIsCommit = false;
			}
			this.mIsQuestionQuit = false;
		}
		// Menus are destroyed whatever the answer was.
		UI_Manager.DestroyMenus();
	}

	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// End:
}
