/*
 * Drives full battles through the game's own UI and checks the score, coin, rank and saved values
 * that result. ToBattle writes PlayerPrefs before Boot so the boot's load starts at a chosen
 * stage, then taps through the stage select. WaitFor steps frames until a condition holds,
 * optionally tapping along the way. Ready only lets a tap go ahead once its menu is booted and
 * enabled and no scene change is running. Some tests skip play and call BattleManager.Settled with
 * a preset pool, combo and hit points, so the result arithmetic can be checked exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Result screens, the battle tutorial, the thank-you credits and the debug menu, played as the player does.
public class ResultTests : GameTest
{
	/// <summary>
	/// The base constructor has already reset the statics, so this fixed seed gives each test the
	/// same random sequence.
	/// </summary>
	public ResultTests() { UnityEngine.Random.seed = 1; }

	// Runs frames until iDone, doing iEach every half second; fails past iSeconds.
	static void WaitFor(Func<bool> iDone, float iSeconds, Action iEach = null)
	{
		// Time is counted in Player.STEP increments rather than read from the game, so iSeconds
		// limits simulated time. The condition is checked before each step and once more after the
		// loop, so a condition met on the last step still passes.
		for (float t = 0; t < iSeconds && !iDone(); t += Player.STEP)
		{
			// Every fifteenth frame is half a second at the 30 frames a second that the debug
			// render test reads.
			if (iEach != null && Time.frameCount % 15 == 0) iEach();
			Wait(Player.STEP);
		}
		// Screen() is the failure message, so a timeout prints what was on screen.
		Assert.True(iDone(), Screen());
	}

	static bool Visible(string iButton) { return Player.Buttons().Any(b => b.name == iButton); }

	// The menu is up and takes taps.
	static bool Ready(string iMenu) { return !SceneManager.IsChangeScene() && IsBoot(iMenu) && UI_Manager.GetMenu<ELEZ_Menu>(iMenu, false).IsEnable(); }

	/// <summary>
	/// Matches a whole screen line: the trailing newline keeps a value of 2 from matching a line
	/// showing 20.
	/// </summary>
	static bool Shows(string iText, object iValue) { return Screen().Contains("text " + iText + ": " + iValue + "\n"); }

	/// <summary>
	/// Taps a fixed point in the battlefield, used as the player's attack while waiting.
	/// </summary>
	static void Fire() { Player.Tap(400, 200); }

	// A later run at stage iStage (tutorials done, no bonus pending), through the briefing into its battle.
	void ToBattle(int iStage, int iLatest = 0)
	{
		// The latest stage is never below the current one: ToBattle(1, 3) keeps 3, and
		// ToBattle(21) gives 21.
		iLatest = Math.Max(iStage, iLatest);
		// These are written before Boot so that the boot's load picks them up.
		foreach (string k in new[] { "TU_BATTLE_IsFinish", "TU_BRIEFING_IsFinish", "SeriousModeMessageDone", "IsDoneReviewQuestion" }) PlayerPrefs.SetInt(k, 1);
		PlayerPrefs.SetInt("DB_Count", 0);
		PlayerPrefs.SetInt("ST_CurrentID", iStage);
		PlayerPrefs.SetInt("ST_LatestID", iLatest);
		Boot();
		Tap("Start");
		WaitFor(() => Ready("Menu_StageSelect"), 10);
		// Each SubStage tap steps the selection back by one, so with latest 3 and stage 1 it taps
		// twice; the assert below confirms the stage reached.
		for (int i = iStage; i < iLatest; i++) { Tap("SubStage"); Wait(0.5f); }
		Tap("Start");
		WaitFor(() => BattleManager.IsBattle(), 20);
		Assert.Equal(iStage, Stages.GetCurrentStageID());
	}

	[Fact]
	public void WinningShowsTheScorePaysCoinsAndUnlocksTheNextStage()
	{
		ToBattle(1);
		// Fire repeats until the win menu boots, and Continue stays hidden while the count-ups
		// run.
		WaitFor(() => IsBoot("Menu_Result_Win"), 120, Fire);
		Assert.False(Visible("Continue"));
		Menu_Result_Win aWin = UI_Manager.GetMenu<Menu_Result_Win>("Menu_Result_Win", false);
		WaitFor(() => Visible("Continue"), 20, () => Player.Tap(400, 300));	// taps skip the count-ups

		// The total is the score plus both bonuses. On the newest stage the coins paid equal the
		// score, and with a fresh prefs file the wallet equals that too.
		int aScore = BattleManager.GetScore(), aTotal = BattleManager.GetTotalScore();
		Assert.True(aScore > 0 && BattleManager.GetMaxComboBonus() > 0 && BattleManager.GetHitpointBonus() > 0);
		Assert.Equal(aScore + BattleManager.GetMaxComboBonus() + BattleManager.GetHitpointBonus(), aTotal);
		Assert.Equal(aScore, BattleManager.GetAcquiredCoin());	// the newest stage pays in full
		Assert.Equal(aScore, Coin.Get());
		// Total is formatted with N0 group separators in the current culture, so 1450 would read
		// 1,450 under English.
		Assert.True(Shows("Score", aScore) && Shows("Total", aTotal.ToString("N0")) && Shows("AcquiredCoin", aScore), Screen());
		Assert.True(Shows("MaxCombo", ComboCounter.GetMaxComboCount()) && Shows("HitPointBonus", BattleManager.GetHitpointBonus()));

		Assert.True(BattleManager.IsNewRecord());
		Assert.True(aWin.NewRecordAnimation.isPlaying);
		Stage aStage = Stages.GetStage(1);
		Assert.Equal(3, aStage.GetScoreRank());	// stage 1 ranks 3 from 90
		Assert.Equal(aTotal, PlayerPrefs.GetInt("ST_001_HighScore"));
		Assert.Equal(3, PlayerPrefs.GetInt("ST_001_ScoreRank"));
		Assert.Equal(aScore, PlayerPrefs.GetInt("Coin_Count"));
		// Clearing the newest stage raises the latest ID from 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("ST_LatestID"));

		Tap("Continue");
		WaitFor(() => Ready("Menu_StageSelect"), 15);
		Assert.True(Shows("Number", 2));
	}

	// Left alone, the bits break the tower.
	static void Lose()
	{
		// With no taps the bits reach the tower. While the breaking animation plays, Retry and
		// Menu stay hidden, and the intact model is replaced by one BrokenTower animation.
		WaitFor(() => Ready("Menu_Result_Lose"), 120);
		Assert.True(BattleManager.GetHitPoint() <= 0);
		Assert.False(Visible("Retry") || Visible("Menu"));
		Assert.True(BattleManager.GetMap().IsPlayTowerAnimation());
		Assert.Empty(Host.Objects().Where(o => o.name.StartsWith("TowerModel")));
		Assert.Single(BattleManager.GetMap().Tower.GetComponentsInChildren<Animation>().Where(a => a.name.StartsWith("BrokenTower")));
		// Both buttons appear within five seconds, once the tower animation has stopped.
		WaitFor(() => Visible("Retry") && Visible("Menu"), 5);
		Assert.False(BattleManager.GetMap().IsPlayTowerAnimation());
		Assert.Single(UI_Manager.GetMenu<ELEZ_Menu>("Menu_Result_Lose", false).GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("Effect_Lose")));
	}

	[Fact]
	public void LosingBreaksTheTowerThenRetryRestartsAndMenuLeaves()
	{
		ToBattle(1);
		WaitFor(() => Coin.GetPoolCount() > 0, 20, Fire);	// a bit defeated, then none
		Lose();
		// Losing forfeits the pool: nothing reaches the wallet.
		Assert.Equal(0, Coin.Get());
		Assert.Equal(0f, Coin.GetPoolCount());
		Tap("Retry");
		WaitFor(() => BattleManager.IsBattle() && Ready("Menu_Battle"), 20);
		// Retry restores full hit points and one fresh tower model, so the second Lose runs the
		// same checks again.
		Assert.Equal(Tower.GetHitPoint(), BattleManager.GetHitPoint());
		Assert.Single(Host.Objects().Where(o => o.name.StartsWith("TowerModel")));
		Lose();
		Tap("Menu");
		WaitFor(() => Ready("Menu_StageSelect"), 20);
		// A loss unlocks nothing: latest stays at 1.
		Assert.Equal(1, Stages.GetLatestStageID());
	}

	[Fact]
	public void ClearingTheLastStageShowsTheThankYouCreditsOnce()
	{
		ToBattle(21);	// the last stage
		// Kept so that a later check can show that unlocking past stage 21 leaves this value
		// unchanged.
		float aRate = Stages.GetStage(21).EnemyAbilityRate;
		Func<bool> aFeverShown = () => Host.Objects().Any(o => o.name.StartsWith("Effect_Fever") && o.activeInHierarchy);
		WaitFor(() => Ready("Menu_Battle"), 5);
		Tap("Debug");	// the debug menu: Fever adds ten seconds, Win settles the battle
		WaitFor(() => Ready("Menu_Debug"), 5);
		// The debug menu pauses the game at timeScale 0.
		Assert.Equal(0f, Time.timeScale);
		Tap("Fever");
		Assert.Equal(10f, ComboCounter.GetFeverSeconds());
		Tap("Back");
		WaitFor(aFeverShown, 1);
		// Closing the menu resumes at normal speed, and the fever effect appears.
		Assert.True(ComboCounter.IsFever() && Time.timeScale == 1f);
		Tap("Debug");
		WaitFor(() => Ready("Menu_Debug"), 5);
		Tap("Win");
		// Checked right after the tap: Win has already cleared the fever effect.
		Assert.False(aFeverShown());
		WaitFor(() => Visible("Continue"), 40, () => Player.Tap(400, 300));
		Assert.True(BattleManager.IsVictory());
		// Clearing stage 21 sets the thank-you object, which Continue follows into the credits.
		Assert.NotNull(BattleManager.GetThankYouForPlaying());
		Tap("Continue");
		Assert.False(Visible("Continue"));
		WaitFor(() => Ready("Menu_Credits"), 5);
		Func<string, string> aText = n => Host.Objects().First(o => o.name == n && o.activeInHierarchy && o.GetComponent<SpriteText>() != null).GetComponent<SpriteText>().Text;
		Assert.Equal("Thank you for playing! / Special thanks: you", aText("Message") + " / " + aText("Text5"));
		// The seen flag is only saved on leaving the credits: it is still 0 here and 1 after Back.
		Assert.Equal(0, PlayerPrefs.GetInt("ThankYouForPlaying"));
		Tap("Back");
		WaitFor(() => Ready("Menu_Title"), 10);
		Assert.Equal(1, PlayerPrefs.GetInt("ThankYouForPlaying"));

		Tap("Start");	// a replay of the last stage ends without it
		WaitFor(() => Ready("Menu_StageSelect"), 10);
		// Progress past the last stage is kept; the item past it leaves the last stage's data alone.
		Assert.Equal(22, Stages.GetLatestStageID());
		Assert.Equal(aRate, Stages.GetStage(21).EnemyAbilityRate);
		Tap("Start");
		WaitFor(() => BattleManager.IsBattle(), 20);
		// Settled(true) ends the replay as a win without playing it; the saved flag keeps the
		// thank-you to once.
		BattleManager.Settled(true);
		Assert.Null(BattleManager.GetThankYouForPlaying());
	}

	[Fact]
	public void TheDebugMenuFromTheOptionsEditsTheGameAndRendersTheFrameRate()
	{
		Boot();
		Tap("Option");
		WaitFor(() => Ready("Menu_Option"), 5);
		Tap("Debug");
		WaitFor(() => Ready("Menu_Debug"), 5);
		Assert.Equal(0f, Time.timeScale);
		// The amount per Gold/Add is read from the menu's field, and GoldAdd/Add raises it by one.
		// If the field read 100, the wallet would go 100 then 100 + 101 = 201.
		int aAdd = int.Parse(UI_Manager.GetMenu<Menu_Debug>("Menu_Debug", false).CoinAdd.Text);
		Tap("Gold/Add");
		Assert.Equal(aAdd, Coin.Get());
		Tap("GoldAdd/Add");
		Tap("Gold/Add");
		Assert.Equal(aAdd + aAdd + 1, Coin.Get());
		Assert.True(Shows("Gold", Coin.Get()), Screen());
		Tap("Stage/Add");
		Tap("Stage/Add");
		// Two Stage/Add taps take latest from 1 to 3, shown zero-padded as 003.
		Assert.Equal(3, Stages.GetLatestStageID());
		Assert.True(Shows("Stage", "003"));
		Assert.False(Stages.IsUnlocked(10));
		Tap("UnlockAll");
		Assert.True(Stages.IsUnlocked(10) && Shows("UnlockAll", "True"));
		// UnlockAll toggles: a second tap locks stage 10 again, and the label no longer reads
		// True.
		Tap("UnlockAll");
		Assert.False(Stages.IsUnlocked(10) || Shows("UnlockAll", "True"));

		Tap("DebugRender");
		WaitFor(() => IsBoot("Menu_DebugRender"), 1);
		Wait(2);	// the first reading counts from the start
		// Under the test host, both the set rate and the measured rate read 30.00.
		Assert.True(Shows("FPSDefine", "30.00") && Shows("FPSReal", "30.00"), Screen());
		Tap("DebugRender");
		WaitFor(() => !IsBoot("Menu_DebugRender"), 2);

		Tap("ResetGame");	// the briefing, with no title menu left over it
		Assert.False(IsBoot("Menu_Debug"));
		Assert.True(SceneManager.IsChangeScene());
		Assert.Equal(0, Coin.Get());
		Assert.Equal(1, Stages.GetLatestStageID());
		// The -1 default tells a saved zero apart from a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("Coin_Count", -1));
		// The reset also undoes the debug menu's pause.
		Assert.Equal(1f, Time.timeScale);
		Wait(8);
		Assert.True(IsBoot("Menu_StageSelect") && !IsBoot("Menu_Option"), Screen());
	}

	/// <summary>
	/// The element of the party's currently active dragon.
	/// </summary>
	static Dragon.ELEMENT Active() { return BattleManager.GetDragonParty().GetActiveDragon().GetParam().Element; }

	// Taps the dragons on the tower until the acid one is active.
	static void TapAcidDragon()
	{
		// Locators are taken in tag order. Each viewport point from 0 to 1 is scaled to pixels, so
		// 0.5 on an 800-wide screen taps x 400. The loop stops once acid is active, and simply
		// ends if no tap activates it.
		foreach (GameObject g in Host.Objects().Where(o => o.tag.StartsWith("DragonLocator_")).OrderBy(o => o.tag))
		{
			if (Active() == Dragon.ELEMENT.ACID) return;
			Vector3 v = Camera.main.WorldToViewportPoint(g.transform.position);
			Player.Tap(v.x * UnityEngine.Screen.width, v.y * UnityEngine.Screen.height);
		}
	}

	[Fact]
	public void TheFirstStartPlaysTheBattleTutorialThroughAndSavesItDone()
	{
		Boot();
		Tap("Start");
		WaitFor(() => BattleManager.IsTutorial(), 10);
		Assert.Equal(Stages.TUTORIAL_ID, Stages.GetCurrentStageID());
		var aShown = new List<string>();
		// Each half-second step either answers an open dialog and records its text, or acts on the
		// last recorded message: a speed button, the acid dragon, or else an attack.
		WaitFor(() => BattleTutorial.IsFinish(), 300, () => {
			string aLast = aShown.LastOrDefault() ?? "";
			if (Ready("Dialog_Tutorial"))
			{
				Wait(0.5f);	// a dialog takes taps after half a second
				aShown.Add(UI_Manager.GetMenu<Dialog_Tutorial>("Dialog_Tutorial", false).Message.Text);
				Player.Tap(400, 240);
			}
			else if (aLast.Contains("speed up")) Player.TapButton("SpeedFast");
			else if (aLast.Contains("normal speed")) Player.TapButton("SpeedNomal");
			else if (aLast.Contains("acid dragon")) TapAcidDragon();
			else Fire();
		});
		// Exactly the 31 messages TutorialMessage_000 to TutorialMessage_030 must have appeared,
		// in order, each once.
		Assert.Equal(Enumerable.Range(0, 31).Select(i => GameStrings.GetString(string.Format("TutorialMessage_{0:000}", i))), aShown);
		Assert.Equal(Dragon.ELEMENT.ACID, Active());

		WaitFor(() => SceneManager.GetCurrentScene() == Game.Scene.BRIEFING, 120, Fire);
		// Finishing the tutorial saves its flag and moves on to the briefing.
		Assert.Equal(1, PlayerPrefs.GetInt("TU_BATTLE_IsFinish"));
		Assert.Equal(0, Coin.Get());	// the tutorial pays nothing and unlocks nothing
		Assert.Equal(1, Stages.GetLatestStageID());
	}

	[Fact]
	public void AReplayWinPaysHalfTheCoinsAndAnEqualScoreIsNoNewRecord()
	{
		// With a best of 1450 at rank 1 and latest set to 3, stage 1 is a replay.
		PlayerPrefs.SetInt("ST_001_HighScore", 1450);
		PlayerPrefs.SetInt("ST_001_ScoreRank", 1);
		ToBattle(1, 3);
		// Stage 1 sends five bits in all, the count behind the combo bonus.
		Assert.Equal(5, BattleManager.GetStageController().GetMaxAppearanceCount());
		Coin.SetPoolCount(1000);
		ComboCounter.AddCount(2);	// a combo of 2 of 5 bits
		BattleManager.AddHitPoint(-Tower.GetHitPoint() / 2);
		BattleManager.Settled(true);

		// The pool of 1000 becomes the score, and the replay pays half of it, 500. The combo of 2
		// gives 200 and half hit points give 250, so the total is 1000 + 200 + 250 = 1450. That
		// equals the saved best, so there is no new record and the rank stays 1.
		Assert.Equal(1000, BattleManager.GetScore());
		Assert.Equal(500, BattleManager.GetAcquiredCoin());
		Assert.Equal(200, BattleManager.GetMaxComboBonus());
		Assert.Equal(250, BattleManager.GetHitpointBonus());
		Assert.Equal(1450, BattleManager.GetTotalScore());
		Assert.Equal(1450, Stages.GetStage(1).GetHighScores());
		Assert.Equal(500, Coin.Get());
		Assert.Equal(0f, Coin.GetPoolCount());
		// A replay win leaves latest at 3.
		Assert.Equal(3, Stages.GetLatestStageID());
		Assert.False(BattleManager.IsNewRecord());
		Assert.Equal(1, Stages.GetStage(1).GetScoreRank());
		Assert.Equal(1, PlayerPrefs.GetInt("ST_001_ScoreRank"));
		Assert.Equal(500, PlayerPrefs.GetInt("Coin_Count"));
	}

	[Fact]
	public void TheScoreRankFollowsTheStageThresholds()
	{
		Boot();
		Stage aStage = Stages.GetStage(1);	// ranks from 30, 60 and 90
		int[] aScores = { 0, 29, 30, 59, 60, 89, 90, 100000 };
		// Each threshold is inclusive: 29 gives 0, 30 gives 1, 59 gives 1, 60 gives 2, 89 gives 2,
		// 90 gives 3, and there is no cap above.
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3, 3 }, aScores.Select(x => Stages.CalcScoreRank(aStage, x)));
	}
}
