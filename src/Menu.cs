/*
 * Drives the main menu. Each public method is a UI button handler that plays the click sound, asks
 * UpdateUI to refresh the target screen, hides the screens through DisableAllScreen and then shows
 * the one requested. Settings handlers save choices to PlayerPrefs under StaticKey names, apply
 * volume changes to SoundManager at once and redraw the settings screen. Ads, purchases and
 * inventory actions are passed on to the AdsManager, InAppManager and GameInventory singletons.
 * Starting play reads the last story and level from PlayerPrefs, records the level to play and
 * loads that story's scene asynchronously while a loading bar fills.
 */
using EazyTools.SoundManager;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// The full screens from menuScreen through exitScreen are mutually exclusive: each GoTo method
    /// hides all of them before showing one.
    /// </summary>
    public GameObject menuScreen;
    public GameObject medalScreen;
    public GameObject scoreScreen;
    public GameObject inventoryScreen;
    public GameObject storyAndLevelScreen;
    public GameObject storeScreen;
    public GameObject settingScreen;
    public GameObject loadingScreen;
    public GameObject exitScreen;
    /// <summary>
    /// Pop-ups open over the current screen. DisableAllScreen hides the success and failed pop-ups,
    /// but in this class popUpInAppScreen is hidden only by BackFromPopUpScreen.
    /// </summary>
    public GameObject popUpSuccessfulScreen;
    public GameObject popUpFaildScreen;
    public GameObject popUpInAppScreen;
    /// <summary>
    /// Update shows or hides this every frame from AdsManager's remove-ads flag.
    /// </summary>
    public GameObject removeAdsButton;
    /// <summary>
    /// The fill amount and the percentage label are driven by LoadAsynchronously.
    /// </summary>
    public Image loadingTopImage;
    public Text loadingScreenProgress;

    /// <summary>
    /// Saved volumes are applied before anything plays. Music is restarted only when coming back
    /// from a game scene, and the banner flag is cleared so the banner can show in the menu.
    /// </summary>
    private void Start()
    {
        AudioClipFiles.instance.SettingGlobalSoundAndMusicVolume();
        GoToMenuScreen();

        if (AudioClipFiles.instance.commingFromGame)
        {
            AudioClipFiles.instance.PlayBackgroundMusic();
        }

        AdsManager.instance.dontShowBannerInGamePlay = false;
        AdsManager.instance.ShowBanner();
    }

    private void Update()
    {
        // Escape, which is also the Android back button, opens the exit prompt only while the main
        // menu itself is showing.
        if (menuScreen.gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            GoToExitScreen();
        }

        if (AdsManager.instance._removeAds)
        {
            removeAdsButton.SetActive(false);
        }
        else
        {
            removeAdsButton.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the other GoTo methods this plays no click sound, because Start also calls it;
    /// BackToMenuScreen adds the sound for button use.
    /// </summary>
    public void GoToMenuScreen()
    {
        // The UI is refreshed before the screen is shown, so the panel appears with current
        // values.
        UpdateUI.instance.GameMenuScreenUI();
        DisableAllScreen();
        menuScreen.gameObject.SetActive(true);
    }

    public void GoToMedalScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        UpdateUI.instance.GameQuestScreenUI();
        DisableAllScreen();
        medalScreen.gameObject.SetActive(true);
    }

    public void GoToScoreScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        UpdateUI.instance.GameScoreScreenUI();
        DisableAllScreen();
        scoreScreen.gameObject.SetActive(true);
    }

    public void GoToInventoryScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        UpdateUI.instance.GameInventoryScreenUI();
        DisableAllScreen();
        inventoryScreen.gameObject.SetActive(true);
    }

    public void GoToStoreScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        UpdateUI.instance.GameStoreScreenUI();
        DisableAllScreen();
        storeScreen.gameObject.SetActive(true);
    }

    public void GoToStoryAndLevelScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        UpdateUI.instance.GameStoryAndLevleScreenUI();
        DisableAllScreen();
        storyAndLevelScreen.gameObject.SetActive(true);
    }

    public void GoToSettingScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        UpdateUI.instance.GameSettingScreenUI();
        DisableAllScreen();
        settingScreen.gameObject.SetActive(true);
    }

    public void GoToExitScreen()
    {
        // A rewarded video of type NoReward is requested every time the exit prompt opens,
        // including from the Escape key in Update.
        AdsManager.instance.ShowRewardedVideo(AdsManager.RewardType.NoReward);
        AudioClipFiles.instance.PlayUIButtonSound();
        DisableAllScreen();
        exitScreen.gameObject.SetActive(true);
    }

    public void BackToMenuScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        GoToMenuScreen();
    }

    public void _Yes_ExitGame()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        // Application.Quit has no effect in the Unity Editor.
        Application.Quit();
    }

    /// <summary>
    /// This returns to the menu without calling GameMenuScreenUI, so the menu keeps the values it
    /// showed before the prompt.
    /// </summary>
    public void _No_ExitGame()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        DisableAllScreen();
        menuScreen.gameObject.SetActive(true);
    }

    public void RateUs()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        // Opens the store page built from this app's own identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void MoreGames()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void PrivacyPolicy()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        Application.OpenURL("http://studio.example/policy/");
    }

    public void RemoveAds(string id)
    {
        AudioClipFiles.instance.PlayUIButtonSound();

        // The click sound plays even when id is null; a null id stops only the purchase request.
        if (id == null)
        {
            return;
        }

        // The InAppManager is looked up in the scene on every call.
        FindObjectOfType<InAppManager>().PurchaseProduct(100, id);
    }

    /// <summary>
    /// The pop-ups open without DisableAllScreen. Whichever of the three opens, both the inventory
    /// and the store screens are redrawn.
    /// </summary>
    public void GoToPopUpSuccessfulScreen()
    {
        popUpSuccessfulScreen.gameObject.SetActive(true);
        UpdateUI.instance.GameInventoryScreenUI();
        UpdateUI.instance.GameStoreScreenUI();
    }

    public void GoToPopUpFaildScreen()
    {
        popUpFaildScreen.gameObject.SetActive(true);
        UpdateUI.instance.GameInventoryScreenUI();
        UpdateUI.instance.GameStoreScreenUI();
    }

    public void GoToPopUpInAppScreen()
    {
        popUpInAppScreen.gameObject.SetActive(true);
        UpdateUI.instance.GameInventoryScreenUI();
        UpdateUI.instance.GameStoreScreenUI();
    }

    /// <summary>
    /// Closes all three pop-ups at once, so it serves as the close button for any of them.
    /// </summary>
    public void BackFromPopUpScreen()
    {
        AudioClipFiles.instance.PlayUIButtonSound();

        popUpSuccessfulScreen.gameObject.SetActive(false);
        popUpFaildScreen.gameObject.SetActive(false);
        popUpInAppScreen.gameObject.SetActive(false);
    }

    public void ShowRewardedVideCash()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        // The reward amount is stored on AdsManager before the video is requested: 25 for cash
        // here, and 3 for medals in ShowRewardedVideMedal.
        AdsManager.instance.rewardAmount = 25;
        AdsManager.instance.ShowRewardedVideo(AdsManager.RewardType.Cash);
    }

    public void ShowRewardedVideMedal()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        AdsManager.instance.rewardAmount = 3;
        AdsManager.instance.ShowRewardedVideo(AdsManager.RewardType.Medal);
    }

    public void SoundOnButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        // Sound on writes the flag and sets both the effect and the UI volume to full, in
        // SoundManager and in PlayerPrefs.
        PlayerPrefs.SetInt(StaticKey.SoundOnOff, 1);

        SoundManager.globalSoundsVolume = 1.0f;
        SoundManager.globalUISoundsVolume = 1.0f;
        PlayerPrefs.SetFloat(StaticKey.GlobalSoundsVolume, 1.0f);
        PlayerPrefs.SetFloat(StaticKey.GlobalUISoundsVolume, 1.0f);

        UpdateUI.instance.GameSettingScreenUI();
    }

    /// <summary>
    /// Mirrors SoundOnButtonClicked, using 0 for the flag and for both volumes.
    /// </summary>
    public void SoundOffButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        PlayerPrefs.SetInt(StaticKey.SoundOnOff, 0);

        SoundManager.globalSoundsVolume = 0.0f;
        SoundManager.globalUISoundsVolume = 0.0f;
        PlayerPrefs.SetFloat(StaticKey.GlobalSoundsVolume, 0.0f);
        PlayerPrefs.SetFloat(StaticKey.GlobalUISoundsVolume, 0.0f);

        UpdateUI.instance.GameSettingScreenUI();
    }

    /// <summary>
    /// Music has its own flag and volume, separate from the sound settings.
    /// </summary>
    public void MusicOnButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        PlayerPrefs.SetInt(StaticKey.MusicOnOff, 1);

        SoundManager.globalMusicVolume = 1.0f;
        PlayerPrefs.SetFloat(StaticKey.GlobalMusicVolume, 1.0f);

        UpdateUI.instance.GameSettingScreenUI();
    }

    public void MusicOffButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        PlayerPrefs.SetInt(StaticKey.MusicOnOff, 0);

        SoundManager.globalMusicVolume = 0.0f;
        PlayerPrefs.SetFloat(StaticKey.GlobalMusicVolume, 0.0f);

        UpdateUI.instance.GameSettingScreenUI();
    }

    /// <summary>
    /// The auto-fire and graphics handlers only store a 1/0 flag and then redraw the settings
    /// screen; nothing here applies the setting.
    /// </summary>
    public void AutoFireOnButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        PlayerPrefs.SetInt(StaticKey.AutoFireOnOff, 1);
        UpdateUI.instance.GameSettingScreenUI();
    }

    public void AutoFireOffButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        PlayerPrefs.SetInt(StaticKey.AutoFireOnOff, 0);
        UpdateUI.instance.GameSettingScreenUI();
    }

    public void GraphicHighButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        PlayerPrefs.SetInt(StaticKey.GraphicHighLow, 1);
        UpdateUI.instance.GameSettingScreenUI();
    }

    public void GraphicLowButtonClicked()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        PlayerPrefs.SetInt(StaticKey.GraphicHighLow, 0);
        UpdateUI.instance.GameSettingScreenUI();
    }

    /// <summary>
    /// Clamps the value to 0.1–0.9 before saving: 0.05 is stored as 0.1, 0.95 as 0.9 and 0.5 stays
    /// the same. Unlike the other settings handlers, this plays no click sound.
    /// </summary>
    public void AIMSensitivityButtonClicked(float val)
    {
        if (val < 0.1f)
        {
            val = 0.1f;
        }
        if (val > 0.9f)
        {
            val = 0.9f;
        }

        PlayerPrefs.SetFloat(StaticKey.AIMSensitivity, val);
        UpdateUI.instance.GameSettingScreenUI();
    }

    /// <summary>
    /// The inventory buttons add only the click sound; GameInventory does the work.
    /// </summary>
    public void ItemBuyFromInventory()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        GameInventory.instance.ItemBuyFromInventory();
    }

    public void ItemUseFromInventory()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        GameInventory.instance.ItemUseFromInventory();
    }

    public void NextInventoryWeapon()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        GameInventory.instance.NextInventoryWeapon();
    }

    public void PreviousInventoryWeapon()
    {
        AudioClipFiles.instance.PlayUIButtonSound();
        GameInventory.instance.PreviousInventoryWeapon();
    }

    public void GamePlayButtonClicked()
    {
        AdsManager.instance.ShowInterstitial();

        AudioClipFiles.instance.PlayUIButtonSound();

        // DisableAllScreen also hides the loading screen, so the loading screen is turned on after
        // that call.
        DisableAllScreen();
        loadingScreen.SetActive(true);

        // Both indexes default to 0 on first play. The level key is the story index put in front
        // of LastLevelIndex, so story 2 reads "2LastLevelIndex".
        int storyIndex = PlayerPrefs.GetInt(StaticKey.LastStoryIndex, 0);
        int levelIndex = PlayerPrefs.GetInt(storyIndex + StaticKey.LastLevelIndex, 0);

        // LevelToPlay is stored one-based: a saved level index of 2 becomes 3.
        PlayerPrefs.SetInt(StaticKey.LevelToPlay, levelIndex + 1);
        // storyIndex must be a valid index into allStoryInformation, or this throws before loading
        // starts.
        string sceneName = GameData.instance.allStoryInformation[storyIndex].storySceneName;
        StartCoroutine(LoadAsynchronously(sceneName));
    }

    private IEnumerator LoadAsynchronously(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        while (!operation.isDone)
        {
            // LoadSceneAsync reports progress only up to 0.9 until the scene activates, so
            // dividing by 0.9 maps loading onto 0–1. Progress of 0.45 gives a half-filled bar.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            loadingTopImage.fillAmount = progress;

            int progressNum = (int)(progress * 100);

            // Any nonzero value is shown one lower: 0.5 reads "49 %", a full bar reads "99 %" and
            // zero reads "0 %".
            if (progressNum > 0)
            {
                loadingScreenProgress.text = (progressNum - 1) + " %";
            }
            else
            {
                loadingScreenProgress.text = progressNum + " %";
            }

            // Updates once per frame until the operation completes and the new scene replaces this
            // one.
            yield return null;
        }
    }

    /// <summary>
    /// Hides every full screen and the success and failed pop-ups, and leaves popUpInAppScreen as
    /// it is.
    /// </summary>
    private void DisableAllScreen()
    {
        menuScreen.gameObject.SetActive(false);
        medalScreen.gameObject.SetActive(false);
        scoreScreen.gameObject.SetActive(false);
        inventoryScreen.gameObject.SetActive(false);
        storyAndLevelScreen.gameObject.SetActive(false);
        storeScreen.gameObject.SetActive(false);
        settingScreen.gameObject.SetActive(false);
        loadingScreen.gameObject.SetActive(false);
        exitScreen.gameObject.SetActive(false);

        popUpSuccessfulScreen.gameObject.SetActive(false);
        popUpFaildScreen.gameObject.SetActive(false);
    }
}
