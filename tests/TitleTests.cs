/*
 * Boots the game to its title and exercises each title screen through taps, key presses and drags.
 * Menus are checked by what Screen() prints and by the PlayerPrefs written on quit. The save tests
 * round-trip GameData through PlayerPrefs, with a culture change between save and load, and check
 * when a normal save is skipped. The scene tests check that while a change is under way, other
 * requests and input are refused.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The title and its screens (start, options, help, credits, quit), the loading screen, and saved progress.
public class TitleTests : GameTest
{
	/// <summary>
	/// Returns the first live object with that name, or null once none exists.
	/// </summary>
	static GameObject Find(string iName) { return Host.Objects().FirstOrDefault(g => g.name == iName); }

	[Fact]
	public void FirstRunStartPlaysTheTutorialBattle()
	{
		Boot();
		Tap("Start");
		// Eight seconds covers the whole scene change.
		Wait(8);
		Assert.Equal(Game.Scene.BATTLE, SceneManager.GetCurrentScene());
		Assert.Equal(999, Stages.GetCurrentStageID());
		Assert.Contains(Host.Objects(), g => g.GetComponent<BattleTutorial>() != null);
		Assert.True(IsBoot("Menu_Battle"));
	}

	[Fact]
	public void LaterRunStartShowsTheLoadingScreenThenTheBriefing()
	{
		// With the battle tutorial marked done, Start leads to the briefing instead.
		PlayerPrefs.SetInt("TU_BATTLE_IsFinish", 1);
		Boot();
		Tap("Start");
		Wait(1.5f);
		GameObject aLoading = Find("UI_Loading");
		Assert.True(SceneManager.IsChangeScene());
		Assert.True(aLoading != null && aLoading.activeInHierarchy);
		// A touch on the loading screen throws an enemy across it.
		UnityEngine.Random.seed = 1;
		Player.Tap(400, 240);
		Rigidbody aThrown = aLoading.GetComponentInChildren<Rigidbody>();
		Assert.True(aThrown != null && aThrown.name.StartsWith("Enemy_"));
		Vector3 aFrom = aThrown.transform.localPosition;
		Wait(0.2f);
		// A change in position after 0.2 seconds shows the body is in motion.
		Assert.NotEqual(aFrom, aThrown.transform.localPosition);
		Wait(8);
		Assert.False(SceneManager.IsChangeScene());
		Assert.Equal(Game.Scene.BRIEFING, SceneManager.GetCurrentScene());
		Assert.True(IsBoot("Menu_StageSelect"));
		// The loading screen is destroyed once the change ends.
		Assert.Null(Find("UI_Loading"));
	}

	[Fact]
	public void OptionsSetTheVolumesAndQuitSavesThem()
	{
		Boot();
		Tap("Option");
		Wait(0.5f);
		AudioSource aBGM = Host.Objects().Single(g => g.name.StartsWith("BGM_")).GetComponent<AudioSource>();
		// Off sets both the setting and the playing BGM source to 0 at once, and On restores 1.
		Tap("BGM/Off");
		Assert.Equal(0f, SoundManager.GetVolumeBGM());
		Assert.Equal(0f, aBGM.volume);
		Tap("SE/Off");
		Assert.Equal(0f, SoundManager.GetVolumeSE());
		Tap("BGM/On");
		Assert.Equal(1f, aBGM.volume);
		// The BGM bar spans screen x 400..600: a press a quarter along, then a drag by half its length.
		Player.Press(450, 300);
		// On a 400 to 600 bar, a press at 450 gives (450 - 400) / 200 = 0.25, and a drag to 550
		// gives 150 / 200 = 0.75.
		Assert.Equal(0.25f, SoundManager.GetVolumeBGM(), 3);
		Player.Move(550, 300);
		Player.Release();
		Assert.Equal(0.75f, SoundManager.GetVolumeBGM(), 3);
		Assert.Equal(0.75f, aBGM.volume, 3);
		// The SE volume set to 0 earlier is untouched by the BGM bar.
		Assert.Equal(0f, SoundManager.GetVolumeSE());
		Tap("Back");
		Wait(0.5f);
		Assert.False(IsBoot("Menu_Option"));
		Assert.Contains("button Option", Screen());
		// Quit writes the volumes; reading SE_Volume with a default of 1 proves that 0 was stored.
		Host.Quit();
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("BGM_Volume"), 3);
		Assert.Equal(0f, PlayerPrefs.GetFloat("SE_Volume", 1f));
	}

	[Fact]
	public void HelpShowsATopicPageByPage()
	{
		Boot();
		Tap("Help");
		Wait(0.5f);
		// Topic 2 has at least three pages. Next is hidden on the last page, and Previous steps
		// back.
		Help aHelp = Helps.GetHelp(2);
		Assert.Contains("text Item2: " + aHelp.Name, Screen());
		Tap("Item2");
		Wait(0.5f);
		string s = Screen();
		Assert.Contains("TextArea: " + aHelp.Pages[0].Description, s);
		Assert.DoesNotContain("button Item2", s);
		Tap("Next");
		Wait(0.5f);
		Assert.Contains("TextArea: " + aHelp.Pages[1].Description, Screen());
		Tap("Next");
		Wait(0.5f);
		s = Screen();
		Assert.Contains("TextArea: " + aHelp.Pages[2].Description, s);
		Assert.DoesNotContain("button Next", s);
		Tap("Previous");
		Wait(0.5f);
		Assert.Contains("TextArea: " + aHelp.Pages[1].Description, Screen());
		// Back from a page returns to the topics and frees the pages; Back from the topics closes help.
		Tap("Back");
		Wait(0.5f);
		s = Screen();
		Assert.Contains("button Item2", s);
		Assert.DoesNotContain("button Previous", s);
		// No UI_HelpPage object survives.
		Assert.DoesNotContain(Host.Objects(), g => g.GetComponent<UI_HelpPage>() != null);
		Tap("Back");
		Wait(0.5f);
		Assert.False(IsBoot("Menu_Help"));
		Assert.Contains("button Help", Screen());
	}

	[Fact]
	public void CreditsScrollTheirTextsAndGoBack()
	{
		Boot();
		Tap("Credit");
		// Six seconds lets all six texts scroll into view. The Message text shown after the last
		// stage is absent on a normal visit.
		Wait(6);
		string s = Screen();
		for (int i = 0; i < 6; i++)
			Assert.Contains("text Text" + i + ": " + GameStrings.GetString(string.Format("Credits_Text_{0:000}", i)), s);
		Assert.DoesNotContain("Message:", s);
		Tap("Back");
		Wait(0.5f);
		Assert.False(IsBoot("Menu_Credits"));
		// Opened again, the texts start again from the bottom; past the top they come round again.
		Tap("Credit");
		for (int i = 0; i < 2; i++)
		{
			// Checked at 0.5 seconds and again 20.5 seconds later: both times Text0 is up and
			// Text5 is not yet.
			Wait(i == 0 ? 0.5f : 20.5f);
			s = Screen();
			Assert.Contains("text Text0", s);
			Assert.DoesNotContain("text Text5", s);
		}
	}

	[Fact]
	public void EscapeAsksToQuitNoResumesAndYesQuits()
	{
		Boot();
		// Escape opens the quit dialog over the title, hiding its buttons.
		Host.PressKey(KeyCode.Escape);
		Wait(0.5f);
		string s = Screen();
		Assert.Contains("text Message: " + GameStrings.GetString("System_QuitMessage"), s);
		Assert.DoesNotContain("button Start", s);
		Tap("No");
		Wait(0.5f);
		Assert.False(IsBoot("Dialog_Quit"));
		// No closes the dialog without quitting.
		Assert.False(Host.IsQuit);
		Tap("Help");
		Wait(0.5f);
		Assert.True(IsBoot("Menu_Help"));
		// Escape also opens the dialog from within help.
		Host.PressKey(KeyCode.Escape);
		Wait(0.5f);
		Tap("Yes");
		Assert.True(Host.IsQuit);
		// Quitting stores the current minor version.
		Assert.Equal(GameData.MINOR_VERSION, PlayerPrefs.GetInt("MinorVersion", -1));
	}

	[Fact]
	public void ProgressSavedAtQuitIsFoundByTheNextBoot()
	{
		Boot();
		Coin.Add(500);
		BattleTutorial.SetFinish(true);
		// Quit saves, and the host is reset before the second boot, which must find the saved
		// coins and the finished tutorial.
		Host.Quit();
		Host.Reset();
		Boot();
		// The title's last screen line lists the coins.
		Assert.EndsWith("coins: 500", Screen());
		Tap("Start");
		Wait(8);
		Assert.Equal(Game.Scene.BRIEFING, SceneManager.GetCurrentScene());
		Assert.Contains("text Coin: 500", Screen());
	}

	[Fact]
	public void GameDataSaveWritesWhatLoadReadsBack()
	{
		Boot();
		Stage aStage = Stages.GetStages()[1];
		Dragon aDragon = Dragons.GetDragons()[2];
		// A date with its seconds set checks that the bonus date round-trips to the second.
		DateTime aDay = new DateTime(2024, 5, 6, 7, 8, 9);
		Coin.Set(1234);
		Stages.SetCurrentStageID(3);
		Stages.SetLatestStageID(4);
		aStage.SetHighScores(500);
		aStage.SetScoreRank(2);
		aDragon.SetupCustomRank(2);
		EarthSpike.SetupCustomRank(1);
		EarthSpike.SetActive(true);
		BattleTutorial.SetFinish(true);
		DailyBonuses.SetLastBonusDate(aDay);
		SoundManager.SetVolumeSE(0.5f);
		CultureInfo aCulture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");	// the device's language changes between the save and the load
		// Save(true) writes every value, including the stage scores.
		GameData.Save(true);
		string aScoreKey = string.Format("ST_{0:000}_HighScore", aStage.GetID());
		Assert.Equal(1234, PlayerPrefs.GetInt("Coin_Count"));
		Assert.Equal(500, PlayerPrefs.GetInt(aScoreKey));
		Assert.Equal(2, PlayerPrefs.GetInt(string.Format("Dragon_{0:000}CustomRank", aDragon.DragonID)));
		Assert.Equal(1, PlayerPrefs.GetInt("EarthSpike_IsActive"));

		// Each value is changed away from its saved one, so Load has to restore every one.
		Coin.Set(0);
		Stages.SetCurrentStageID(1);
		Stages.SetLatestStageID(1);
		aStage.SetHighScores(0);
		aStage.SetScoreRank(0);
		aDragon.SetupCustomRank(1);
		EarthSpike.SetupCustomRank(0);
		EarthSpike.SetActive(false);
		BattleTutorial.SetFinish(false);
		DailyBonuses.SetLastBonusDate(DateTime.MinValue);
		SoundManager.SetVolumeSE(1f);
		// Loading under en-US after saving under de-DE checks that the stored values do not depend
		// on culture formatting. The original culture is put back straight after.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		GameData.Load();
		CultureInfo.CurrentCulture = aCulture;
		Assert.Equal(1234, Coin.Get());
		Assert.Equal(3, Stages.GetCurrentStageID());
		Assert.Equal(4, Stages.GetLatestStageID());
		Assert.Equal(500, aStage.GetHighScores());
		Assert.Equal(2, aStage.GetScoreRank());
		Assert.Equal(2, aDragon.GetCurrentCustomRank());
		Assert.Equal(1, EarthSpike.GetCurrentCustomRank());
		Assert.True(EarthSpike.IsActive());
		Assert.True(BattleTutorial.IsFinish());
		Assert.Equal(aDay, DailyBonuses.GetLastBonusDate());
		Assert.Equal(0.5f, SoundManager.GetVolumeSE());

		// A normal save leaves the stage scores alone, and is skipped during a battle.
		aStage.SetHighScores(900);
		Coin.Set(77);
		GameData.Save(false);
		Assert.Equal(500, PlayerPrefs.GetInt(aScoreKey));
		Assert.Equal(77, PlayerPrefs.GetInt("Coin_Count"));
		// Once the battle scene is up, a normal save is skipped, so Coin_Count keeps 77.
		SceneManager.RequestScene(Game.Scene.BATTLE);
		Wait(8);
		Coin.Set(88);
		GameData.Save(false);
		Assert.Equal(77, PlayerPrefs.GetInt("Coin_Count"));
	}

	[Fact]
	public void ASceneChangeRefusesOtherRequestsAndInput()
	{
		Boot();
		// A request for the current scene is refused. The first other request wins, and later
		// requests, Escape and taps are refused until it completes.
		Assert.False(SceneManager.RequestScene(Game.Scene.TITLE));
		Assert.True(SceneManager.RequestScene(Game.Scene.BRIEFING));
		Assert.False(SceneManager.RequestScene(Game.Scene.BATTLE));
		Host.PressKey(KeyCode.Escape);
		Tap("Option");
		Wait(0.5f);
		Assert.False(IsBoot("Dialog_Quit"));
		Assert.False(IsBoot("Menu_Option"));
		Wait(8);
		Assert.Equal(Game.Scene.BRIEFING, SceneManager.GetCurrentScene());
		// Asking for the same scene again is refused, but with true as the second argument it is
		// accepted.
		Assert.False(SceneManager.RequestScene(Game.Scene.BRIEFING));
		Assert.True(SceneManager.RequestScene(Game.Scene.BRIEFING, true));
	}

	[Fact]
	public void TheTitleStartsOnATouchAwayFromItsButtons()
	{
		Boot();
		Tap("Credit");
		Wait(0.5f);
		Assert.True(IsBoot("Menu_Credits"));
		Assert.False(SceneManager.IsChangeScene());
		Tap("Back");
		Wait(0.5f);
		// A touch away from the buttons starts the game.
		Player.Tap(400, 400);
		// Once started, the buttons are refused even before the scene change begins.
		Tap("Option");
		// The Option tap is refused before the change has begun. Half a second later the change is
		// under way, toward BATTLE.
		Assert.False(SceneManager.IsChangeScene());
		Wait(0.5f);
		Assert.False(IsBoot("Menu_Option"));
		Assert.True(SceneManager.IsChangeScene());
		Assert.Equal(Game.Scene.BATTLE, SceneManager.GetRequestScene());
	}
}
