/*
 * Scripts the in-battle tutorial as one long coroutine that alternates between freezing the battle
 * and letting parts of it run. Prepare freezes the attacker, stage, enemies and dragon party and
 * disables the menu buttons. Boot then starts MainProcess, which shows messages in a fixed order,
 * places helper arrows and characters on menu anchors, and waits on game state such as enemy
 * counts, time scale or the active dragon's element before moving on. The static finish flag is
 * set only when the script completes, and once it is true both methods do nothing.
 */
using System.Collections;
using UnityEngine;

public class BattleTutorial : MonoBehaviour
{
	/// <summary>
	/// The running index is padded to three digits, so index 7 gives the key "TutorialMessage_007".
	/// </summary>
	const string MESSAGE_FORMAT = "TutorialMessage_{0:000}";

	#region Static properties.
	/// <summary>
	/// Static, so it outlives this component; once MainProcess sets it, later battles skip
	/// Prepare's pausing and the whole script.
	/// </summary>
	static bool sIsFinish = false;
	#endregion

	/// <summary>
	/// Finish状態の変更を行います。
	/// </summary>
	/// <param name="iIsFinish">Is finish.</param>
	public static void SetFinish(bool iIsFinish)
	{
		sIsFinish = iIsFinish;
	}

	/// <summary>
	/// チュートリアルが終了しているかを取得します。
	/// </summary>
	/// <returns><c>true</c>, if complete was ised, <c>false</c> otherwise.</returns>
	public static bool IsFinish()
	{
		return sIsFinish;
	}

	#region Fields.
	/// <summary>
	/// Each NextMessage call consumes one number, so MainProcess shows keys 000 through 030 in call
	/// order, and adding or removing a call shifts every later message.
	/// </summary>
	int mMessageIndex = 0;
	#endregion

	#region Instance methods.
	/// <summary>
	/// 準備をします。
	/// </summary>
	public YieldInstruction Prepare()
	{
		// Returns the coroutine so the caller can yield on it and boot the tutorial only after
		// everything is paused.
		return StartCoroutine(PrepareProcess());
	}

	/// <summary>
	/// チュートリアルを起動します。
	/// </summary>
	public void Boot()
	{
		StartCoroutine(MainProcess());
	}
	#endregion

	#region Private methods.
	IEnumerator PrepareProcess()
	{
		if(!IsFinish())
		{
			// Skipped when the tutorial is finished, which leaves the battle running normally.
			BattleManager.GetAttacker().SetPause(true);
			BattleManager.GetStageController().SetPause(true);
			BattleManager.SetPauseEnemy(true);
			EL_Singleton<DragonParty>.GetInstance().SetPause(true);

			var aBattleMenu = BattleManager.GetBattleMenu();
			aBattleMenu.SetButtonDisabled(true);
		}

		yield return null;
	}

	/// <summary>
	/// Lets only the stage and enemies run for the given seconds and then freezes them again; the
	/// attacker and dragon party keep whatever pause state they had.
	/// </summary>
	IEnumerator SetupEnemy(float iSeconds)
	{
		var aStageController = BattleManager.GetStageController();

		BattleManager.SetPauseEnemy(false);
		aStageController.SetPause(false);

		yield return new WaitForSeconds(iSeconds);

		aStageController.SetPause(true);
		BattleManager.SetPauseEnemy(true);
	}

	IEnumerator MainProcess()
	{
		var aBattleMenu = BattleManager.GetBattleMenu();
		var aStageController = BattleManager.GetStageController();
		var aAttacker = BattleManager.GetAttacker();

		if (!IsFinish())
		{
			UI_Manager.StartLoadingUI();
			// Enemies advance for nine seconds behind the loading screen, so the field is
			// populated before the first message.
			yield return StartCoroutine(SetupEnemy(9.0f));
			UI_Manager.FinishLoadingUI();

			var aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aBattleMenu.Anchor_BR);
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();

			var aArrow = CreateArrow(new Vector3(60f, 34f, -55f), new Vector3(0, 0, 300), aBattleMenu.Anchor_CC);
			yield return NextMessage();
			// The 0.1 s delay keeps the arrow briefly after the dialog closes; every arrow and
			// helper is removed this way once its messages are done.
			Destroy(aArrow, 0.1f);

			yield return NextMessage();
			aArrow = CreateArrow(new Vector3(-200f, -60f, -55f), new Vector3(0, 0, 140), aBattleMenu.Anchor_TR);
			yield return NextMessage();
			Destroy(aArrow, 0.1f);
			yield return NextMessage();
			Destroy(aBits, 0.1f);

			BattleManager.SetPauseEnemy(false);
			aStageController.SetPause(false);
			yield return new WaitForSeconds(11f);
			aStageController.SetPause(true);
			BattleManager.SetPauseEnemy(true);

			// Snapshot of living enemies; below, only the attacker is unpaused, and the script
			// resumes once at least one enemy is gone, for example when 5 active drops to 4.
			var aEnemyCount = EnemyPool.GetActiveCount();
			aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aBattleMenu.Anchor_BR);
			yield return NextMessage();
			yield return NextMessage();
			Destroy(aBits, 0.1f);

			aAttacker.SetPause(false);
			while(EnemyPool.GetActiveCount() >= aEnemyCount)
			{
				yield return null;
			}
			aAttacker.SetPause(true);

			aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aBattleMenu.Anchor_BR);
			yield return NextMessage();

			aArrow = CreateArrow(new Vector3(50f, 30f, -55f), new Vector3(0, 0, 230), aBattleMenu.Anchor_CC);
			yield return NextMessage();
			Destroy(aArrow, 0.1f);

			yield return NextMessage();
			yield return NextMessage();

			aArrow = CreateArrow(new Vector3(110f, 150f, -55f), new Vector3(0, 0, 330), aBattleMenu.Anchor_BL);
			yield return NextMessage();
			Destroy(aArrow, 0.1f);

			aBattleMenu.GetComboCount().ForceView(true);
			aArrow = CreateArrow(new Vector3(-80f, 100f, -55f), new Vector3(0, 0, 0), aBattleMenu.Anchor_BR);
			yield return NextMessage();
			Destroy(aArrow, 0.1f);
			aBattleMenu.GetComboCount().ForceView(false);
			
			aArrow = CreateArrow(new Vector3(-90f, 0f, -55f), new Vector3(0, 0, 90), aBattleMenu.Anchor_CR);
			yield return NextMessage();
			yield return NextMessage();
			Destroy(aArrow, 0.1f);

			aBattleMenu.SetButtonDisabled(false);
			aArrow = CreateArrow(new Vector3(-110f, -80f, -55f), new Vector3(0, 0, 150), aBattleMenu.Anchor_TR);
			yield return NextMessage();
			Destroy(aBits, 0.1f);

			// ボタンが押されているかを確認します。
			while(Time.timeScale <= 1.0f)
			{
				// The buttons are enabled only for this wait, which ends when Time.timeScale rises
				// above 1; they are disabled again right after.
				yield return null;
			}

			aBattleMenu.SetButtonDisabled(true);
			Destroy(aArrow, 0.1f);
			// Unity reports a destroyed object as null, so this waits out the 0.1 s Destroy delay
			// before the battle resumes.
			while(aArrow != null)
			{
				yield return null;
			}

			BattleManager.SetPauseEnemy(false);
			aStageController.SetPause(false);
			yield return new WaitForSeconds(13f);
			aStageController.SetPause(true);
			BattleManager.SetPauseEnemy(true);

			aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aBattleMenu.Anchor_BR);
			aArrow = CreateArrow(new Vector3(-110f, -80f, -55f), new Vector3(0, 0, 150), aBattleMenu.Anchor_TR);
			yield return NextMessage();
			Destroy(aBits, 0.1f);

			aBattleMenu.SetButtonDisabled(false);

			// Opposite of the earlier wait: the script continues only after the time scale is back
			// at 1 or below.
			while(Time.timeScale > 1.0f)
			{
				yield return null;
			}

			Destroy(aArrow, 0.1f);
			while(aArrow != null)
			{
				yield return null;
			}

			aBattleMenu.SetButtonDisabled(true);

			aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aBattleMenu.Anchor_BR);
			yield return NextMessage();
			Destroy(aBits, 0.1f);

			aEnemyCount = EnemyPool.GetActiveCount();
			aAttacker.SetPause(false);
			while(EnemyPool.GetActiveCount() >= aEnemyCount)
			{
				yield return null;
			}
			aAttacker.SetPause(true);

			// Adds 60 seconds of fever and holds it so it cannot run out during the following
			// messages; the hold is released at the end.
			ComboCounter.SetFeverSeconds(ComboCounter.GetFeverSeconds() + 60.0f);
			ComboCounter.SetStayFeverSeconds(true);
			aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aBattleMenu.Anchor_BR);
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			aArrow = CreateArrow(new Vector3(300f, -80f, -55f), new Vector3(0, 0, 310), aBattleMenu.Anchor_TC);
			yield return NextMessage();
			Destroy(aBits, 0.1f);

			EL_Singleton<DragonParty>.GetInstance().SetPause(false);
			// Only the dragon party is unpaused, and the script waits until the active dragon's
			// element is ACID.
			while(EL_Singleton<DragonParty>.GetInstance().GetActiveDragon().GetParam().Element != Dragon.ELEMENT.ACID)
			{
				yield return null;
			}
			EL_Singleton<DragonParty>.GetInstance().SetPause(true);
			Destroy(aArrow, 0.1f);

			aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aBattleMenu.Anchor_BR);
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			Destroy(aBits, 0.1f);

			// Hands every system back to normal play, releases the fever hold and marks the
			// tutorial finished so it does not run again while the flag stays set.
			aAttacker.SetPause(false);
			EL_Singleton<DragonParty>.GetInstance().SetPause(false);
			aStageController.SetPause(false);
			BattleManager.SetPauseEnemy(false);
			aBattleMenu.SetButtonDisabled(false);
			ComboCounter.SetStayFeverSeconds(false);

			SetFinish(true);
		}
	}

	GameObject CreateArrow(Vector3 iPosition, Vector3 iRotation, Transform iParent)
	{
		// The arrow is parented to a menu anchor, so the position is local to that anchor and the
		// Euler Z angle turns it toward a control.
		var aInstance = UI_Manager.CreateUI<Transform>(iParent, "BitsArrow");
		aInstance.transform.localPosition = iPosition;
		aInstance.transform.localRotation = Quaternion.Euler(iRotation);

		return aInstance.gameObject;
	}

	GameObject CreateTutorialBits(Vector3 iPosition, Transform iParent)
	{
		var aInstance = UI_Manager.CreateUI<Transform>(iParent, "TutorialBits");
		aInstance.transform.localPosition = iPosition;
		aInstance.transform.localRotation = Quaternion.identity;

		return aInstance.gameObject;
	}

	YieldInstruction NextMessage()
	{
		// The index is read before it is incremented, so the first call shows index 0.
		var index = mMessageIndex;
		++mMessageIndex;
		return ShowMessage(index);
	}

	YieldInstruction ShowMessage(int iIndex)
	{
		// The key is looked up through GameStrings, so the text comes from that table and not from
		// this code.
		return ShowMessage(GameStrings.GetString(string.Format(MESSAGE_FORMAT, iIndex)));
	}

	YieldInstruction ShowMessage(string iMessage)
	{
		// Returns the coroutine, so yielding on it blocks until the dialog is dismissed.
		return StartCoroutine(ShowMessageProcess(iMessage));
	}

	IEnumerator ShowMessageProcess(string iMessage)
	{
		var aDialog = GetDialog();

		// If a dialog is still open, this waits one frame only, not until it closes.
		if(aDialog.IsBoot())
		{
			yield return null;
		}

		aDialog.Setup(iMessage);
		
		// Boot is retried each frame until the dialog reports it is running, and the second loop
		// then waits for it to close.
		while (!aDialog.IsBoot())
		{
			aDialog.Boot(gameObject);
			yield return null;
		}
		while (aDialog.IsBoot())
		{
			yield return null;
		}
	}

	Dialog_Tutorial GetDialog()
	{
		return UI_Manager.GetMenu<Dialog_Tutorial>("Dialog_Tutorial", true);
	}
	#endregion

	#region Unity standard.
	void Awake()
	{
		// Numbering restarts for each new component.
		mMessageIndex = 0;
	}
	#endregion
}
