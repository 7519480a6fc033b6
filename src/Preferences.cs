using UnityEngine;

/// <summary>
/// The player's progress and purchases, each kept in PlayerPrefs under its own name so they last
/// across scenes.
/// </summary>
public class Preferences {

    public static readonly Preferences Instance = new Preferences();

    // 1 when every level was bought open.
    public int UnlockLevels {
        get { return PlayerPrefs.GetInt("UnlockLevels", 0); }
        set { PlayerPrefs.SetInt("UnlockLevels", value); }
    }

    // The count of open levels; the first level is open from the start.
    public int LevelUnlock {
        get { return PlayerPrefs.GetInt("LevelUnlock", 1); }
        set { PlayerPrefs.SetInt("LevelUnlock", value); }
    }

    // 1 when the ads were bought off.
    public int RemoveAds {
        get { return PlayerPrefs.GetInt("RemoveAds", 0); }
        set { PlayerPrefs.SetInt("RemoveAds", value); }
    }

    // The level picked in the menu, 1-based.
    public int Level {
        get { return PlayerPrefs.GetInt("Level", 0); }
        set { PlayerPrefs.SetInt("Level", value); }
    }
}
