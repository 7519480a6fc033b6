/*
 * Sets up the level-select screen from Preferences. Buttons below the unlocked count become
 * usable, while the rest stay disabled and show a lock image. The ad promo shows unless ads were
 * removed. Choosing a level stores its number in Preferences.Instance.Level and loads LoadingScene
 * after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
    public AudioClip BtnClickClip;
    AudioSource srcBtnClick;
    public GameObject promoIcon;
    public GameObject unlockButton;
    public Button[] levels;
    public Sprite lockSprite;
    [Header("Multiple lock sprites")]
    public bool multipleLocks;
    public Sprite[] multipleLockSprite;
    private void Start() {
        srcBtnClick = gameObject.AddComponent<AudioSource>();
        // Resets the time scale to 1 so the menu runs even if the previous scene left time paused
        // or slowed.
        Time.timeScale = 1;
        if (Preferences.Instance.UnlockLevels == 1) {
            Preferences.Instance.LevelUnlock = levels.Length;
            unlockButton.SetActive(false);
        }
        for (int i = 0; i < levels.Length; i++) {
            // Index i is unlocked when i < LevelUnlock, so with LevelUnlock 3, buttons 0 to 2 open
            // and 3 onward stay locked. Each button needs a child named lock, and with
            // multipleLocks the sprite array is indexed by button position.
            if (i <= Preferences.Instance.LevelUnlock - 1) {
                levels[i].enabled = true;
                levels[i].transform.Find("lock").gameObject.SetActive(false);
            } else {
                levels[i].enabled = false;
                if (multipleLocks) {
                    levels[i].transform.Find("lock").GetComponent<Image>().sprite = multipleLockSprite[i];
                } else {
                    levels[i].transform.Find("lock").GetComponent<Image>().sprite = lockSprite;
                }
            }
        }
        if (Preferences.Instance.RemoveAds == 0) {
            promoIcon.SetActive(true);
            AvalonSdk.Instance.ShowSequence(0);
        }
    }
    public void purchaseButton(int id) {
        InAppController.Instance.BuyInAppProduct(id);
    }
    public void btn_back() {
        Application.LoadLevel("MainMenu");
    }
    public void btnSelectLevel(int levelNum) {
        startDialog();
        Preferences.Instance.Level = levelNum;
        StartCoroutine(LoadLoading());
    }
    IEnumerator LoadLoading() {
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("LoadingScene");
    }
    public static void startDialog() {
    }
}
