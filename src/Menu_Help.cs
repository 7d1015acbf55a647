/*
 * Runs the help screen. The home step lists help topics, and choosing a topic builds a horizontal
 * strip of pages that slides left and right. A topic button creates one page object per entry in
 * the topic's Pages and places page i at (i+1) screen widths to the right of PageLocator. It then
 * moves to step 1. ChangeStep tweens PageLocator left by step × width and sets mIsStepping until
 * iTween calls FinishStep, and button input is ignored in that time. Going back to step 0 destroys
 * the pages and clears the topic only after the slide home ends. UpdateStatus shows or hides
 * Previous and Next from mStep and mStepMax.
 */
using System.Collections;
using UnityEngine;

public class Menu_Help : ELEZ_Menu
{
	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// Begin:

	public GameObject Previous;

	public GameObject Next;

	public SpriteText HomeText;

	public GameObject PageLocator;

	/// <summary>
	/// BringIn indexes HelpItemTexts and HelpItemButtons with the same index, so HelpItemButtons
	/// needs at least as many entries as HelpItemTexts.
	/// </summary>
	public SpriteText[] HelpItemTexts;

	public ELEZ_ButtonGroup[] HelpItemButtons;

	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// End:

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// Begin:

	// 現在のステップ
	private int mStep;

	// ステップの最大数
	private int mStepMax;

	/// <summary>
	/// Topic whose pages are built. It is null at the home step, which is why Back closes the whole
	/// menu there instead of sliding home.
	/// </summary>
	private Help mCurrentHelp;

	/// <summary>
	/// True from ChangeStep until FinishStep runs at the end of the slide. OnButtonPressed drops
	/// every press while it is set.
	/// </summary>
	private bool mIsStepping;

	/// <summary>
	/// Page objects for mCurrentHelp, where entry i shows page i. FinishStep destroys them and sets
	/// this to null once step 0 is reached.
	/// </summary>
	private GameObject[] mHelpPages;

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// End:


	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// Begin:

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		if (this.mIsStepping)
		{
			return;
		}
		if (iButton.name == "Previous")
		{
			this.PreviousStep();
			SoundManager.Play(SE.BUTTON);
			return;
		}
		if (iButton.name == "Next")
		{
			this.NextStep();
			SoundManager.Play(SE.BUTTON);
			return;
		}
		if (iButton.name == "Back")
		{
			if (this.mCurrentHelp == null)
			{
				this.Terminate();
			}
			else
			{
				this.ChangeStep(0);
			}
			return;
		}

		// Topic buttons carry their Help as a parameter, set in BringIn. A button whose parameter
		// is null does nothing, because of the null check below.
		if (iButton.IsParameter<Help>() == true)
		{
			this.mCurrentHelp = iButton.GetParameter<Help>();
			if (this.mCurrentHelp != null)
			{
				this.mStepMax = this.mCurrentHelp.Pages.Length;
				this.mHelpPages = new GameObject[this.mCurrentHelp.Pages.Length];
				for (int index = 0; index < this.mCurrentHelp.Pages.Length; index++)
				{
					Transform page = UI_Manager.CreateUI("UI_HelpPage");
					page.GetComponent<UI_HelpPage>().SetPage(this.mCurrentHelp, index);
					page.parent = this.PageLocator.transform;
					// Page i sits (i+1) widths to the right, and step s moves the locator s widths
					// to the left, so step s centres page s-1. For example, step 1 brings page 0
					// to offset 0.
					page.localPosition = Vector3.right * (UI_Manager.BASED_RESOLUTION.x * (index + 1));
					page.localRotation = Quaternion.identity;
					this.mHelpPages[index] = page.gameObject;
				}
				UI_Manager.ResolutionAdjustment();
				// From step 0 this moves to step 1, the first page of the chosen topic.
				this.NextStep();
				SoundManager.Play(SE.BUTTON);
			}
			return;
		}

		base.OnButtonPressed(iButton);
	}

	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
		// Slots past the number of topics get empty text and a null parameter, so pressing them
		// does nothing.
		Help[] helps = Helps.GetHelps();
		for (int index = 0; index < this.HelpItemTexts.Length; index++)
		{
			if (index < helps.Length)
			{
				this.HelpItemTexts[index].Text = helps[index].Name;
				this.HelpItemButtons[index].SetParameter<Help>(helps[index]);
			}
			else
			{
				this.HelpItemTexts[index].Text = string.Empty;
				this.HelpItemButtons[index].SetParameter<Help>(null);
			}
		}
		this.HomeText.Text = GameStrings.GetString("HelpMenu_HomeMessage");
		this.mStep = 0;
		this.mIsStepping = false;
		// Slides home to step 0. The FinishStep that follows also destroys any pages left over
		// from an earlier visit.
		this.ChangeStep(0);
		this.UpdateStatus();
	}

	protected override void Awake()
	{
		base.Awake();
		this.mStep = 0;
		this.mIsStepping = false;
		this.mHelpPages = null;
	}

	private void PreviousStep()
	{
		// Step 1 goes back to the home step. Only a press at step 0 closes the menu.
		int step = this.mStep - 1;
		if (step < 0)
		{
			this.Terminate();
			return;
		}
		this.ChangeStep(step);
	}

	private void NextStep()
	{
		// Clamped to mStepMax, which is the page count. With 3 pages, step 3 shows the last page
		// and Next becomes hidden.
		int step = Mathf.Min(this.mStep + 1, this.mStepMax);
		this.ChangeStep(step);
	}

	private void ChangeStep(int iStep)
	{
		// Stops a slide still in progress on the locator before starting the new MoveTo.
		iTween.Stop(this.PageLocator);
		Vector3 position = Vector3.left * (UI_Manager.BASED_RESOLUTION.x * iStep);
		Hashtable _args = new Hashtable();
		_args.Add("position", position);
		_args.Add("time", 0.3f);
		_args.Add("delay", 0f);
		_args.Add("isLocal", true);
		// iTween calls FinishStep by name on this menu's object when the move ends. This is the
		// only place mIsStepping is cleared.
		_args.Add("oncomplete", "FinishStep");
		_args.Add("oncompletetarget", base.gameObject);
		iTween.MoveTo(this.PageLocator, _args);
		this.mStep = iStep;
		this.mIsStepping = true;
		this.UpdateStatus();
	}

	private void FinishStep()
	{
		this.mIsStepping = false;
		// Cleanup waits until the slide home has finished, so the pages stay visible while they
		// move out of view.
		if (this.mStep == 0)
		{
			if (this.mHelpPages != null)
			{
				for (int index = 0; index < this.mHelpPages.Length; index++)
				{
					if (this.mHelpPages[index] != null)
					{
						Destroy(this.mHelpPages[index]);
						this.mHelpPages[index] = null;
					}
				}
				this.mHelpPages = null;
			}
			this.mStepMax = 0;
			this.mCurrentHelp = null;
		}
		this.UpdateStatus();
	}

	private void UpdateStatus()
	{
		this.Previous.SetActiveRecursively(this.mStep > 0);
		// Next is hidden at the home step, where topics are chosen through the item buttons, and
		// on the last page, where mStep equals mStepMax.
		this.Next.SetActiveRecursively(this.mStep > 0 && this.mStep != this.mStepMax);
	}

	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// End:
}
