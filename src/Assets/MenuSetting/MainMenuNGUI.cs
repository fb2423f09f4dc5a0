using UnityEngine;
using System.Collections.Generic;

// The level page of the menu: builds a LevelButton for each level of the chosen chapter, with its
// lock, and starts the level a button asks for.
public class MainMenuNGUI : MonoBehaviour
{
	public UILabel levelNote;
	public GameObject levelButtonPrefab;
	public Transform levelButtonsParent;
	public float levelButtonSpacing = 2;
	public string levelButtonBack = "Level_Back";
	public int FirstCutsceneLevelNo;

	[HideInInspector]
	public int SelectedWorldNo;

	private PauseMenuController pmc;
	private GameLevelManager glm;
	private List<GameObject> levelButtons = new List<GameObject>();

	void OnEnable()
	{
		ResetWorldLevels();
	}

	public void ResetWorldLevels()
	{
		GameObject gameController = GameObject.FindWithTag("GAMECONTROLLER");
		GameObject menuController = GameObject.FindWithTag("MENUCONTROLLER");
		if (gameController == null || menuController == null)
			return;
		pmc = gameController.GetComponent<PauseMenuController>();
		glm = gameController.GetComponent<GameLevelManager>();
		SelectedWorldNo = menuController.GetComponent<MenuController>().SelectedWorld;

		foreach (GameObject button in levelButtons)
			DestroyImmediate(button);
		levelButtons.Clear();

		List<LevelInfo> levels = glm.Worlds[SelectedWorldNo].levels;
		for (int i = 0; i < levels.Count; i++)
		{
			GameObject buttonObject = Instantiate(levelButtonPrefab) as GameObject;
			buttonObject.name = levelButtonPrefab.name + (i + 1);
			buttonObject.transform.parent = levelButtonsParent;
			buttonObject.transform.localPosition = new Vector3(i * levelButtonSpacing, 0, 0);
			levelButtons.Add(buttonObject);

			LevelButton button = buttonObject.GetComponent<LevelButton>();
			button.GLM = glm;
			button.menuManager = this;
			button.Level = levels[i];
			button.StarsNeededToUnlock = levels[i].requiredStarsToUnlock;
			button.LevelIsLock = IsLocked(levels[i]);
			button.setBack(levelButtonBack);
			button.setIndex(i);
		}
	}

	// Open: the first levels, all levels by the unlock cheat, a level that asks for stars once they are
	// earned, else one whose prerequisite level is finished (stars first, as ChapterButton.CheckLevelLock).
	private bool IsLocked(LevelInfo level)
	{
		if (level.levelNo < glm.EndLevelNo + 2 || PlayerPrefs.GetInt(PauseMenuController.UnlockLvlsKey) == 1)
			return false;
		if (level.requiredStarsToUnlock != 0)
			return level.requiredStarsToUnlock > pmc.totalStarsEarned;
		if (level.preReqLevelNo == 0)
			return false;
		foreach (WorldInfo world in glm.Worlds)
			foreach (LevelInfo pre in world.levels)
				if (pre.levelNo == level.preReqLevelNo)
					return pre.Stats == null || !pre.Stats.LevelHasBeenFinished;
		return true;
	}

	public void LoadLevel(LevelInfo level)
	{
		pmc.CurrentLevel = level;
	}
}
