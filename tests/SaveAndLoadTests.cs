using UnityEngine;
using Xunit;

public class SaveAndLoadTests : GameTest
{
	public SaveAndLoadTests()
	{
		Host.Reset();
		GameSetting.UnlockChapter = new bool[6];
		GameSetting.SetVirtualGamepad(true);
	}

	static GameLevelManager Levels(params int[][] worlds)
	{
		var glm = new GameObject("gc").AddComponent<GameLevelManager>();
		foreach (int[] numbers in worlds)
		{
			var world = new WorldInfo();
			foreach (int n in numbers) world.levels.Add(new LevelInfo { levelNo = n });
			glm.Worlds.Add(world);
		}
		return glm;
	}

	static PlayThroughInfo Finish(LevelInfo level, int stars, float time)
	{
		var run = new PlayThroughInfo { score = stars, time = time, orbsCollected = stars * 10, kanjisCollected = stars };
		level.Stats.CurrentPlayThrough = run;
		SaveAndLoadManager.SaveLevelInfo(level);
		return run;
	}

	static void AssertRun(int stars, float time, PlayThroughInfo run)
	{
		Assert.Equal(new object[] { stars, time, stars * 10, stars }, new object[] { run.score, run.time, run.orbsCollected, run.kanjisCollected });
	}

	[Fact]
	public void Settings_SurviveRestart()
	{
		foreach (bool choice in new[] { false, true })
		{
			var setting = new GameObject("gc").AddComponent<GameSetting>();
			GameSetting.SetVirtualGamepad(choice);
			setting.musicIsMute = choice;
			setting.musicVolume = choice ? 0.25f : 0.75f;
			SaveAndLoadManager.SaveSettings(setting);
			Host.Reset();
			GameSetting.SetVirtualGamepad(!choice);
			setting = new GameObject("gc").AddComponent<GameSetting>();
			SaveAndLoadManager.LoadSettings(setting);
			Assert.Equal(new object[] { choice, choice, choice ? 0.25f : 0.75f }, new object[] { GameSetting.IsVirtualGamepad(), setting.musicIsMute, setting.musicVolume });
		}
	}

	[Fact]
	public void ChapterUnlocks_SurviveRestart()
	{
		bool[] saved = { true, false, true, false, false, true };
		saved.CopyTo(GameSetting.UnlockChapter, 0);
		SaveAndLoadManager.SaveChapterLockSetting();
		Host.Reset();
		for (int i = 0; i < saved.Length; i++) GameSetting.UnlockChapter[i] = !saved[i];

		SaveAndLoadManager.LoadChapterLockSetting();

		Assert.Equal(saved, GameSetting.UnlockChapter);
	}

	[Fact]
	public void LoadLevelInfo_RestoresFinishedLevelsOnly()
	{
		LevelInfo played = Levels(new[] { 2 }, new[] { 3 }).Worlds[1].levels[0];
		played.Stats = new LevelStats();
		Finish(played, 2, 41.5f);
		Host.Reset();
		GameLevelManager glm = Levels(new[] { 2 }, new[] { 3 });

		SaveAndLoadManager.LoadLevelInfo(glm);

		Assert.Null(glm.Worlds[0].levels[0].Stats);
		LevelStats stats = glm.Worlds[1].levels[0].Stats;
		Assert.True(stats.LevelHasBeenFinished);
		AssertRun(2, 41.5f, stats.BestPlayThrough);
	}

	[Fact]
	public void SaveLevelInfo_KeepsCopyOfBestPlayThrough()
	{
		var level = new LevelInfo { levelNo = 4, Stats = new LevelStats() };

		PlayThroughInfo first = Finish(level, 1, 50f);
		Assert.True(level.Stats.LevelHasBeenFinished);
		Assert.NotSame(first, level.Stats.BestPlayThrough);
		AssertRun(1, 50f, level.Stats.BestPlayThrough);

		Finish(level, 2, 90f);
		AssertRun(2, 90f, level.Stats.BestPlayThrough);
		Finish(level, 2, 60f);
		AssertRun(2, 60f, level.Stats.BestPlayThrough);
		Finish(level, 2, 70f);
		Finish(level, 1, 10f);
		AssertRun(2, 60f, level.Stats.BestPlayThrough);

		Host.Reset();
		GameLevelManager glm = Levels(new[] { 4 });
		SaveAndLoadManager.LoadLevelInfo(glm);
		AssertRun(2, 60f, glm.Worlds[0].levels[0].Stats.BestPlayThrough);
	}

	[Fact]
	public void AskedControls_UntilSaved()
	{
		Assert.True(SaveAndLoadManager.LoadAskedControls());
		SaveAndLoadManager.SaveAskControls();
		Host.Reset();
		Assert.False(SaveAndLoadManager.LoadAskedControls());
	}

	[Fact]
	public void FirstTimeReset_ClearsProgressButKeepsPurchase()
	{
		Assert.True(SaveAndLoadManager.LoadIsFreeVersion());
		PlayerPrefs.SetInt("FullVersion", 1);
		SaveAndLoadManager.SaveAskControls();
		GameSetting.UnlockChapter[0] = true;
		SaveAndLoadManager.SaveChapterLockSetting();
		Finish(new LevelInfo { levelNo = 5, Stats = new LevelStats() }, 3, 30f);

		SaveAndLoadManager.ResetForTheFirstTime();
		Host.Reset();
		GameLevelManager glm = Levels(new[] { 5 });
		SaveAndLoadManager.LoadLevelInfo(glm);
		SaveAndLoadManager.LoadChapterLockSetting();

		Assert.False(SaveAndLoadManager.LoadIsFreeVersion());
		Assert.True(SaveAndLoadManager.LoadAskedControls());
		Assert.False(GameSetting.UnlockChapter[0]);
		Assert.Null(glm.Worlds[0].levels[0].Stats);
	}

	[Fact]
	public void LaterStarts_KeepProgress()
	{
		SaveAndLoadManager.ResetForTheFirstTime();
		SaveAndLoadManager.SaveAskControls();
		Host.Reset();

		SaveAndLoadManager.ResetForTheFirstTime();

		Assert.False(SaveAndLoadManager.LoadAskedControls());
	}

	[Fact]
	public void AddPlayerRecord_Appends()
	{
		SaveAndLoadManager.AddPlayerRecord("ann", "[1] ");
		SaveAndLoadManager.AddPlayerRecord("bob", "[2] ");
		SaveAndLoadManager.AddPlayerRecord("ann", "[3] ");
		Host.Reset();

		Assert.Equal("[1] [3] ", PlayerPrefs.GetString("Record_ann"));
		Assert.Equal("[2] ", PlayerPrefs.GetString("Record_bob"));
	}
}
