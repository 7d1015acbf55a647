/*
 * Each test sets up a saved game, boots it and plays a battle through the test host. StartBattle
 * writes the save, seeds the random generator, boots, and taps Start on the title and again on the
 * stage select. WaitFor advances the host frame by frame until a condition holds, Enemies collects
 * the live enemy controllers, and TapAt turns a world point into a screen tap. Each test then
 * alternates taps, simulated waits and assertions on battle state, static counters, scene objects
 * and the text of Screen().
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle, played from the briefing of a later run (both tutorials done, no daily bonus due).
public class BattleTests : GameTest
{
	/// <summary>
	/// Prefs are written before Boot so the game finds them as it loads, and ST_CurrentID and
	/// ST_LatestID both point at iStage. Each extra entry is "Key=Value" with an integer value:
	/// "Tower_CustomRank=5" sets that key to 5. An entry without '=' throws.
	/// </summary>
	void StartBattle(int iStage, params string[] iPrefs)
	{
		PlayerPrefs.SetInt("TU_BATTLE_IsFinish", 1);
		PlayerPrefs.SetInt("TU_BRIEFING_IsFinish", 1);
		PlayerPrefs.SetInt("DB_Count", 0);
		PlayerPrefs.SetInt("ST_CurrentID", iStage);
		PlayerPrefs.SetInt("ST_LatestID", iStage);
		// Set before Boot so the random draws made during the battle repeat from run to run, which
		// keeps the timed assertions below repeatable.
		UnityEngine.Random.seed = 1;
		foreach (string p in iPrefs) PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		Boot();
		Tap("Start");
		Wait(6);
		Tap("Start");
		WaitFor(() => BattleManager.IsBattle() && !SceneManager.IsChangeScene(), 10);
		Assert.Equal(Game.Scene.BATTLE, SceneManager.GetCurrentScene());
		Assert.False(BattleManager.IsTutorial());
	}

	/// <summary>
	/// The condition is checked before every frame, so one that already holds costs no frame.
	/// Otherwise the host advances one Player.STEP frame at a time, and the test fails with "timed
	/// out" once iSeconds of simulated time have passed. With a step of 0.05 s and 3 s allowed,
	/// about 60 frames run before that failure.
	/// </summary>
	static void WaitFor(Func<bool> iDone, float iSeconds)
	{
		for (float t = 0; !iDone(); t += Player.STEP)
		{
			Assert.True(t < iSeconds, "timed out");
			Host.Frame(Player.STEP);
		}
	}

	/// <summary>
	/// Only objects that are active in the hierarchy, on layer 9 and carry an EnemyController
	/// count, so an enemy deactivated after its defeat drops out of the list.
	/// </summary>
	static EnemyController[] Enemies()
	{
		return Host.Objects().Where(o => o.activeInHierarchy && o.layer == 9 && o.GetComponent<EnemyController>() != null)
			.Select(o => o.GetComponent<EnemyController>()).ToArray();
	}

	// A touch on the screen where the world point shows.
	static void TapAt(Vector3 iWorld)
	{
		// Viewport coordinates run from 0 to 1 across the view, so scaling them by the screen size
		// gives pixels: viewport (0.5, 0.25) on an 800 x 480 screen taps (400, 120).
		Vector3 v = Camera.main.WorldToViewportPoint(iWorld);
		Player.Tap(v.x * UnityEngine.Screen.width, v.y * UnityEngine.Screen.height);
	}

	[Fact]
	public void WavesSendEnemiesThatWalkToTheTowerAndWearItDown()
	{
		StartBattle(1);
		Wait(0.1f);
		EnemyController aFirst = Assert.Single(Enemies());
		Assert.Equal(ENEMY_STATE.WALK, aFirst.GetState());
		Vector3 aStart = aFirst.transform.position;
		Wait(1);
		// Vector3.back * 2.3 is the point (0, 0, -2.3), which these tests treat as the spot the
		// enemies head for. After 1 s the enemy must be at least 0.8 units nearer to it.
		Assert.True(Vector3.Distance(aFirst.transform.position, Vector3.back * 2.3f) < Vector3.Distance(aStart, Vector3.back * 2.3f) - 0.8f);
		WaitFor(() => aFirst.GetState() == ENEMY_STATE.ATTACK, 8);
		// The attack has begun but the hit points are still full; 2.1 s later the tower has lost
		// 2. The damage therefore comes after the attack starts, not with it.
		Assert.Equal(100, BattleManager.GetHitPoint());
		Wait(2.1f);
		Assert.Equal(98, BattleManager.GetHitPoint());
		WaitFor(() => Enemies().Length == 4, 6);
	}

	[Fact]
	public void ATapOnTheFieldFiresTheActiveDragonAndItsBlastDefeatsTheEnemy()
	{
		StartBattle(1);
		Wait(0.1f);
		EnemyController aEnemy = Assert.Single(Enemies());
		WaitFor(() => aEnemy.GetState() == ENEMY_STATE.ATTACK, 8);
		DragonController aDragon = BattleManager.GetDragonParty().GetActiveDragon();
		Assert.Equal(Dragon.ELEMENT.FIRE, aDragon.GetParam().Element);
		TapAt(aEnemy.transform.position);
		// InRange is used rather than Equal, so any value from 40 to 41 after the shot passes.
		Assert.InRange(aDragon.GetRemainingAttackPoint(), 40, 41);
		Assert.Single(Host.Objects(), o => o.GetComponent<Shell>() != null);
		WaitFor(() => aEnemy.IsDead(), 3);
		Assert.Equal(ENEMY_STATE.DEAD, aEnemy.GetState());
		Wait(0.1f);
		Assert.Contains("text Score: 10", Screen());
		Assert.Equal(1, ComboCounter.GetCount());
		// The bits counter: one bit of enemy 1, shown as a small icon with the first grade when the blast ends.
		Assert.Equal(1, BitsCounter.GetCounts()[0]);
		WaitFor(() => BitsCounter.IsCommit(), 1);
		Assert.Single(Host.Objects(), o => o.name.StartsWith("UI_Bits_S_001") && !o.GetComponent<UIButton>().IsHidden());
		Assert.True(Host.Objects().Single(o => o.name.StartsWith("UI_Good")).activeInHierarchy);
		WaitFor(() => !aEnemy.gameObject.activeInHierarchy, 3.5f);
	}

	[Fact]
	public void OneBlastOnAGroupChainsACombo_PaysItsBonusAndStartsTheFever()
	{
		StartBattle(1);
		WaitFor(() => Enemies().Count(e => e.GetState() == ENEMY_STATE.ATTACK) == 4, 15);
		EnemyController[] aGroup = Enemies();
		// Taps the mean of the four positions, that is the Aggregate sum divided by 4. For
		// example, enemies at x = -1, -0.5, 0.5 and 1 on one z give x = 0 on that z, so one blast
		// can reach them all.
		TapAt(aGroup.Aggregate(Vector3.zero, (a, e) => a + e.transform.position) / 4);
		WaitFor(() => aGroup.All(e => e.IsDead()), 3);
		Assert.Equal(4, ComboCounter.GetCount());
		// Compared to three decimal places because the pool is a float. The terms 10, 11, 12 and
		// 13 add up to 46. They equal 10 times the bonus rates 1, 1.1 and 1.2 checked in the last
		// test, continued to 1.3.
		Assert.Equal(10 + 11 + 12 + 13, Coin.GetPoolCount(), 3);
		Wait(0.1f);
		Assert.True(ComboCounter.IsFever());
		Assert.Contains(Host.Objects(), o => o.name.StartsWith("Effect_Fever"));
		DragonController aDragon = BattleManager.GetDragonParty().GetActiveDragon();
		Assert.All(BattleManager.GetDragonParty().GetDragons().Where(d => d != aDragon), d => Assert.True(d.GetComponent<Animation>().IsPlaying("fever000")));
		// In the fever a shot costs no attack points.
		float aPoint = aDragon.GetRemainingAttackPoint();
		TapAt(Vector3.back * 3.5f);
		Assert.Single(Host.Objects(), o => o.GetComponent<Shell>() != null);
		Assert.True(aDragon.GetRemainingAttackPoint() >= aPoint);
	}

	[Fact]
	public void TappingADragonSwitchesIt_IceSlowsAWalkerAndAcidPoisonsAGroupToDeath()
	{
		StartBattle(1);
		Wait(0.1f);
		EnemyController aEnemy = Assert.Single(Enemies());
		DragonParty aParty = BattleManager.GetDragonParty();
		TapAt(new Vector3(0, 2.5f, -1.5f));
		Assert.Equal(Dragon.ELEMENT.ICE, aParty.GetActiveDragon().GetParam().Element);
		Assert.Equal(new Vector3(0, 5, -1.5f), Host.Objects().Single(o => o.name.StartsWith("ActiveCursor")).transform.position);
		Wait(1);
		// Aimed where the walker will be when the lobbed shot lands.
		Vector3 p = aEnemy.transform.position;
		// Aims 1.5 units from the enemy along its way to the tower point. An enemy at (0, 0, -9.3)
		// gives the direction (0, 0, 1) and a tap at (0, 0, -7.8).
		TapAt(p + (Vector3.back * 2.3f - p).normalized * 1.5f);
		WaitFor(() => aEnemy.GetSlowRate() == 0.5f, 3);
		Assert.False(aEnemy.IsDead());
		Wait(0.1f);
		p = aEnemy.transform.position;
		Wait(1);
		// While slowed it covers about 0.5 units in 1 s, rounded to one decimal. That is half the
		// 1 unit a second implied by the 2 units covered at double speed in the SpeedFast test.
		Assert.Equal(0.5f, Vector3.Distance(p, aEnemy.transform.position), 1);
		Wait(2.1f);
		Assert.Equal(1, aEnemy.GetSlowRate());

		TapAt(new Vector3(1.5f, 2.5f, -1.5f));
		Assert.Equal(Dragon.ELEMENT.ACID, aParty.GetActiveDragon().GetParam().Element);
		WaitFor(() => Enemies().Count(e => e.GetState() == ENEMY_STATE.ATTACK) == 3, 15);
		EnemyController[] aGroup = Enemies().Where(e => e != aEnemy).ToArray();
		TapAt(aGroup.Aggregate(Vector3.zero, (a, e) => a + e.transform.position) / 3);
		WaitFor(() => !Host.Objects().Any(o => o.GetComponent<Shell>() != null), 3);
		// The acid blast does not kill by itself. After 2.5 s every enemy of the group still
		// lives, and within another 0.6 s the poison has killed them all.
		Wait(2.5f);
		Assert.DoesNotContain(aGroup, e => e.IsDead());
		Wait(0.6f);
		Assert.All(aGroup, e => Assert.True(e.IsDead()));
	}

	[Fact]
	public void SpeedFastDoublesTheBattleTimeUntilSpeedNomal_AndAPauseKeepsIt()
	{
		StartBattle(1);
		Wait(0.1f);
		EnemyController aEnemy = Assert.Single(Enemies());
		Tap("SpeedFast");
		Assert.Equal(2, Time.timeScale);
		Assert.DoesNotContain("button SpeedFast", Screen());
		Vector3 p = aEnemy.transform.position;
		Wait(1);
		Assert.Equal(2, Vector3.Distance(p, aEnemy.transform.position), 1);
		// Pausing and then resuming keeps the double speed instead of going back to 1.
		Tap("Pause");
		Wait(1);
		Tap("Resume");
		Wait(1);
		Assert.Equal(2, Time.timeScale);
		Tap("SpeedNomal");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("button SpeedFast", Screen());
	}

	[Fact]
	public void PauseStopsTheBattle_ResumeGoesOn_RetryRestartsTheStage_QuitGameAsksAndLeaves()
	{
		StartBattle(1);
		Wait(0.1f);
		EnemyController aEnemy = Assert.Single(Enemies());
		Tap("Pause");
		Wait(1);
		Assert.True(IsBoot("Menu_Pause"));
		Assert.True(BattleManager.IsPause());
		Assert.Equal(0, Time.timeScale);
		Vector3 p = aEnemy.transform.position;
		Wait(1);
		// Assert.Equal on Vector3 goes through its Equals, which treats positions within a squared
		// distance of 1e-10 as equal. So the enemy has not moved during the paused second.
		Assert.Equal(p, aEnemy.transform.position);
		Tap("Resume");
		Wait(1);
		Assert.False(BattleManager.IsPause());
		Assert.NotEqual(p, aEnemy.transform.position);

		// Waits until the tower has been hit, so the retry has some state to reset; the old
		// instance is kept to recognise the new BattleManager.
		WaitFor(() => BattleManager.GetHitPoint() < 100, 8);
		BattleManager aBattle = BattleManager.GetInstance();
		Tap("Pause");
		Wait(1);
		Tap("Retry");
		Wait(1);
		Assert.Contains("Restart", Screen());
		Tap("No");
		Wait(1);
		Assert.True(BattleManager.IsPause());
		Tap("Retry");
		Wait(1);
		Tap("Yes");
		WaitFor(() => BattleManager.GetInstance() != aBattle && BattleManager.IsBattle() && !SceneManager.IsChangeScene(), 10);
		Assert.Equal(100, BattleManager.GetHitPoint());
		Assert.Equal(1, Time.timeScale);
		Assert.True(BattleManager.GetStageController().GetSeconds() < 1);
		Assert.Single(Enemies());

		Tap("Pause");
		Wait(1);
		Tap("QuitGame");
		Wait(1);
		Tap("Yes");
		Wait(6);
		Assert.Equal(Game.Scene.BRIEFING, SceneManager.GetCurrentScene());
		Assert.True(IsBoot("Menu_StageSelect"));
	}

	[Fact]
	public void TheEarthSpikeGimmickStrikesTheFieldByItselfAndDefeatsEnemies()
	{
		// Switches the earth spike gimmick on at rank 1 and raises the tower to rank 5, which
		// BriefingTests shows gives 280 hit points.
		StartBattle(1, "EarthSpike_CustomRank=1", "EarthSpike_IsActive=1", "Tower_CustomRank=5");
		Func<Attack_EarthSpike[]> aSpikes = () => Host.Objects().Select(o => o.GetComponent<Attack_EarthSpike>()).Where(a => a != null).ToArray();
		WaitFor(() => aSpikes().Length > 0, 10);
		Assert.InRange(BattleManager.GetStageController().GetSeconds(), 8, 9.6f);
		Assert.All(aSpikes(), a => Assert.Equal(10, a.GetPower()));
		Assert.All(aSpikes(), a => Assert.True(Mathf.Abs(a.transform.position.x) <= 3 && a.transform.position.z >= -7 && a.transform.position.z <= -3));
		// Waits up to 40 s until some bits are counted, that is, until an enemy is defeated
		// although no tap was made.
		WaitFor(() => BitsCounter.GetTotalCount() > 0, 40);
		Assert.InRange(aSpikes().Length, 1, 2);
	}

	[Fact]
	public void ACannonEnemyStopsAfarAndShellsTheTower_ShotsStillReachIt()
	{
		StartBattle(5);
		Wait(0.1f);
		EnemyController aCannon = Assert.Single(Enemies());
		Assert.Equal(Enemy.TYPE.CANNON, aCannon.GetEnemyType());
		WaitFor(() => aCannon.GetState() == ENEMY_STATE.ATTACK, 6);
		Assert.InRange(Vector3.Distance(aCannon.transform.position, Vector3.back * 2.3f), 5.3f, 5.5f);
		WaitFor(() => Host.Objects().Any(o => o.GetComponent<Attack_EnemyShell>() != null), 4.1f);
		Assert.Equal(100, BattleManager.GetHitPoint());
		WaitFor(() => BattleManager.GetHitPoint() < 100, 3);
		// The shell takes 3 x 1.4 = 4.2, which leaves 95.8, compared to three decimals. This is
		// the same 1.4 factor as in the cannon's HP below.
		Assert.Equal(100 - 3 * 1.4f, BattleManager.GetHitPoint(), 3);
		Assert.DoesNotContain(Host.Objects(), o => o.GetComponent<Attack_EnemyShell>() != null);
		// It stands at the left edge of the screen, still in reach: three fire blasts (10 each) take its 20 x 1.4 HP.
		for (int i = 0; i < 3; i++)
		{
			TapAt(aCannon.transform.position);
			Wait(0.6f);
		}
		WaitFor(() => aCannon.IsDead(), 3);
	}

	[Fact]
	public void AirborneEnemiesDropUnderParachutes_AShotKnocksThemDownUnhurtAndTheyLandAndWalk()
	{
		StartBattle(8);
		WaitFor(() => Enemies().Count(e => e.GetState() == ENEMY_STATE.AIRBORNE) == 3, 8);
		// Sorted by x, so the first two are the left pair that the shot below aims at.
		EnemyController[] aAir = Enemies().Where(e => e.GetState() == ENEMY_STATE.AIRBORNE).OrderBy(e => e.transform.position.x).ToArray();
		Assert.Equal(3, Host.Objects().Count(o => o.GetComponent<Parachute>() != null));
		// They hang at height 0.7 over z = -7 and have sunk to 0.6 a second later, rounded to one
		// decimal.
		Assert.All(aAir, e => Assert.Equal(0.7f, e.transform.position.y, 1));
		Assert.All(aAir, e => Assert.Equal(-7, e.transform.position.z, 1));
		Wait(1);
		Assert.All(aAir, e => Assert.Equal(0.6f, e.transform.position.y, 1));
		// A shot under the left two (side by side) takes them out of their parachutes; the blast does them no harm.
		TapAt(new Vector3(aAir[0].transform.position.x, 0, -7));
		WaitFor(() => aAir[0].GetState() == ENEMY_STATE.WALK, 3);
		Wait(0.1f);
		Assert.All(aAir.Take(2), e => Assert.True(e.GetState() == ENEMY_STATE.WALK && !e.IsDead() && e.transform.position.y == 0));
		Assert.Equal(ENEMY_STATE.AIRBORNE, aAir[2].GetState());
		Assert.Single(Host.Objects(), o => o.GetComponent<Parachute>() != null);
		WaitFor(() => aAir[2].GetState() != ENEMY_STATE.AIRBORNE, 6);
		Assert.Equal(ENEMY_STATE.WALK, aAir[2].GetState());
		Assert.InRange(aAir[2].transform.position.y, 0, 0.08f);
		Wait(1);
		Assert.DoesNotContain(Host.Objects(), o => o.GetComponent<Parachute>() != null);
	}

	// Rules: what the stage's waves really send is the appearance count the combo and the result rest on.
	[Fact]
	public void TheAppearanceCountOfAStageIsWhatItsWavesSend()
	{
		StartBattle(5);
		Assert.Equal(5, StageController.CalcAppearanceCount(Stages.GetStage(1)));
		BattleManager.SetPauseEnemy(true);
		Tap("SpeedFast");
		StageController aStage = BattleManager.GetStageController();
		// Stage 5's count, written as its wave terms: 1 + 14 + 1 + 3 = 19.
		Assert.Equal(1 + 7 * 2 + 1 + 3, aStage.GetMaxAppearanceCount());
		WaitFor(() => aStage.IsFinish(), 20);
		Assert.Equal(aStage.GetMaxAppearanceCount(), EnemyPool.GetActiveCount());
		Assert.Equal(aStage.GetMaxAppearanceCount(), Enemies().Length);
		Assert.All(Stages.GetStages(), st => Assert.True(StageController.CalcAppearanceCount(st) > 0));
	}

	[Fact]
	public void DamageFollowsElementRatesAndStageAbility_CountsADefeatOnce_IceSlowsForAWhile_AcidTicks()
	{
		StartBattle(3);
		Func<int, EnemyController> aNew = id => EnemyPoints.GenerateEnemy(global::Enemies.GetEnemy(id), 10, false).GetComponent<EnemyController>();
		// Enemy 2 on stage 3: HP 8 x 1.2, fire x1.5, acid x0.8; 12 coins x 1.1.
		EnemyController a = aNew(2);
		// Trace with 9.6 HP: acid 6 x 0.8 = 4.8 leaves 4.8, fire 3 x 1.5 = 4.5 leaves 0.3, 0.2
		// leaves 0.1, and the next 0.2 defeats it. Damage returns true once the enemy is dead, and
		// also for the extra fire hit after that. That hit adds no second bit, combo or coins.
		Assert.False(a.Damage(6, Dragon.ELEMENT.ACID));
		Assert.False(a.Damage(3, Dragon.ELEMENT.FIRE));
		Assert.False(a.Damage(0.2f, 1));
		Assert.True(a.Damage(0.2f, 1));
		Assert.True(a.Damage(10, Dragon.ELEMENT.FIRE));
		Assert.Equal(1, BitsCounter.GetCounts()[1]);
		Assert.Equal(1, ComboCounter.GetCount());
		Assert.Equal(12 * 1.1f, Coin.GetPoolCount(), 3);

		// Enemy 3: HP 30 x 1.2, ice x1.2, acid x1.5; the ice dragon slows to 0.5 for 3 s, the acid one ticks 2 a second for 4 s.
		EnemyController b = aNew(3), c = aNew(3);
		// 36 HP: ice 10 x 1.2 = 12 leaves 24 and slows b; acid 10 x 1.5 = 15 leaves 21 on c and
		// does not slow it.
		Assert.False(b.Damage(10, Dragon.ELEMENT.ICE));
		Assert.Equal(0.5f, b.GetSlowRate());
		Assert.False(c.Damage(10, Dragon.ELEMENT.ACID));
		Assert.Equal(1, c.GetSlowRate());
		Wait(2.9f);
		Assert.Equal(0.5f, b.GetSlowRate());
		Wait(0.5f);
		Assert.Equal(1, b.GetSlowRate());
		Assert.False(b.Damage(23.9f, 1));
		Assert.True(b.Damage(0.2f, 1));
		// c lost 15, then three acid ticks of 2 x 1.5 = 3 during the 3.4 s waited, which leaves 36
		// - 15 - 9 = 12. 11.9 leaves 0.1 and 0.2 finishes it.
		Assert.False(c.Damage(36 - 15 - 3 * 3 - 0.1f, 1));
		Assert.True(c.Damage(0.2f, 1));
	}

	[Fact]
	public void ComboBonusGrowsWithTheChain_TheChainLapses_FeverComesAtFortyPercent_ABigBitsCommitFeedsIt()
	{
		StartBattle(1);
		Assert.Equal(new[] { 1, 1.1f, 1.2f, 2, 2 }, new[] { 1, 2, 3, 10, 25 }.Select(n => ComboBonuses.GetBonusRate(n)));
		// With 10 appearances, a fever needs 40% of them, that is 4 in the combo. Three of four
		// gives the 0.75 below.
		ComboCounter.SetMaxAppearanceCount(10);
		Assert.Equal(new[] { 1, 1.1f, 1.2f }, new[] { 1, 1, 1 }.Select(n => ComboCounter.AddCount(n)));
		Assert.Equal(0.75f, ComboCounter.CalcFeverRate());
		Transform aIcon = Host.Objects().First(o => o.name == "BitsIcon").transform;
		// With no new defeat for 3.1 s the chain lapses: the count drops to 0 and the maximum of 3
		// is kept. A new chain starts at rate 1, and 3 more reach the 4 that start a 40 s fever.
		Wait(3.1f);
		Assert.True(aIcon.localPosition.y > 0, "the bits icon climbs the fever gauge");
		Assert.Equal(0, ComboCounter.GetCount());
		Assert.Equal(3, ComboCounter.GetMaxComboCount());
		Assert.Equal(1, ComboCounter.AddCount(1));
		Assert.False(ComboCounter.IsFever());
		ComboCounter.AddCount(3);
		Wait(0.1f);
		Assert.True(ComboCounter.IsFever());
		Assert.Equal(40, ComboCounter.GetFeverSeconds(), 0);
		ComboCounter.AddCount(4);
		Assert.Equal(0, ComboCounter.CalcFeverRate());
		ComboCounter.SetFeverSeconds(0);

		BitsCounter.AddCount(1, 9);
		BitsCounter.Commit(true);
		Assert.Equal(9, Host.Objects().Count(o => o.name.StartsWith("UI_Bits_S_001") && !o.GetComponent<UIButton>().IsHidden()));
		Assert.Equal(0, ComboCounter.CalcFeverRate());
		// Twelve bits of enemy 3 show as one large and two small icons, so a large icon stands for
		// ten. This commit shows UI_Strike and fills the rate to 1.
		BitsCounter.AddCount(3, 12);
		BitsCounter.AddCount(1, 3);
		BitsCounter.Commit(true);
		Assert.Equal(new[] { 1, 2 }, new[] { "UI_Bits_L_003", "UI_Bits_S_003" }.Select(n => Host.Objects().Count(o => o.name.StartsWith(n) && !o.GetComponent<UIButton>().IsHidden())));
		Assert.True(Host.Objects().Single(o => o.name.StartsWith("UI_Strike")).activeInHierarchy);
		Assert.Equal(1, ComboCounter.CalcFeverRate());
	}
}
