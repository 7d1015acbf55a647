/*
 * Runs the briefing tutorial over the stage select menu as one coroutine. On the first run it
 * shows seven messages in two groups, keeping upgrades disabled through the first group and
 * pointing an arrow at the menu until it closes, then marks itself finished and returns to stage
 * select through the custom menu. Once finished, Boot instead shows a single serious-mode message,
 * requests the battle scene and records in PlayerPrefs that the message was shown.
 */
using System.Collections;
using UnityEngine;

public class BriefingTutorial : MonoBehaviour
{
	const string MESSAGE_FORMAT = "BriefingTutorialMessage_{0:000}";

	#region Static properties.
	static bool sIsFinish = false;
	/// <summary>
	/// Read by other code through IsDisabledUpgrade; it is true only while the first four messages
	/// are up.
	/// </summary>
	static bool sIsDisabledUpgrade;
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

	/// <summary>
	/// アップグレードが無効かどうかを取得します。
	/// </summary>
	/// <returns><c>true</c>, if disabled upgrade, <c>false</c> otherwise.</returns>
	public static bool IsDisabledUpgrade()
	{
		return sIsDisabledUpgrade;
	}

	#region Fields.
	/// <summary>
	/// Advances once per NextMessage, so the first run shows keys BriefingTutorialMessage_000 to
	/// _006 in order.
	/// </summary>
	int mMessageIndex = 0;
	#endregion
	
	#region Instance methods.
	/// <summary>
	/// チュートリアルを起動します。
	/// </summary>
	public void Boot()
	{
		StartCoroutine(MainProcess());
	}
	#endregion
	
	#region Private methods.
	IEnumerator MainProcess()
	{
		var aMenuStageSelect = UI_Manager.GetMenu<Menu_StageSelect>("Menu_StageSelect", false);

		if (!IsFinish())
		{
		    sIsDisabledUpgrade = true;
			yield return new WaitForSeconds(1.3f);

			var aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aMenuStageSelect.Anchor_BR);
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			Destroy(aBits, 0.05f);

            // Upgrades are enabled before the arrow appears, and the script then waits until the
            // stage select menu stops reporting that it is booted.
            sIsDisabledUpgrade = false;
			var aArrow = CreateArrow(new Vector3(-180f, 50f, 0.0f), new Vector3(0, 0, 90), aMenuStageSelect.Anchor_BR);
			while(aMenuStageSelect.IsBoot())
			{
				yield return null;
			}
			Destroy(aArrow, 0.1f);

			yield return new WaitForSeconds(1.0f);
			aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aMenuStageSelect.Anchor_BR);
			yield return NextMessage();
			yield return NextMessage();
			yield return NextMessage();
			Destroy(aBits, 0.05f);
			yield return new WaitForSeconds(1.0f);

			// Set before leaving, so the next Boot takes the serious-mode branch.
			SetFinish(true);
			var aMenuCustom = UI_Manager.GetMenu<Menu_Custom>("Menu_Custom", false);
			aMenuCustom.GoToStageSelect();
		}
		else
		{
			var aBits = CreateTutorialBits(new Vector3(-120f, 130f, -50f), aMenuStageSelect.Anchor_BR);
			yield return ShowMessage(GameStrings.GetString("SeriousModeMessage"));
			Destroy(aBits, 0.05f);
			yield return new WaitForSeconds(0.6f);
			SceneManager.RequestScene(Game.Scene.BATTLE, false);

			// The key is written after the scene request is made.
			PlayerPrefs.SetInt("SeriousModeMessageDone" , 1);
			PlayerPrefs.Save();
		}
	}
	
	GameObject CreateArrow(Vector3 iPosition, Vector3 iRotation)
	{
		var aInstance = UI_Manager.CreateUI("BitsArrow");
		aInstance.transform.localPosition = iPosition;
		aInstance.transform.localRotation = Quaternion.Euler(iRotation);
		
		return aInstance.gameObject;
	}
	/// <summary>
	/// The position is local to the given anchor, and the Euler Z angle turns the arrow toward its
	/// target.
	/// </summary>
	GameObject CreateArrow(Vector3 iPosition, Vector3 iRotation, Transform iParent)
	{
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
		var index = mMessageIndex;
		++mMessageIndex;
		return ShowMessage(index);
	}
	
	YieldInstruction ShowMessage(int iIndex)
	{
		return ShowMessage(GameStrings.GetString(string.Format(MESSAGE_FORMAT, iIndex)));
	}
	
	YieldInstruction ShowMessage(string iMessage)
	{
		return StartCoroutine(ShowMessageProcess(iMessage));
	}
	
	IEnumerator ShowMessageProcess(string iMessage)
	{
		var aDialog = GetDialog();
		
		// Waits one frame if a dialog is already open, then boots it each frame until it runs and
		// waits for it to close, so yielding on ShowMessage blocks until the dialog is dismissed.
		if(aDialog.IsBoot())
		{
			yield return null;
		}
		
		aDialog.Setup(iMessage);
		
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
		mMessageIndex = 0;
		// Upgrades start enabled for each new component, while sIsFinish is not reset here.
		sIsDisabledUpgrade = false;
	}
	#endregion
}
