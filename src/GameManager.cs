using UnityEngine;

/// <summary>
/// One in each level scene: the drop-off scripts end the level through it.
/// </summary>
public class GameManager : MonoBehaviour {

    public static GameManager Instance;
    public GameObject levelCompletePanel;

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Shows the complete panel and, when the last open level was won, opens the next one.
    /// </summary>
    public void LevelComplete() {
        levelCompletePanel.SetActive(true);
        if (Preferences.Instance.Level >= Preferences.Instance.LevelUnlock) {
            Preferences.Instance.LevelUnlock = Preferences.Instance.Level + 1;
        }
    }
}
