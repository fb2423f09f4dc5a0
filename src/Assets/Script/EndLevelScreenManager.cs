using UnityEngine;

// The level's end screen: when it opens, it shows the play-through that just ended (its stars,
// orbs and kanji) for the current level.
public class EndLevelScreenManager : MonoBehaviour
{
	public StarManager starManager;
	public ItemCounter orbCounter;
	public KanjiDisplayer kanjiDisplayer;

	void OnEnable()
	{
		GameObject gameController = GameObject.FindWithTag("GAMECONTROLLER");
		if (gameController == null)
			return;
		LevelInfo level = gameController.GetComponent<PauseMenuController>().CurrentLevel;
		starManager.Level = level;
		orbCounter.Level = level;
		kanjiDisplayer.Level = level;
		for (int star = 1; star <= level.Stats.CurrentPlayThrough.score; star++)
			starManager.UpdateStars(star, true);
	}
}
