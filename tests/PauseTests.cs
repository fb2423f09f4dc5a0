using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	[Fact]
	public void EscapePausesAndResumesTheLevel()
	{
		Level(0, 0);
		Type("key Escape");
		Assert.Equal(new[] { "Paused" }, States<PauseMenuController>());
		Assert.Equal(0, Time.timeScale);
		Assert.False(PlayerActionsBrain.main_.GetComponent<TimeController>().enabled);
		Assert.Contains("ReturnToGame, RestartButton, GotoMainMenuButton", Type("look"));

		Type("click ReturnToGame");
		Assert.Equal(new[] { "Play" }, States<PauseMenuController>());
		Assert.Equal(1, Time.timeScale);
		Assert.True(PlayerActionsBrain.main_.GetComponent<TimeController>().enabled);
		Assert.DoesNotContain("ReturnToGame", Type("look"));
	}

	[Fact]
	public void RestartReloadsTheLevelAndQuitLandsOnItsChaptersLevels()
	{
		Level(0, 1);
		Type("click PauseButton", "click RestartButton", "frames 20");
		Assert.Equal(Scenes.FirstLevel + 1, Application.loadedLevel);
		Assert.Equal(new[] { "Play" }, States<PauseMenuController>());

		Type("click PauseButton", "click GotoMainMenuButton", "frames 20");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevel);
		Assert.Equal(new[] { "LevelMenu" }, States<MenuController>());
		Assert.Contains("label Level Name: Chapter 1 - Level 2", Type("look"));
	}
}

public class ControlSchemeTests : GameTest
{
	[Fact]
	public void ThePauseScreenSwitchesTheControlsAndResumeAppliesIt()
	{
		Level(0, 0);
		Assert.True(GameObject.FindWithTag("VIRTUALCONTROLLER").activeSelf);
		Type("click PauseButton", "frames 2");
		Assert.Contains("sprite ToggleControls: Joystick_Icon", Type("look"));
		Type("click ToggleControls");
		Assert.Contains("sprite ToggleControls: Gesture_Icon", Type("look"));
		Type("click ReturnToGame");
		Assert.False(GameSetting.IsVirtualGamepad());
		Assert.Null(GameObject.FindWithTag("VIRTUALCONTROLLER"));
		Type("touch 1 1000 300", "frames 20");
		Assert.Contains("Run", States<PlayerActionsBrain>());
	}
}

public class RecordingTests : GameTest
{
	[Fact]
	public void RecordingIsSwitchedOffSoItsButtonsNeverShow()
	{
		Start();
		Type("click SettingsButton", "frames 40");
		Assert.DoesNotContain("RecordingOption", Type("look"));
		Type("click OKButton");
		Load(0, 0);
		Assert.False(GameSetting.IsRecordingEnabled);
		Assert.DoesNotContain("RecordButton", Type("look"));
		Assert.False(Everyplay.IsRecording());
	}
}
