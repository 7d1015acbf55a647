/*
 * Runs the daily bonus screen. BringIn binds each UI_DailyBonus slot to its bonus and notes which
 * index can be paid. Tapping that slot plays a crystal effect and starts OpenDialog, which waits,
 * pays the bonus, shows a get effect and then a message dialog. Closing that dialog saves the
 * game, and after that any new touch closes the menu.
 */
using System.Collections;
using UnityEngine;

public class Menu_DailyBonus : ELEZ_Menu
{
	public SpriteText TitleMessage;
	public UI_DailyBonus[] Bonuses;
	private int mPayableIndex;
	private bool mIsAnimation;
	private bool mIsCrashCrystal;
	private GameObject mUIBonusGet;

	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
		mPayableIndex = DailyBonuses.GetPayableBonusIndex();
		mIsAnimation = false;
		mIsCrashCrystal = false;
		TitleMessage.Text = GameStrings.GetString("DailyBonus_TitleMessage");
		for (int i = 0; i < Bonuses.Length; ++i)
		{
			Bonuses[i].SetDailyBonus(DailyBonuses.GetDailyBonus(i));
		}
		UpdateStatus();
	}

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		// Taps are ignored once the claim animation has started. A press on a bonus slot other
		// than the payable one returns with no effect.
		if (!mIsCrashCrystal && !mIsAnimation)
		{
			for (int i = 0; i < Bonuses.Length; ++i)
			{
				if (Bonuses[i].name == iButton.name)
				{
					if (i == mPayableIndex)
					{
						// エフェクトハメ込み
						Transform aCrashCrystal = UI_Manager.CreateUI("Effect_CrashCrystal");
						aCrashCrystal.parent = Bonuses[i].transform;
						aCrashCrystal.localPosition = Vector3.zero + Vector3.back;
						Destroy(aCrashCrystal.gameObject, 1.0f);

						mIsAnimation = true;
						StartCoroutine(OpenDialog());
					}
					return;
				}
			}
		}
		base.OnButtonPressed(iButton);
	}

	private IEnumerator OpenDialog()
	{
		float aWaitSeconds = 1.2f;
		float aSeconds = 0.0f;
		while (aSeconds < aWaitSeconds)
		{
			// Uses Time.deltaTime, so the 1.2 and 1.8 second waits follow the game time scale.
			aSeconds += Time.deltaTime;
			yield return null;
		}

		DailyBonus aBonus = DailyBonuses.PayDailyBonus();
		// When PayDailyBonus returns null, no effect or dialog appears here, so nothing sets the
		// close flag.
		if (aBonus != null)
		{
			mPayableIndex++;
			UpdateStatus();

			Transform aUI = UI_Manager.CreateUI("Effect_BonusGet");
			aUI.parent = transform;
			aUI.localPosition = Vector3.back * 50.0f;
			mUIBonusGet = aUI.gameObject;

			aWaitSeconds = 1.8f;
			aSeconds = 0.0f;
			while (aSeconds < aWaitSeconds)
			{
				aSeconds += Time.deltaTime;
				yield return null;
			}

			string aMessage = string.Format(GameStrings.GetString("DailyBonus_MessageFormat"), aBonus.Description.Get());
			UI_Manager.BootCommonDialogOK(gameObject, aMessage);
		}
	}

	/// <summary>
	/// Any dialog named Dialog_Common sets the close flag and saves. Update then needs a touch that
	/// begins after this point to close the menu.
	/// </summary>
	private void OnDialogFinish(ELEZ_Dialog iDialog)
	{
		if (iDialog.name == "Dialog_Common")
		{
			mIsCrashCrystal = true;
			GameData.Save(false);
		}
	}

	private void Update()
	{
		// タッチで閉じる
		if (!IsEnable())
		{
			return;
		}
		if (SceneManager.IsChangeScene())
		{
			return;
		}
		if (!mIsAnimation)
		{
			return;
		}
		if (!mIsCrashCrystal)
		{
			return;
		}
		EL_InputManager.Touch aTouch = new EL_InputManager.Touch();
		if (EL_InputManager.GetTouch(out aTouch) && aTouch.phase == TouchPhase.Began)
		{
			Terminate();
			if (mUIBonusGet != null)
			{
				Destroy(mUIBonusGet);
			}
		}
	}

	private void UpdateStatus()
	{
		foreach (UI_DailyBonus aBonus in Bonuses)
		{
			// Passing !mIsAnimation gives false once a claim has started.
			aBonus.UpdateStatus(DailyBonuses.GetPayableBonusIndex(), !mIsAnimation);
		}
	}
}
