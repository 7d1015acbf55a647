/*
 * Checks the stage select scene and its menus, including what a save keeps from one run to the
 * next. Later writes a returning player's save, and Briefing boots and taps Start on the title.
 * Restart quits, resets the host and comes back with the same save, so a test can see what was
 * kept. The tests tap named buttons, wait out menu changes and check Screen() text, booted menus,
 * static game state and stored PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class BriefingTests : GameTest
{
	// The save of a later run: both tutorials done, today's bonus taken, stages up to iLatest open.
	static void Later(int iLatest, int iCoins)
	{
		PlayerPrefs.SetInt("TU_BATTLE_IsFinish", 1);
		PlayerPrefs.SetInt("TU_BRIEFING_IsFinish", 1);
		PlayerPrefs.SetInt("ST_LatestID", iLatest);
		PlayerPrefs.SetInt("Coin_Count", iCoins);
		PlayerPrefs.SetInt("DB_Count", 0);
		// Stores today's date as the last bonus day. With DB_Count at 0, no daily bonus menu
		// opens.
		PlayerPrefs.SetString("DB_LastDate", DateTime.Now.Date.ToString());
	}

	// From the title into the briefing.
	void Briefing()
	{
		Boot();
		Tap("Start");
		Wait(5);
		Assert.True(IsBoot("Menu_StageSelect"));
	}

	// Quits this run (the game saves on quit) and starts the next one from the same save.
	void Restart()
	{
		Host.Quit();
		Host.Reset();
		Briefing();
	}

	static void TapScreen()
	{
		// Taps a fixed screen point, then waits 1 s. In these tests that pages a tutorial text on
		// or closes a message.
		Player.Tap(400, 240);
		Wait(1);
	}

	static void Custom(string iButton)
	{
		Tap(iButton);
		Wait(3);
	}

	[Fact]
	public void StageSelectArrowsChooseTheStageStartPlaysItTitleGoesBack()
	{
		Later(5, 0);
		Briefing();
		Tap("AddStage"); Wait(0.5f);
		Assert.Contains("text Number: 5", Screen());
		Tap("Title"); Wait(5);
		Assert.Equal(Game.Scene.TITLE, SceneManager.GetCurrentScene());
		Tap("Start"); Wait(5);
		// Back from the title, two SubStage taps and one AddStage give 4, since the earlier choice
		// of 5 is kept: 5 - 1 - 1 + 1.
		Tap("SubStage"); Wait(0.5f);
		Tap("SubStage"); Wait(0.5f);
		Tap("AddStage"); Wait(0.5f);
		Assert.Contains("text Number: 4", Screen());
		Tap("Start"); Wait(6);
		Assert.Equal(Game.Scene.BATTLE, SceneManager.GetCurrentScene());
		Assert.Equal(4, Stages.GetCurrentStageID());
	}

	[Fact]
	public void BriefingTutorialRunsOnTheFirstVisitOnly()
	{
		PlayerPrefs.SetInt("TU_BATTLE_IsFinish", 1);
		Briefing();
		Wait(1);
		Assert.Contains("Choose a stage to play here", Screen());
		// Four taps page through the first texts. The tutorial then leads to Upgrade, and three
		// more taps finish it.
		for (int i = 0; i < 4; i++) TapScreen();
		Custom("Upgrade");
		Assert.True(IsBoot("Menu_Custom"));
		Assert.Contains("upgrade the dragons", Screen());
		for (int i = 0; i < 3; i++) TapScreen();
		Wait(2);
		Assert.True(IsBoot("Menu_StageSelect"));
		Assert.True(BriefingTutorial.IsFinish());
		Restart();
		Wait(2);
		Assert.False(IsBoot("Dialog_Tutorial"));
		Assert.True(BriefingTutorial.IsFinish());
	}

	[Fact]
	public void DailyBonusIsShownOnceADayAndPaysCoins()
	{
		Later(1, 0);
		PlayerPrefs.SetInt("DB_Count", 1);
		Briefing();
		Assert.True(IsBoot("Menu_DailyBonus"));
		// Day2 is not payable and pays nothing. Day1 pays 100 coins and moves the stored index to
		// 1.
		Tap("Day2"); Wait(3);
		Assert.Equal(0, Coin.Get());
		Tap("Day1"); Wait(4);
		Assert.Contains("You received 100 coins!", Screen());
		Assert.Equal(100, Coin.Get());
		Tap("OK"); Wait(1);
		TapScreen();
		Assert.False(IsBoot("Menu_DailyBonus"));
		Assert.Equal(1, PlayerPrefs.GetInt("DB_Index", 0));
		Restart();
		Assert.False(IsBoot("Menu_DailyBonus"));
		Assert.Equal(100, Coin.Get());
	}

	[Fact]
	public void ReviewQuestionIsAskedOnceAtStage11()
	{
		Later(11, 0);
		Briefing();
		Assert.Contains("Would you like to write a review?", Screen());
		Tap("Yes"); Wait(1);
		Assert.False(IsBoot("Dialog_Common"));
		Assert.True(IsBoot("Menu_StageSelect"));
		Restart();
		Assert.False(IsBoot("Dialog_Common"));
	}

	[Fact]
	public void SeriousModeMessageComesOnceBeforeStage21()
	{
		// At stage 21, Start first shows the message and stays in the briefing, and a tap goes on
		// to the battle. After a restart, Start goes straight to the battle.
		Later(21, 0);
		Briefing();
		Tap("Start"); Wait(3);
		Assert.Contains("the bits get serious", Screen());
		Assert.Equal(Game.Scene.BRIEFING, SceneManager.GetCurrentScene());
		TapScreen(); Wait(5);
		Assert.Equal(Game.Scene.BATTLE, SceneManager.GetCurrentScene());
		Assert.Equal(21, Stages.GetCurrentStageID());
		Restart();
		Tap("Start"); Wait(6);
		Assert.Equal(Game.Scene.BATTLE, SceneManager.GetCurrentScene());
	}

	[Fact]
	public void CustomShowsDragonTowerAndGimmickDetails()
	{
		Later(1, 0);
		Briefing();
		Custom("Upgrade");
		Assert.DoesNotContain("button On", Screen());
		Custom("Dragon_2");
		string s = Screen();
		Assert.Contains("text CurrentValue_001: 6", s);
		Assert.Contains("text NextValue_001: 8", s);
		Assert.Contains("text CurrentValue_004: 100%", s);
		Custom("Back");
		Custom("Tower");
		Assert.Contains("text CurrentValue_001: 100", Screen());
		Assert.Contains("text NextValue_001: 130", Screen());
		Custom("Back");
		Custom("Gimmick");
		Assert.Contains("text LevelCurrent: Lv.0", Screen());
		Assert.Contains("text NextValue_003: 2", Screen());
		Assert.Contains("text Upgrade: 200", Screen());
	}

	[Fact]
	public void UpgradeAsksThenPaysAndRaisesTheRankOrReportsTheShortage()
	{
		// 250 coins are enough for one 100-coin upgrade but not for the one after it.
		Later(1, 250);
		Briefing();
		Custom("Upgrade");
		Custom("Dragon_1");
		Assert.Contains("text Upgrade: 100", Screen());
		Tap("Upgrade"); Wait(1);
		Tap("No"); Wait(1);
		Assert.Equal(250, Coin.Get());
		Assert.Equal(1, Dragons.GetDragon(1).GetCurrentCustomRank());
		Tap("Upgrade"); Wait(1);
		// Yes pays 100 and raises the rank to 2 with attack power 14. It saves the rank and the
		// coins to PlayerPrefs at once.
		Tap("Yes"); Wait(2);
		Assert.Equal(150, Coin.Get());
		Assert.Equal(2, Dragons.GetDragon(1).GetCurrentCustomRank());
		Assert.Equal(14f, Dragons.GetDragon(1).GetAttackPower());
		Assert.Contains("text LevelCurrent: Lv.2", Screen());
		Assert.Equal(2, PlayerPrefs.GetInt("Dragon_001CustomRank", 0));
		Assert.Equal(150, PlayerPrefs.GetInt("Coin_Count", 0));
		// The next upgrade costs more than the 150 left, so only the shortage message appears and
		// nothing changes.
		Tap("Upgrade"); Wait(1);
		Assert.Contains("You do not have enough coins.", Screen());
		Tap("OK"); Wait(1);
		Assert.Equal(150, Coin.Get());
		Assert.Equal(2, Dragons.GetDragon(1).GetCurrentCustomRank());
	}

	[Fact]
	public void GimmickSwitchTurnsTheEarthSpikeOnAndOff()
	{
		Later(1, 0);
		PlayerPrefs.SetInt("EarthSpike_CustomRank", 1);
		Briefing();
		Custom("Upgrade");
		Assert.False(EarthSpike.IsActive());
		Assert.DoesNotContain("button Off", Screen());
		Tap("On"); Wait(0.5f);
		Assert.True(EarthSpike.IsActive());
		Tap("Off"); Wait(0.5f);
		Assert.False(EarthSpike.IsActive());
		Assert.DoesNotContain("button Off", Screen());
	}

	// The detail menu reads the next rank's row: the last upgrade shows MAX next, a maxed tower has none.
	[Fact]
	public void CustomTablesGiveEachRankItsValuesAndCostUpToTheMax()
	{
		Later(1, 0);
		PlayerPrefs.SetInt("Tower_CustomRank", 5);
		PlayerPrefs.SetInt("Dragon_003CustomRank", 4);
		Briefing();
		// A lookup outside a table gives null: custom 6, rate 4 of custom 1, tower custom 6 and
		// earth spike custom 0.
		Assert.Equal(100, DragonCustoms.GetCustom(2).GetCustomRate(3).UpgradeCost);
		Assert.Null(DragonCustoms.GetCustom(6));
		Assert.Null(DragonCustoms.GetCustom(1).GetCustomRate(4));
		Assert.Equal(11f, Dragons.GetDragon(3).GetAttackPower());
		Assert.Equal(1.3f, Dragons.GetDragon(3).GetSpecializedRate());
		Assert.Equal(280f, Tower.GetHitPoint());
		Assert.Equal(250, TowerCustoms.GetCustom(3).UpgradeCost);
		Assert.Null(TowerCustoms.GetCustom(6));
		// At rank 0 the earth spike has power 0. Set to rank 4 and reflected, it has power 25, an
		// interval of 5 and a count of 5.
		Assert.Equal(0f, EarthSpike.GetPower());
		EarthSpike.SetupCustomRank(4);
		EarthSpike.ReflectCustomValue();
		Assert.Equal(25f, EarthSpike.GetPower());
		Assert.Equal(5f, EarthSpike.GetAttackInterval());
		Assert.Equal(5, EarthSpike.GetAttackCount());
		Assert.Equal(1600, EarthSpikeCustoms.GetCustom(5).UpgradeCost);
		Assert.Null(EarthSpikeCustoms.GetCustom(0));
		Custom("Upgrade");
		Custom("Dragon_3");
		Assert.Contains("text LevelNext: Lv.MAX", Screen());
		Assert.Contains("text Upgrade: 1000", Screen());
		Custom("Back");
		Custom("Tower");
		Assert.Contains("text LevelCurrent: Lv.MAX", Screen());
		Assert.DoesNotContain("button Upgrade", Screen());
	}

	[Fact]
	public void DailyBonusCountsConsecutiveDaysRestartsAfterAGapAndWrapsAfterDay7()
	{
		Later(1, 0);
		// The last bonus was yesterday at index 3, so boot makes one bonus payable at index 3 and
		// stores today as the last date.
		PlayerPrefs.SetString("DB_LastDate", DateTime.Now.Date.AddDays(-1).ToString());
		PlayerPrefs.SetInt("DB_Index", 3);
		Boot();
		Assert.Equal(1, DailyBonuses.GetPayableBonusCount());
		Assert.Equal(3, DailyBonuses.GetPayableBonusIndex());
		Assert.Equal(DateTime.Now.Date.ToString(), PlayerPrefs.GetString("DB_LastDate", ""));
		// A last date of yesterday adds another day, giving 2 payable. A future date adds none, so
		// 2 stays.
		DailyBonuses.SetLastBonusDate(DateTime.Now.Date.AddDays(-1));
		Wait(0.1f);
		Assert.Equal(2, DailyBonuses.GetPayableBonusCount());
		DailyBonuses.SetLastBonusDate(DateTime.Now.Date.AddDays(1));
		Wait(0.1f);
		Assert.Equal(2, DailyBonuses.GetPayableBonusCount());
		// A gap of two days restarts the streak: 1 payable and the index back to 0.
		DailyBonuses.SetLastBonusDate(DateTime.Now.Date.AddDays(-2));
		Wait(0.1f);
		Assert.Equal(1, DailyBonuses.GetPayableBonusCount());
		Assert.Equal(0, DailyBonuses.GetPayableBonusIndex());
		// Index 9, past the last day, still pays day 7 with 500 coins. It then wraps the index to
		// 0 and leaves nothing payable.
		DailyBonuses.SetPayableBonusIndex(9);
		Assert.Equal(7, DailyBonuses.PayDailyBonus().ID);
		Assert.Equal(500, Coin.Get());
		Assert.Equal(0, DailyBonuses.GetPayableBonusIndex());
		Assert.Equal(0, DailyBonuses.GetPayableBonusCount());
	}

	[Fact]
	public void CoinsClampAtZeroAndMaxAndSaturateOnOverflow()
	{
		Coin.Set(-1);
		Assert.Equal(0, Coin.Get());
		Coin.Set(Coin.MAX + 1);
		Assert.Equal(Coin.MAX, Coin.Get());
		Coin.Set(Coin.MAX - 10);
		// Add returns what was actually added: 50 on MAX - 10 adds only 10.
		Assert.Equal(10, Coin.Add(50));
		Assert.Equal(Coin.MAX, Coin.Get());
		Coin.Set(5);
		// int.MaxValue on 5 stops at MAX instead of overflowing, so it adds MAX - 5.
		Assert.Equal(Coin.MAX - 5, Coin.Add(int.MaxValue));
		Assert.Equal(Coin.MAX, Coin.Get());
		Coin.Set(30);
		Assert.Equal(-30, Coin.Add(-100));
		Assert.Equal(0, Coin.Get());
	}
}
