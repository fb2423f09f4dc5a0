using System.Collections.Generic;

[System.Serializable]
public class LevelInfo
{
    // Scene build index of the level.
    public int levelNo;
    public string LevelName;
    // The name the player sees.
    public string levelDesc;
    // Par time in seconds: finishing under it earns a star.
    public float ParTime;
    // Lock: stars needed, or a level to finish first (0 = none).
    public int requiredStarsToUnlock;
    public int preReqLevelNo;
    // How many orbs and kanji the level holds.
    public List<CollectableItem> CollectableItems = new List<CollectableItem>();

    // Saved statistics; null until the level is first played.
    [System.NonSerialized]
    public LevelStats Stats;

    public CollectableItem GetCollectableByType(GeneralEnums.CollectableTypes type)
    {
        return CollectableItems.Find(item => item.CollectableName == type);
    }
}

public class LevelStats
{
    public PlayThroughInfo BestPlayThrough;
    public PlayThroughInfo CurrentPlayThrough;
    public bool LevelHasBeenFinished;
}

[System.Serializable]
public class CollectableItem
{
    public GeneralEnums.CollectableTypes CollectableName;
    public int Amount;
}

[System.Serializable]
public class WorldInfo
{
    public int StarsNeedToUnlock;
    public List<LevelInfo> levels = new List<LevelInfo>();
}

public class GeneralEnums
{
    public enum CollectableTypes
    {
        Orb,
        Kanji
    }
}
