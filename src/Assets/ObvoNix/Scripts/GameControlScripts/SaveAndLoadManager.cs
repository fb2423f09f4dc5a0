using UnityEngine;

// Keeps the player's progress and settings in PlayerPrefs.
public static class SaveAndLoadManager
{
	private const string FullVersionKey = "FullVersion";
	private const string FirstTimeKey = "FirstTime";
	private const string AskedControlsKey = "AskedControls";
	private const string VirtualGamepadKey = "VirtualGamepad";
	private const string MusicMuteKey = "MusicMute";
	private const string MusicVolumeKey = "MusicVolume";
	private const string SfxMuteKey = "SfxMute";
	private const string ChapterKey = "Chapter_";
	private const string LevelKey = "Level_";
	private const string RecordKey = "Record_";

	// Free until a purchase of the full version has been recorded.
	public static bool LoadIsFreeVersion()
	{
		return PlayerPrefs.GetInt(FullVersionKey, 0) != 1;
	}

	// The first start on this device begins from a clean save; a recorded purchase stays.
	public static void ResetForTheFirstTime()
	{
		if (PlayerPrefs.HasKey(FirstTimeKey))
			return;
		bool purchased = PlayerPrefs.HasKey(FullVersionKey);
		int fullVersion = PlayerPrefs.GetInt(FullVersionKey, 0);
		PlayerPrefs.DeleteAll();
		if (purchased)
			PlayerPrefs.SetInt(FullVersionKey, fullVersion);
		PlayerPrefs.SetInt(FirstTimeKey, 1);
	}

	// There is no cloud key-value store on this platform: the levels' keys are the local ones.
	public static void LoadAllKeyFromCloud(GameLevelManager glm)
	{
		LoadLevelInfo(glm);
	}

	public static void LoadSettings(GameSetting setting)
	{
		GameSetting.SetVirtualGamepad(PlayerPrefs.GetInt(VirtualGamepadKey, 1) == 1);
		setting.musicIsMute = PlayerPrefs.GetInt(MusicMuteKey, 0) == 1;
		setting.musicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 1);
		setting.sfxIsMute = PlayerPrefs.GetInt(SfxMuteKey, 0) == 1;
	}

	public static void SaveSettings(GameSetting setting)
	{
		PlayerPrefs.SetInt(VirtualGamepadKey, GameSetting.IsVirtualGamepad() ? 1 : 0);
		PlayerPrefs.SetInt(MusicMuteKey, setting.musicIsMute ? 1 : 0);
		PlayerPrefs.SetFloat(MusicVolumeKey, setting.musicVolume);
		PlayerPrefs.SetInt(SfxMuteKey, setting.sfxIsMute ? 1 : 0);
	}

	public static void LoadChapterLockSetting()
	{
		for (int i = 0; i < GameSetting.UnlockChapter.Length; i++)
			GameSetting.UnlockChapter[i] = PlayerPrefs.GetInt(ChapterKey + i, 0) == 1;
	}

	public static void SaveChapterLockSetting()
	{
		for (int i = 0; i < GameSetting.UnlockChapter.Length; i++)
			PlayerPrefs.SetInt(ChapterKey + i, GameSetting.UnlockChapter[i] ? 1 : 0);
	}

	// True while the player has not yet been asked which controls to use.
	public static bool LoadAskedControls()
	{
		return PlayerPrefs.GetInt(AskedControlsKey, 0) == 0;
	}

	public static void SaveAskControls()
	{
		PlayerPrefs.SetInt(AskedControlsKey, 1);
	}

	public static void LoadLevelInfo(GameLevelManager glm)
	{
		foreach (WorldInfo world in glm.Worlds)
		{
			foreach (LevelInfo level in world.levels)
			{
				string key = LevelKey + level.levelNo;
				if (!PlayerPrefs.HasKey(key + "_Score"))
				{
					level.Stats = null;
					continue;
				}
				PlayThroughInfo best = new PlayThroughInfo();
				best.score = PlayerPrefs.GetInt(key + "_Score");
				best.time = PlayerPrefs.GetFloat(key + "_Time");
				best.orbsCollected = PlayerPrefs.GetInt(key + "_Orbs");
				best.kanjisCollected = PlayerPrefs.GetInt(key + "_Kanji");
				level.Stats = new LevelStats();
				level.Stats.BestPlayThrough = best;
				level.Stats.LevelHasBeenFinished = true;
			}
		}
	}

	// Keeps the play-through that just ended when it beats the best one (more stars, or as many in less time).
	public static void SaveLevelInfo(LevelInfo level)
	{
		if (level.Stats == null || level.Stats.CurrentPlayThrough == null)
			return;
		PlayThroughInfo current = level.Stats.CurrentPlayThrough;
		PlayThroughInfo best = level.Stats.BestPlayThrough;
		level.Stats.LevelHasBeenFinished = true;
		if (best != null && (best.score > current.score || (best.score == current.score && best.time <= current.time)))
			return;
		best = new PlayThroughInfo();
		best.score = current.score;
		best.time = current.time;
		best.orbsCollected = current.orbsCollected;
		best.kanjisCollected = current.kanjisCollected;
		level.Stats.BestPlayThrough = best;
		string key = LevelKey + level.levelNo;
		PlayerPrefs.SetInt(key + "_Score", best.score);
		PlayerPrefs.SetFloat(key + "_Time", best.time);
		PlayerPrefs.SetInt(key + "_Orbs", best.orbsCollected);
		PlayerPrefs.SetInt(key + "_Kanji", best.kanjisCollected);
	}

	// Appends a line to the named player's record (the death log).
	public static void AddPlayerRecord(string playerName, string record)
	{
		PlayerPrefs.SetString(RecordKey + playerName, PlayerPrefs.GetString(RecordKey + playerName, "") + record);
	}
}
