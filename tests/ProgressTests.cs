using System;
using UnityEngine;
using Xunit;

/// <summary>Chapters, levels, the full version: the save is the test's own (stars earned in levels 1-3).</summary>
public class ProgressTests : GameTest
{
	void Earned(int stars)
	{
		for (int level = Scenes.FirstLevel; stars > 0; level++, stars -= 3)
		{
			PlayerPrefs.SetInt("Level_" + level + "_Score", Mathf.Min(3, stars));
			PlayerPrefs.SetFloat("Level_" + level + "_Time", 30);
		}
		PlayerPrefs.SetInt("FirstTime", 1);
	}

	void ToChapters()
	{
		Start();
		Type("click PlayButton", "frames 40", "click GesturesButton", "frames 2");
	}

	[Fact]
	public void AChapterOpensByStarsOnceAndRemembersIt()
	{
		ToChapters();
		Assert.Contains("sprite Chapter2Button: Chapter_Locked", Type("look"));
		Assert.Contains("nothing to click named Chapter2Button", Type("click Chapter2Button"));

		Earned(3);
		ToChapters();
		Assert.Contains("label StarsEarned: 3", Type("look"));
		Assert.Contains("sprite Chapter2Button: Chapter_Locked", Type("look"));
		Assert.Contains("sprite Chapter2Button: Chapter_2", Type("frames 45", "look"));
		Assert.Equal(1, PlayerPrefs.GetInt("Chapter_0"));

		ToChapters();
		Assert.Contains("sprite Chapter2Button: Chapter_2", Type("look"));
		Type("click Chapter2Button", "frames 20");
		Assert.Equal(new[] { "LevelMenu" }, States<MenuController>());
		Assert.Contains("label Level Name: Chapter 2 - Level 1", Type("look"));
	}

	/// <summary>U16, U17 in chapter 1: the exit ends Level1_1 under its par with the three stars saved (all of its
	/// none orbs and kanji); Continue goes on to Level1_2.</summary>
	[Fact]
	public void AChapterOneLevelEndsAtItsExitWithItsStarsAndContinueGoesOn()
	{
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD");
		Level(0, 0);
		PlayerActionsBrain.main_.transform.position = new Vector3(-20.6f, 0.9f, 0);   // past the tutorial fights
		Type("frames 20", "press JOYSTICK_01_Right", "frames 10", "release JOYSTICK_01_Right", "seconds 3");
		Assert.Equal(new[] { "EndLevelStats" }, States<PauseMenuController>());
		Assert.Contains("sprite Star3: Star", Type("look"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level_" + Scenes.FirstLevel + "_Score"));
		Type("click ContinueButton", "frames 30");
		Assert.Equal(Scenes.FirstLevel + 1, Application.loadedLevel);
	}

	[Fact]
	public void TheLastChapterOpensItsTextureOnceByStars()
	{
		Earned(9);
		ToChapters();
		Assert.Contains("texture Chapter3Button: Chapter_Locked", Type("look"));
		Assert.Contains("texture Chapter3Button: Chapter_3", Type("frames 45", "look"));
		Assert.Equal(1, PlayerPrefs.GetInt("Chapter_1"));
		Type("click Chapter3Button", "frames 20");
		Assert.Contains("label Level Name: Chapter 3 - Level 1", Type("look"));
	}

	[Fact]
	public void InTheFreeVersionALevelThatIsNotFreeOpensTheBuyScreenAndBackReturns()
	{
		Earned(3);
		ToChapters();
		Type("frames 45", "click Chapter2Button", "frames 20", "click LevelButton1", "frames 2");
		Assert.Equal(new[] { "BuyFullVersion" }, States<MenuController>());
		Type("click BuyBackButton", "frames 45");
		Assert.Equal(new[] { "LevelMenu" }, States<MenuController>());
	}

	[Fact]
	public void WithTheFullVersionALockedLevelSaysTheStarsItNeedsAndAnOpenOneLoads()
	{
		Earned(3);
		PlayerPrefs.SetInt("FullVersion", 1);
		ToChapters();
		Assert.False(GameSetting.isFreeVersion);
		Type("frames 45", "click Chapter2Button", "frames 20", "click LevelButton3", "frames 2");
		Assert.Contains("label LevelNote: Requires 6 Stars", Type("look"));
		Type("click LevelButton1", "frames 30");
		Assert.Equal(Scenes.FirstLevel + 3, Application.loadedLevel);
	}

	[Fact]
	public void TheLoadingScreenShowsWhileTheLevelLoads()
	{
		Start();
		var gc = GameObject.FindWithTag("GAMECONTROLLER");
		gc.GetComponent<PauseMenuController>().CurrentLevel = gc.GetComponent<GameLevelManager>().Worlds[0].levels[1];
		Assert.Equal(new[] { "Loading" }, States<PauseMenuController>());
		Type("frames 1");
		Assert.StartsWith("label ProgressBar: LOADING .", Type("look").Split('\n')[2]);
		Type("frames 15");
		Assert.Equal(new[] { "Play" }, States<PauseMenuController>());
		Assert.Equal(Scenes.FirstLevel + 1, Application.loadedLevel);
	}
}

public class DebugUiTests : GameTest
{
	[Fact]
	public void UnlockOpensEveryLevelAndResetForgetsTheProgress()
	{
		Start();
		Type("click SettingsButton", "frames 40", "click UnlockButton", "click OKButton", "click PlayButton", "frames 40", "click GesturesButton", "click Chapter1Button", "frames 20");
		Assert.DoesNotContain("sprite Lock:", Type("look"));
		Type("click ResetButton", "frames 2");
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockLvls"));
		Assert.Contains("sprite Lock:", Type("look"));
	}

	[Fact]
	public void WithSavingStatsOnADeathIsRecordedByPlayerName()
	{
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD");
		Start();
		Type("click SettingsButton", "frames 40", "click SaveInfoButton");
		Assert.Contains("label SaveStatus: True", Type("look"));
		Type("click OKButton");
		Load(0, 0);
		PlayerActionsBrain.main_.transform.parent.position = new Vector3(-23, 4.9f, 0);
		Type("frames 5", "press JOYSTICK_01_Left", "frames 20", "release JOYSTICK_01_Left", "frames 60");
		Assert.StartsWith("[Chapter 1 - Level 1]-(", PlayerPrefs.GetString("Record_"));
	}
}
