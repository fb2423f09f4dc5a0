using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsTheSavesAndShowsTheMainMenu()
	{
		Start();

		Assert.Equal(Scenes.MainMenu, Application.loadedLevel);
		Assert.Equal(new[] { "Play" }, States<PauseMenuController>());
		Assert.Equal(new[] { "MainMenu" }, States<MenuController>());
		Assert.Contains("buttons: PlayButton, SettingsButton, CreditsButton, AchievementsButton", Type("look"));
		Assert.NotNull(GameObject.FindWithTag("GAMECONTROLLER"));
	}

	[Fact]
	public void ASecondStartReadsWhatTheFirstSaved()
	{
		Start();
		Type("click PlayButton", "frames 40", "click GesturesButton", "frames 5");

		GameSetting.SetVirtualGamepad(true);
		Start();
		Type("click PlayButton", "frames 40");

		Assert.Equal(new[] { "ChapterMenu" }, States<MenuController>());
		Assert.False(GameSetting.IsVirtualGamepad());
	}
}

public class MenuNavigationTests : GameTest
{
	[Fact]
	public void PlayAsksForTheControlsOnceThenChaptersLevelsAndBack()
	{
		Start();
		Type("click PlayButton", "frames 5");
		Assert.InRange(GameObject.Find("PlayButtonShuriken").GetComponent<UIFilledSprite>().fillAmount, 0.5f, 1f);
		Assert.Equal(new[] { "MainMenu" }, States<MenuController>());

		Type("frames 35");
		Assert.Equal(new[] { "AskControls" }, States<MenuController>());
		Type("click VirtualGamepadButton", "click Chapter1Button", "frames 20");
		Assert.Equal(new[] { "LevelMenu" }, States<MenuController>());
		Assert.Contains("label Level Name: Chapter 1 - Level 3", Type("look"));

		Type("click BackButton", "frames 30");
		Assert.Equal(new[] { "ChapterMenu" }, States<MenuController>());
		Type("key Escape", "frames 30");
		Assert.Equal(new[] { "MainMenu" }, States<MenuController>());
		Type("click PlayButton", "frames 40");
		Assert.Equal(new[] { "ChapterMenu" }, States<MenuController>());
	}

	[Fact]
	public void TheKeyboardChoosesAndPressesTheShownMenusButtons()
	{
		Start();
		Assert.Contains("selected: PlayButton", Type("key DownArrow", "key DownArrow", "key UpArrow", "key UpArrow", "key UpArrow", "look"));
		Type("key Return", "frames 40", "click GesturesButton", "frames 2");
		Assert.Equal(new[] { "ChapterMenu" }, States<MenuController>());

		Assert.Contains("selected: Chapter2Button", Type("key RightArrow", "look"));
		Assert.Contains("selected: BackButton", Type("key RightArrow", "key RightArrow", "look"));
		Type("key LeftArrow", "key LeftArrow", "key LeftArrow", "key Return", "frames 20");
		Assert.Equal(new[] { "LevelMenu" }, States<MenuController>());
	}
}

public class MenuScreenTests : GameTest
{
	[Fact]
	public void SettingsSitOnTopOfTheMainMenuAndOKSavesThem()
	{
		Start();
		Type("click SettingsButton", "frames 40");
		Assert.Equal(new[] { "Setting" }, States<MenuController>());
		Assert.Contains("nothing to click named PlayButton", Type("click PlayButton"));

		Assert.Contains("sprite ControlsButton: Setting_Gesture_01", Type("click ControlsButton", "look"));
		Type("click OKButton");
		Assert.Equal(new[] { "MainMenu" }, States<MenuController>());
		Assert.Equal(0, PlayerPrefs.GetInt("VirtualGamepad", 1));
	}

	[Fact]
	public void CreditsGoBackOnlyAfterTheyAreShownAndFadeOut()
	{
		Start();
		Type("click CreditsButton", "frames 38", "key Escape", "frames 40");
		Assert.Equal(new[] { "Credits" }, States<MenuController>());

		Type("key Escape", "frames 20");
		Assert.Equal(new[] { "Credits" }, States<MenuController>());
		Type("frames 30");
		Assert.Equal(new[] { "MainMenu" }, States<MenuController>());
	}

	[Fact]
	public void AchievementsOpenAndReturn()
	{
		Start();
		Type("click AchievementsButton", "frames 40");
		Assert.Contains("label AchievementsText: Achievements", Type("look"));
		Type("click BackButton", "frames 30");
		Assert.Equal(new[] { "MainMenu" }, States<MenuController>());
	}
}

public class ExpansionFileTests : GameTest
{
	[Fact]
	public void TheAndroidBootWaitsForTheMainObbThenStarts()
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "obb-" + System.Guid.NewGuid());
		System.IO.Directory.CreateDirectory(folder);
		System.Environment.SetEnvironmentVariable("OBB_EXPANSION_PATH", folder);
		try
		{
			Start(60);
			Assert.Equal(Scenes.Boot, Application.loadedLevel);
			Assert.Null(GameObject.FindWithTag("GAMECONTROLLER"));
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "main.1.game.obb"), "");
			Host.Frame(60);
			Assert.Equal(Scenes.MainMenu, Application.loadedLevel);
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("OBB_EXPANSION_PATH", null);
			System.IO.Directory.Delete(folder, true);
		}
	}
}

public class LanguageTests : GameTest
{
	[Fact]
	public void TheDevicesLanguageChoosesTheTitleAndTheLoadingText()
	{
		System.Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Russian");
		Start();
		Assert.Contains("sprite Title: Title_RU", Type("look"));
		var gc = GameObject.FindWithTag("GAMECONTROLLER");
		gc.GetComponent<PauseMenuController>().CurrentLevel = gc.GetComponent<GameLevelManager>().Worlds[0].levels[1];
		Assert.Contains("label ProgressBar: Загрузка .", Type("frames 1", "look"));
	}

	[Fact]
	public void APersianLabelIsShapedForDisplay()
	{
		Start();
		Assert.Contains("label CreditsPersian: \uFEAE\uFEDC\uFEB8\uFE97 \uFE8E\uFE91", Type("click CreditsButton", "frames 40", "look"));
	}
}

public class TwitterTests : GameTest
{
	[Fact]
	public void TheTwitterButtonOpensTheStudiosPage()
	{
		Start();
		Type("click TwitterButton");
		Assert.Contains("Application.OpenURL: would open http://twitter.com/brilariostudio", Host.Log);
	}
}

public class CutsceneTests : GameTest
{
	void ToIntro()
	{
		Start();
		Type("click PlayButton", "frames 40", "click GesturesButton", "click Chapter1Button", "frames 20", "click LevelButton1", "frames 40");
		Assert.Equal(Scenes.IntroCutscene, Application.loadedLevel);
	}

	[Fact]
	public void TheIntroTellsItsTextThenLoadsTheFirstLevel()
	{
		ToIntro();
		Assert.Contains("label CutsceneText: I should take this news to sensei immediately.", Type("frames 40", "look"));
		Assert.True(GameObject.Find("MusicPlayer").GetComponent<AudioSource>().isPlaying);
		Assert.DoesNotContain("label CutsceneText", Type("seconds 5", "look"));
		Type("seconds 6");
		Assert.Equal(Scenes.FirstLevel, Application.loadedLevel);
	}

	[Fact]
	public void SkipGoesStraightToTheFirstLevel()
	{
		ToIntro();
		Type("click SkipButton", "frames 20");
		Assert.Equal(Scenes.FirstLevel, Application.loadedLevel);
	}
}
