/*
 * Victory result screen. It shows the max combo and the remaining hit point percentage, then runs
 * a coroutine with the steps in order. The steps are the victory effect, the content tween, five
 * number counts one after another, an optional new record animation, and finally the Continue
 * button. Each new touch in Update raises mResultIndex. The wait for count k lasts only while
 * mResultIndex ≤ k, so a touch skips the running count to its final value. Continue either boots
 * the ThankYouForPlaying object or leaves the battle.
 */
using System.Collections;
using UnityEngine;

public class Menu_Result_Win : ELEZ_Menu
{
	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// Begin:

	public SpriteText MaxCombo;

	public SpriteText HitPoint;

	public NumberAnimation Score;

	public NumberAnimation MaxComboBonus;

	public NumberAnimation HitPointBonus;

	public NumberAnimation Total;

	public NumberAnimation AcquiredCoin;

	public ELEZ_Button Continue;

	public UITween_ResultStep Contents;

	public Animation NewRecordAnimation;

	////////////////////////////////////////////////////////////////////////////////ゲームオブジェクト設定項目//////////////////////////////////////////////////////////////////////////////// End:

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// Begin:

	//実行中の結果番号
	private int mResultIndex;

	/// <summary>
	/// Animation inside the victory effect. The coroutine waits for it to stop before showing the
	/// contents.
	/// </summary>
	private Animation mVictoryAnimation;

	////////////////////////////////////////////////////////////////////////////////内部プロパティ//////////////////////////////////////////////////////////////////////////////// End:


	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// Begin:

	public override void Boot(GameObject iResumeObject)
	{
		base.Boot(iResumeObject);
		this.Continue.SetHide(true);
		this.Continue.GetComponentInChildren<SpriteText>().Hide(true);
	}

	protected override void BringIn(GameObject iResumeObject)
	{
		base.BringIn(iResumeObject);
		this.MaxCombo.Text = ComboCounter.GetMaxComboCount().ToString();
		// Remaining hit point ratio times 100, clamped at 0 so a negative value shows 0%, then
		// truncated to an int.
		this.HitPoint.Text = ((int)Mathf.Max((BattleManager.GetHitPoint() / Tower.GetHitPoint()) * 100.0f, 0.0f)).ToString() + "%";
		this.StartCoroutine(this.ResultProcessWin());
	}

	public override void OnButtonPressed(ELEZ_ButtonAction iButton)
	{
		//シーン変更中は入力を受け付けない
		if (SceneManager.IsChangeScene())
		{
			return;
		}
		//続ける

		if (iButton.name == "Continue")
		{
			// If the battle provides a ThankYouForPlaying object, it is booted and Continue is
			// hidden again. Otherwise the battle is exited.
			if (BattleManager.GetThankYouForPlaying() != null)
			{
				BattleManager.GetThankYouForPlaying().Boot();
				this.Continue.SetHide(true);
				this.Continue.GetComponentInChildren<SpriteText>().Hide(true);
			}
			else
			{
				BattleManager.Exit();
			}
		}
	}

    private IEnumerator ResultProcessWin()
    {
        mResultIndex = 0;
        Transform aEffectVictory = UI_Manager.CreateUI("Effect_Victory");
        SceneManager.SetParent(aEffectVictory, this.transform);
        mVictoryAnimation = aEffectVictory.GetComponentInChildren<Animation>();
        // Touches made during this wait already raise mResultIndex, so they also skip the counts
        // that follow.
        while (mVictoryAnimation.isPlaying)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        this.ExecuteTween("OnStepIn");
        while (this.IsExecutingTween("OnStepIn") == true)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        this.Score.SetValue(BattleManager.GetScore(), false);
        // With one touch, mResultIndex becomes 1 and this wait ends at once. Three touches end the
        // first three waits.
        while (mResultIndex <= 0 && this.Score.IsFinish() == false)
        {
            yield return null;
        }
        // Set again with true after the wait, whether the count finished or was skipped, so the
        // final number is always shown.
        this.Score.SetValue(BattleManager.GetScore(), true);
        yield return new WaitForSeconds(0.2f);
        this.MaxComboBonus.SetValue(BattleManager.GetMaxComboBonus(), false);
        while (mResultIndex <= 1 && this.MaxComboBonus.IsFinish() == false)
        {
            yield return null;
        }
        this.MaxComboBonus.SetValue(BattleManager.GetMaxComboBonus(), true);
        yield return new WaitForSeconds(0.2f);
        this.HitPointBonus.SetValue(BattleManager.GetHitpointBonus(), false);
        while (mResultIndex <= 2 && this.HitPointBonus.IsFinish() == false)
        {
            yield return null;
        }
        this.HitPointBonus.SetValue(BattleManager.GetHitpointBonus(), true);
        yield return new WaitForSeconds(0.2f);
        this.Total.SetValue(BattleManager.GetTotalScore(), false);
        while (mResultIndex <= 3 && this.Total.IsFinish() == false)
        {
            yield return null;
        }
        this.Total.SetValue(BattleManager.GetTotalScore(), true);
        yield return new WaitForSeconds(0.2f);
        this.AcquiredCoin.SetValue(BattleManager.GetAcquiredCoin(), false);
        while (mResultIndex <= 4 && this.AcquiredCoin.IsFinish() == false)
        {
            yield return null;
        }
        this.AcquiredCoin.SetValue(BattleManager.GetAcquiredCoin(), true);
        yield return new WaitForSeconds(0.2f);
        // The new record animation plays only when IsNewRecord is true. Otherwise only the delay
        // passes.
        if (BattleManager.IsNewRecord())
        {
            this.NewRecordAnimation.Play();
        }
        yield return new WaitForSeconds(0.2f);
        this.Continue.SetHide(false);
        this.Continue.GetComponentInChildren<SpriteText>().Hide(false);
    }

	private void Update()
	{
		//タッチされたら次の結果表示へ進める
		EL_InputManager.Touch touch;
		if (EL_InputManager.GetTouch(out touch) == true)
		{
			if (touch.phase == TouchPhase.Began)
			{
				// Only the began phase counts, so a held touch advances once. The index is reset
				// only in Awake and when the coroutine starts.
				this.mResultIndex++;
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		// Every counter starts at 0 before the coroutine assigns values.
		this.MaxComboBonus.SetValue(0.0f, true);
		this.HitPointBonus.SetValue(0.0f, true);
		this.Total.SetValue(0.0f, true);
		this.Score.SetValue(0.0f, true);
		this.AcquiredCoin.SetValue(0.0f, true);
	}

	protected override void Awake()
	{
		base.Awake();
		this.mResultIndex = 0;
	}

	////////////////////////////////////////////////////////////////////////////////処理部分//////////////////////////////////////////////////////////////////////////////// End:
}
