/*
 * Option menu that sets BGM and SE volume through On/Off buttons and two sliders. Presses arrive
 * as button groups named "BGM" or "SE". The child that triggered the group chooses full volume,
 * mute, or the start of slider sampling. While a slider is sampling, Update copies its value into
 * SoundManager every frame, and a check sound plays once when SE sampling ends. UpdateStatus
 * pushes the current volumes back into both sliders after On/Off presses and on BringIn.
 */
using UnityEngine;

public class Menu_Option : ELEZ_Menu
{
	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// Begin:

	public UI_Slider BGMSlider;

	public UI_Slider SESlider;

	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// End:

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// Begin:

	private bool mIsSamplingSE;

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// End:


	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// Begin:

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		// Volume controls are handled only when the press comes from a button group. Other presses
		// go on to the name checks below.
		ELEZ_ButtonGroup buttonGroup = iButton as ELEZ_ButtonGroup;
		if (buttonGroup != null)
		{
			if (buttonGroup.name == "BGM")
			{
				// GetCaller gives the child that set off the group. For "Slider", that child is
				// itself a group whose caller is then read.
				ELEZ_ButtonAction buttonAction = buttonGroup.GetCaller();
				if (buttonAction.name == "On")
				{
					SoundManager.SetVolumeBGM(1.0f);
					this.UpdateStatus();
				}
				else if (buttonAction.name == "Off")
				{
					SoundManager.SetVolumeBGM(0.0f);
					this.UpdateStatus();
				}
				else if (buttonAction.name == "Slider")
				{
					ELEZ_ButtonGroup sliderGroup = buttonAction as ELEZ_ButtonGroup;
					ELEZ_ButtonAction buttonActionCaller = sliderGroup.GetCaller();
					// StartSampling receives false only when the press came from the child named
					// "Cursor".
					this.BGMSlider.StartSampling(buttonActionCaller.name != "Cursor");
				}
				return;
			}
			if (buttonGroup.name == "SE")
			{
				ELEZ_ButtonAction buttonAction = buttonGroup.GetCaller();
				if (buttonAction.name == "On")
				{
					SoundManager.SetVolumeSE(1.0f);
					// The check sound plays right after the SE volume changes, so the new setting
					// is heard straight away.
					SoundManager.Play(SE.OPTION_SE_VOLUME_CHECK);
					this.UpdateStatus();
				}
				else if (buttonAction.name == "Off")
				{
					SoundManager.SetVolumeSE(0.0f);
					SoundManager.Play(SE.OPTION_SE_VOLUME_CHECK);
					this.UpdateStatus();
				}
				else if (buttonAction.name == "Slider")
				{
					ELEZ_ButtonGroup sliderGroup = buttonAction as ELEZ_ButtonGroup;
					ELEZ_ButtonAction buttonActionCaller = sliderGroup.GetCaller();
					this.SESlider.StartSampling(buttonActionCaller.name != "Cursor");
					// Lets Update detect when this SE drag ends.
					this.mIsSamplingSE = true;
				}
				return;
			}
		}

		if (iButton.name == "Debug")
		{
			GameDebug.BootDebugMenu(this.gameObject);
			return;
		}

		base.OnButtonPressed(iButton);
	}

	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
		this.mIsSamplingSE = false;
		this.UpdateStatus();
	}

	private void Update()
	{
		if (!this.IsEnable())
		{
			return;
		}

		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		//デバッグメニュー中は入力を受け付けない
		if (GameDebug.IsDebugMenu())
		{
			return;
		}

		//BGMスライド音ならBGM音量を変更
		if (this.BGMSlider.IsSampling())
		{
			// BGM volume follows the slider on every frame of the drag.
			SoundManager.SetVolumeBGM(this.BGMSlider.GetValue());
		}

		//SEスライド音ならSE音量を変更
		if (this.SESlider.IsSampling())
		{
			SoundManager.SetVolumeSE(this.SESlider.GetValue());
		}
		else if (this.mIsSamplingSE)
		{
			//SEスライド音の終了時に音を鳴らす
			SoundManager.Play(SE.OPTION_SE_VOLUME_CHECK);
			this.mIsSamplingSE = false;
		}
	}

	private void UpdateStatus()
	{
		// Brings the sliders back in line with SoundManager after On/Off changed the volume
		// without touching them.
		this.BGMSlider.SetValue(SoundManager.GetVolumeBGM());
		this.SESlider.SetValue(SoundManager.GetVolumeSE());
	}

	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// End:
}
