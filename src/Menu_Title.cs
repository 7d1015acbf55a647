/*
 * Title menu. The Start button, or a touch outside the UI, begins a scale tween and sets
 * m_IsStartBattle. Option, Help and Credit open child menus. When the tween ends, a player who
 * hasn't finished the battle tutorial goes to the battle scene on stage 1, and everyone else goes
 * to briefing.
 */
using UnityEngine;

public class Menu_Title : ELEZ_Menu
{
	private bool m_IsStartBattle;

	public override void Boot(GameObject iResumeObject)
	{
		base.Boot(iResumeObject);
		this.m_IsStartBattle = false;
	}

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		// Once start is chosen, every further press is ignored.
		if (this.m_IsStartBattle)
		{
			return;
		}

		if (iButton.name == "Start")
		{
			this.ExecuteTween("OnScaleActionButtonPressed");
			this.m_IsStartBattle = true;
		}

		if (iButton.name == "Option")
		{
			UI_Manager.BootChildMenu(this, "Menu_Option");
			SoundManager.Play(SE.BUTTON);
		}
		if (iButton.name == "Help")
		{
			UI_Manager.BootChildMenu(this, "Menu_Help");
			SoundManager.Play(SE.BUTTON);
		}
		if (iButton.name == "Credit")
		{
			UI_Manager.BootChildMenu(this, "Menu_Credits");
			SoundManager.Play(SE.BUTTON);
		}
	}

	private void Update()
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}

		EL_InputManager.Touch touch;
		// IsBetweenUI keeps taps on UI from also starting the game.
		if (!this.m_IsStartBattle && EL_InputManager.GetTouch(out touch) && !UI_Manager.IsBetweenUI(touch.position))
		{
			this.ExecuteTween("OnScaleActionButtonPressed");
			this.m_IsStartBattle = true;
		}
		// The flag is never cleared, so the scene request is made again on later frames unless the
		// scene change check above returns first.
		if (this.m_IsStartBattle && !this.IsExecutingTween("OnScaleActionButtonPressed"))
		{
			if (!BattleTutorial.IsFinish())
			{
				Stages.SetCurrentStageID(1);
				SceneManager.RequestScene(Game.Scene.BATTLE);
			}
			else
			{
				SceneManager.RequestScene(Game.Scene.BRIEFING);
			}
		}
	}
}
