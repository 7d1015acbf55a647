/*
 * Stage select screen with a scroll list of stages 1 to the latest stage, plus Start, Upgrade,
 * Title and arrow controls. Boot places the camera and starts the briefing tutorial if it is
 * unfinished. On the first boot it also creates one list item per stage. BringIn sets those items
 * up on the first boot and scrolls to the newest one. It may also show the daily bonus menu or a
 * one-time review dialog. Start, Upgrade and Title each set a flag and play a tween, and Update
 * waits for the tween to end before changing scene or opening Menu_Custom. The flags block any
 * other input in the meantime. The arrows are handled in Update by a raycast on the UI layer, with
 * a 0.1 s cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Menu_StageSelect : ELEZ_Menu
{
	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// Begin:

	public SpriteText ObliterateBitsCount;

	public UI_ScrollList StageSelects;

	public UI_StageSelectItem SelectStageUI;

	public SpriteText LabelBitsCount;

	public Transform Anchor_BR;

	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// End:

	////////////////////////////////////////////////////////////////////////////////定数//////////////////////////////////////////////////////////////////////////////// Begin:

	private readonly Vector3 CAMERA_POSITION = new Vector3(6f, 0.1f, -5f);

	/// <summary>
	/// Camera offset passed to TweenMoveOffset, together with CAMERA_POSITION, on every Boot.
	/// </summary>
	private readonly Vector3 CAMERA_ROTATION = new Vector3(356f, 322.1f, 358f);

	////////////////////////////////////////////////////////////////////////////////定数//////////////////////////////////////////////////////////////////////////////// End:

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// Begin:

	private List<UI_StageSelectItem> mSelectItemUIs;

	/// <summary>
	/// Set by Start. This flag, mIsGoToUpgrade and mIsGoToTitle each make OnButtonPressed ignore
	/// input and make Update wait for the matching tween.
	/// </summary>
	private bool mIsBattleStart;

	private bool mIsGoToUpgrade;

	private bool mIsGoToTitle;

	/// <summary>
	/// Touch cooldown in seconds. It is set to 0.1 after a UI raycast hit and counted down in
	/// Update. Touches are read only when it is 0.
	/// </summary>
	private float mSeconds;

	/// <summary>
	/// True while the review dialog is open. OnDialogFinish opens the store reviews only on Yes.
	/// </summary>
	private bool mIsReviewQuestion;

	/// <summary>
	/// Briefing tutorial started in Boot, or before stage 21 in Update. It is created only while
	/// this is null.
	/// </summary>
	private BriefingTutorial mBriefingTutorial;

	/// <summary>
	/// Keeps item creation and setup to the first Boot and BringIn. BringIn clears it afterwards.
	/// </summary>
	private bool mIsFirstBoot = true;

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// End:


	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// Begin:

	public override void Boot(GameObject iResumeObject)
	{
		base.Boot(iResumeObject);

        //チュートリアル未完了ならばスクロールバーは無効
        if (!BriefingTutorial.IsFinish())
        {
            // The list cannot be scrolled while the briefing tutorial is unfinished.
            StageSelects.SetEnabled(false);
            //ブリーフィング開始
            Transform prefab = ResourceManager.Load<Transform>("Objects/BriefingTutorial");
            Transform tutorialTransform = SceneManager.Instantiate<Transform>(prefab, prefab.localPosition, prefab.localRotation);
            this.mBriefingTutorial = tutorialTransform.GetComponent<BriefingTutorial>();
            prefab = null;
            this.mBriefingTutorial.Boot();
        }
        else
        {
            StageSelects.SetEnabled(true);
        }


		CameraController mainCamera = CameraController.GetInstance();
		if (mainCamera != null)
		{
			// The camera is reset to a 60° field of view, zero trace offset and zero zoom before
			// moving to the stage select view.
			mainCamera.GetComponentInChildren<Camera> ().fieldOfView = 60f;
			mainCamera.SetTraceOffset(Vector3.zero);
            mainCamera.Zoom(0f, 0f);
            mainCamera.TweenMoveOffset(this.CAMERA_POSITION, this.CAMERA_ROTATION);
		}

		this.mIsReviewQuestion = false;
		this.mIsBattleStart = false;
		this.mIsGoToUpgrade = false;
		this.mIsGoToTitle = false;

        if (this.mIsFirstBoot)
        {
            //ステージ項目インスタンス生成

			int latestStageID = Stages.GetLatestStageID ();
			// IDs start at 1. A latest ID of 5 creates 5 items, and a value below 1 creates none.
			for (int id = 1; id <= latestStageID; id++) 
			{
                UI_StageSelectItem uiStageSelect = (UI_StageSelectItem)UnityEngine.Object.Instantiate(this.SelectStageUI);
				this.StageSelects.AddItem(uiStageSelect.GetComponent<UI_ScrollListItem>());
				this.mSelectItemUIs.Add(uiStageSelect);
				uiStageSelect.SetStageID(id);
			}
        }

		this.UpdateStatus();
	}

	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
        
        if (this.mIsFirstBoot)
        {

            int latestStageID = Stages.GetLatestStageID ();
            foreach (UI_StageSelectItem uiStageSelect in this.mSelectItemUIs) 
            {
                uiStageSelect.Setup ();
                uiStageSelect.Frame.Setup ();
                // Only the newest stage's item gets true.
                uiStageSelect.UpdateStatus(latestStageID == uiStageSelect.GetStageID());
            }

            // Moves the selection forward by item count minus one. Starting from the first item,
            // this selects the newest stage.
            StageSelects.AddScrollIndex (this.StageSelects.GetItemCount() - 1);
            
        }

		//インストールボーナス
		if (BriefingTutorial.IsFinish() && DailyBonuses.BootDailyBonusMenu(this.gameObject) == false)
		{
			//レビュー
			if (PlayerPrefs.GetInt("IsDoneReviewQuestion", 0) == 0)
			{
				if(Stages.GetLatestStageID() == 11)
				{
					UI_Manager.BootCommonDialogYesNo(this.gameObject, GameStrings.GetString("ReviewMessage_001"));
					this.mIsReviewQuestion = true;
                    // Stored before the answer, so the question is asked at most once whatever the
                    // reply.
                    PlayerPrefs.SetInt("IsDoneReviewQuestion", 1);
				}
			}
		}

		this.mIsBattleStart = false;
		this.mIsGoToUpgrade = false;
		this.mIsGoToTitle = false;

        this.mIsFirstBoot = false;
    }

	protected override void OnBringInFinish(ELEZ_Menu iMenu)
	{
		this.StageSelects.enabled = false;
		base.OnBringInFinish(iMenu);
	}

	protected override void OnDismissFinish(ELEZ_Menu iMenu)
	{
		base.OnDismissFinish(iMenu);
		this.StageSelects.enabled = true;
	}

	private void OnDialogFinish(ELEZ_Dialog iDialog)
	{
		if (iDialog.name == "Dialog_Common")
		{
			if (this.mIsReviewQuestion == true)
			{
				if (iDialog.GetResult() == UI_Manager.DIALOG_YES)
				{
					this.mIsReviewQuestion = false;
					Native.OpenReviews();
				}
			}
		}
    }

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		//戦闘開始アクション中は操作を受け付けない
		if (this.mIsBattleStart)
		{
			return;
		}

		//タイトルに戻るアクション中は操作を受け付けない
		if (this.mIsGoToTitle)
		{
			return;
		}

		//アップグレード移動中は操作を受け付けない
		if (this.mIsGoToUpgrade)
		{
			return;
		}

		//アップグレードが出来ないチュートリアルは操作を受け付けない
		if(BriefingTutorial.IsDisabledUpgrade())
		{
			return;
		}

		// Upgrade is checked before the tutorial gate below, so it works during the tutorial
		// unless upgrades are disabled.
		if (iButton.name == "Upgrade")
		{
			this.ExecuteTween("OnScaleActionButtonPressedUpgrade");
			this.mIsGoToUpgrade = true;
			SoundManager.Play(SE.BUTTON);
			this.StageSelects.SetEnabled (false);
		}

		//チュートリアル完了後でないと以下は反応しない
		if (!BriefingTutorial.IsFinish()) 
		{
			return;
		}

		ELEZ_ButtonGroup buttonGroup = iButton.GetComponent<ELEZ_ButtonGroup>();
		if (buttonGroup != null)
		{
			if (buttonGroup.name == "Stage")
			{
				
				// Arrow presses stop here. The actual scrolling is done by the raycast in Update.
				ELEZ_ButtonAction action = buttonGroup.GetCaller();
				if (action.name == "AddStage")
				{
					return;
				}

				if (action.name == "SubStage")
				{
					return;
				}
			}
		}

		if (iButton.name == "Start")
		{
			// The scroll index is 0-based and stage IDs are 1-based, so index 0 starts stage 1.
			Stages.SetCurrentStageID(this.StageSelects.GetScrollIndex() + 1);
			this.ExecuteTween("OnScaleActionButtonPressedStart");
			this.mIsBattleStart = true;
			SoundManager.Play(SE.BUTTON);
			this.StageSelects.SetEnabled (false);
		}

		if (iButton.name == "Title")
		{
			this.ExecuteTween("OnScaleActionButtonPressedTitle");
			this.mIsGoToTitle = true;
			SoundManager.Play(SE.BUTTON);
			this.StageSelects.SetEnabled (false);
		}

		base.OnButtonPressed(iButton);
	}

	private void UpdateStatus()
	{
		ObliterateBitsCount.Text = string.Format("{0:N0}", Achievement.GetObliterateBitsCount());
	}

	private void Update()
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		if (this.mIsBattleStart)
		{
			if (!this.IsExecutingTween("OnScaleActionButtonPressedStart"))
			{
                //シリアスモード開始会話
                if (PlayerPrefs.GetInt("SeriousModeMessageDone", 0) == 0 && Stages.GetCurrentStageID() == 21)
                {
                    if (this.mBriefingTutorial == null)
                    {
                        //ブリーフィング開始
                        Transform prefab = ResourceManager.Load<Transform>("Objects/BriefingTutorial");
                        Transform tutorialTransform = SceneManager.Instantiate<Transform>(prefab, prefab.localPosition, prefab.localRotation);
                        this.mBriefingTutorial = tutorialTransform.GetComponent<BriefingTutorial>();
                        prefab = null;
                        this.mBriefingTutorial.Boot();
                    }
                }
                else
                {
                    //バトルシーンへ
                    SceneManager.RequestScene(Game.Scene.BATTLE);
                }
			}
			return;
		}
		if (this.mIsGoToTitle)
		{
			//タイトルへ
			if (!this.IsExecutingTween("OnScaleActionButtonPressedTitle"))
			{
				SceneManager.RequestScene(Game.Scene.TITLE);
			}
			return;
		}

		if (this.mIsGoToUpgrade)
		{
			//アップグレードメニューへ
			if (!this.IsExecutingTween("OnScaleActionButtonPressedUpgrade"))
			{
				this.Terminate();
				// The stage select closes before Menu_Custom opens with no resume object.
				UI_Manager.BootMenu(null, "Menu_Custom");
			}
			return;
		}

		EL_InputManager.Touch touch;
		// Touches are read only once the cooldown has reached 0.
		if (this.mSeconds <= 0 && EL_InputManager.GetTouch(out touch))
		{
			Ray ray = UIManager.instance.rayCamera.ScreenPointToRay(touch.position);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, Game.GetLayerMask(new[] { Game.Layer.UI })))
			{
				if (hit.collider.gameObject.name == "AddStage")
				{
					int prevSelect = this.StageSelects.GetScrollIndex();
					this.StageSelects.AddScrollIndex(1);
					int curSelect = this.StageSelects.GetScrollIndex();
					// The sound plays only if the index actually moved, so pressing at either end
					// of the list stays silent.
					if(prevSelect != curSelect)
					{
						SoundManager.Play(SE.SYSTEM);
					}

				}
				if (hit.collider.gameObject.name == "SubStage")
				{
					int prevSelect = this.StageSelects.GetScrollIndex();
					this.StageSelects.AddScrollIndex(-1);
					int curSelect = this.StageSelects.GetScrollIndex();
					if(prevSelect != curSelect)
					{
						SoundManager.Play(SE.SYSTEM);
					}

				}
				// Any hit on the UI layer restarts the cooldown, not only hits on the arrows.
				this.mSeconds = 0.1f;
			}
		}

		// Counts down by frame time and clamps at 0.
		this.mSeconds = Mathf.Max(this.mSeconds - Time.deltaTime, 0f);
	}

	protected override void Start()
	{
		base.Start();
		this.LabelBitsCount.Text = GameStrings.GetString("Label_BitsCount");
	}

	protected override void Awake()
	{
		base.Awake();
		this.mSelectItemUIs = new List<UI_StageSelectItem> ();
		this.mIsBattleStart = false;
		this.mIsGoToUpgrade = false;
		this.mIsGoToTitle = false;
		this.mIsReviewQuestion = false;
		this.mSeconds = 0f;
		this.mBriefingTutorial = null;
        this.mIsFirstBoot = true;
    }

	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// End:


}
