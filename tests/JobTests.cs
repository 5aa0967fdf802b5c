/*
 * Runs the menu scene end to end through MenuScene.Start and Command, then checks the printed
 * report, the saved PlayerPrefs and the stubs' static state. PlayerPrefs, the billing answer and
 * the quit flag are static and outlive each test, so the constructor resets them, while the sound
 * and ad lists are cleared by each report. Several tests save values before Start, because the
 * screens read them when shown. Many tests compare only the last "shown:" line of a run.
 */
using System.Linq;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static singletons and PlayerPrefs, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of shared/JOBS.md, through the example's scene and commands.</summary>
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Billing.paid = false;
        Application.quit = false;
    }

    /// <summary>
    /// Runs each command in order and joins their reports.
    /// </summary>
    static string Run(params string[] commands) => string.Concat(commands.Select(MenuScene.Command));

    /// <summary>
    /// Takes the last shown line, so after several commands or frames only the final state is
    /// compared.
    /// </summary>
    static string Shown(string output) => output.Split('\n').Last(line => line.StartsWith("shown:"));

    [Fact]
    public void StartUpLoadsLoadingAfterTheSplashWait()
    {
        float start = Time.time;
        MenuScene.Start();
        Assert.Equal("Loading", SceneManager.loadedScene);
        // The splash waits one second, and the upper bound of 1.1 allows a few extra frames of
        // 0.02.
        Assert.InRange(Time.time - start, 1f, 1.1f);
    }

    [Fact]
    public void MenuOpensWithSavedVolumesCountsMusicAndBanner()
    {
        // A saved music volume of 0 is applied before the music plays, so the report reads
        // "menu_music at 0".
        PlayerPrefs.SetFloat(StaticKey.GlobalMusicVolume, 0);
        PlayerPrefs.SetInt(StaticKey.Cash, 120);
        PlayerPrefs.SetInt(StaticKey.Medal, 4);
        string output = MenuScene.Start();
        Assert.Equal((1f, 1f, 0f), (SoundManager.globalSoundsVolume, SoundManager.globalUISoundsVolume, SoundManager.globalMusicVolume));
        Assert.Equal("shown: menuScreen, removeAdsButton", Shown(output));
        Assert.Contains("Cash 120  Medal 4", output);
        Assert.Contains("played: menu_music at 0", output);
        Assert.Contains("ad shown: banner", output);
    }

    [Fact]
    public void EscapeOpensTheExitPromptOnlyFromTheMenu()
    {
        MenuScene.Start();
        // Escape on the medal screen leaves that screen as it is.
        Assert.Equal("shown: medalScreen, removeAdsButton", Shown(Run("GoToMedalScreen", "Escape")));
        string output = Run("BackToMenuScreen", "Escape");
        Assert.Equal("shown: exitScreen, removeAdsButton", Shown(output));
        // Opening the exit prompt also shows a rewarded video, and the next check confirms that it
        // adds no cash.
        Assert.Contains("ad shown: rewarded video", output);
        Assert.Equal(0, PlayerPrefs.GetInt(StaticKey.Cash));
        Assert.Equal("shown: menuScreen, removeAdsButton", Shown(Run("_No_ExitGame")));
        Assert.EndsWith("quit\n", Run("_Yes_ExitGame"));
    }

    [Fact]
    public void EachScreenShowsAloneAfterAClick()
    {
        MenuScene.Start();
        foreach (string screen in new[] { "Medal", "Score", "Inventory", "Store", "StoryAndLevel", "Setting", "Menu" })
        {
            // Builds each command and screen name from one word, so "StoryAndLevel" gives
            // GoToStoryAndLevelScreen and storyAndLevelScreen. Every click plays the button sound
            // at UI volume 1.
            string output = Run((screen == "Menu" ? "BackTo" : "GoTo") + screen + "Screen");
            Assert.Equal("shown: " + char.ToLower(screen[0]) + screen.Substring(1) + "Screen, removeAdsButton", Shown(output));
            Assert.Contains("played: button_click at 1", output);
        }
    }

    [Fact]
    public void MedalScreenShowsQuestProgressFromSavedTotals()
    {
        // Saves the total under the key that the headshot quest's type names.
        PlayerPrefs.SetInt(StaticKey.TotalEnemyKillHeadShot, 7);
        MenuScene.Start();
        Assert.Contains("Make 20 headshots: 7/20", Run("GoToMedalScreen"));
    }

    [Fact]
    public void ScoreScreenShowsSavedTotals()
    {
        string[] keys = { StaticKey.TotalEnemyKillShot, StaticKey.TotalEnemyKillHeadShot, StaticKey.ShotAccuracy, StaticKey.LongestShot, StaticKey.GamePlayTime, StaticKey.TotalMedals };
        // Saves the values 10 to 15, so each key's line can be told apart.
        for (int i = 0; i < keys.Length; i++) PlayerPrefs.SetInt(keys[i], 10 + i);
        MenuScene.Start();
        string output = Run("GoToScoreScreen");
        for (int i = 0; i < keys.Length; i++) Assert.Contains(keys[i] + ": " + (10 + i), output);
    }

    [Fact]
    public void RewardedVideosAddCashAndMedalsUnderTheSuccessPopup()
    {
        MenuScene.Start();
        Assert.Contains("Cash 0  Medal 0", Run("GoToStoreScreen"));
        // The stub reports the video as watched at once, so the 25 cash already appears in this
        // command's report.
        string output = Run("ShowRewardedVideCash");
        Assert.Equal("shown: storeScreen, popUpSuccessfulScreen, removeAdsButton", Shown(output));
        Assert.Contains("Cash 25  Medal 0", output);
        Assert.Contains("Cash 25  Medal 3", Run("BackFromPopUpScreen", "ShowRewardedVideMedal"));
    }

    [Fact]
    public void RemoveAdsFailsUnpaidAndRemovesAdsOncePaid()
    {
        MenuScene.Start();
        // Without a product id, the command leaves the shown screens unchanged.
        Assert.Equal("shown: menuScreen, removeAdsButton", Shown(Run("RemoveAds")));
        // With billing unpaid the purchase answers false, the failure popup opens and ads stay on.
        Assert.Equal("shown: menuScreen, popUpFaildScreen, removeAdsButton", Shown(Run("RemoveAds remove_ads")));
        Assert.False(AdsManager.instance._removeAds);

        Billing.paid = true;
        // Once paid, removeAdsButton hides and the in-app popup opens.
        Assert.Equal("shown: menuScreen, popUpInAppScreen", Shown(Run("BackFromPopUpScreen", "RemoveAds remove_ads")));
        Assert.Equal(1, PlayerPrefs.GetInt(StaticKey.Product_Id_RemoveAds));
        Assert.Equal("shown: menuScreen", Shown(Run("BackFromPopUpScreen")));
        // A fresh Start makes AdsManager.Awake read the saved flag again, so neither the banner
        // nor the interstitial at Play is shown.
        Assert.DoesNotContain("ad shown", MenuScene.Start() + Run("GamePlayButtonClicked"));
    }

    [Fact]
    public void SettingsAreSavedAppliedAndShown()
    {
        MenuScene.Start();
        Assert.Contains("Sound Off\n  Music Off\n  AutoFire On\n  Graphic Low",
            Run("SoundOffButtonClicked", "MusicOffButtonClicked", "AutoFireOnButtonClicked", "GraphicLowButtonClicked"));
        // Restarting reads the saved settings back, so Sound and Music Off leave all three volumes
        // at 0.
        MenuScene.Start();
        Assert.Equal((0f, 0f, 0f), (SoundManager.globalSoundsVolume, SoundManager.globalUISoundsVolume, SoundManager.globalMusicVolume));

        Assert.Contains("Sound On\n  Music On\n  AutoFire Off\n  Graphic High",
            Run("SoundOnButtonClicked", "MusicOnButtonClicked", "AutoFireOffButtonClicked", "GraphicHighButtonClicked"));
        Assert.Equal((1f, 1f, 1f), (SoundManager.globalSoundsVolume, SoundManager.globalUISoundsVolume, SoundManager.globalMusicVolume));
    }

    [Fact]
    public void AimSensitivityIsKeptWithinItsBounds()
    {
        MenuScene.Start();
        // Both values lie outside the bounds: 1.5 is held to 0.9 and 0 is raised to 0.1.
        Assert.Contains("AIMSensitivity 0.9", Run("AIMSensitivityButtonClicked 1.5"));
        Assert.Contains("AIMSensitivity 0.1", Run("AIMSensitivityButtonClicked 0"));
    }

    [Fact]
    public void InventoryBrowsesBuysAndEquips()
    {
        PlayerPrefs.SetInt(StaticKey.Cash, 600);
        MenuScene.Start();
        // Previous from index 0 wraps around: (0 - 1 + 3) % 3 = 2, which is the Sniper.
        Assert.Contains("Sniper 1500 not bought", Run("GoToInventoryScreen", "PreviousInventoryWeapon"));
        // Two Next steps from 2 give 0 and then 1, the Rifle. Buying it at 500 leaves 600 - 500 =
        // 100 cash.
        string output = Run("NextInventoryWeapon", "NextInventoryWeapon", "ItemBuyFromInventory");
        Assert.Equal("shown: inventoryScreen, popUpSuccessfulScreen, removeAdsButton", Shown(output));
        Assert.Contains("Rifle 500 bought\n  Primary none\n  Secondary none\n  Cash 100", output);
        // The Rifle is primary, so using it fills PrimaryWeapon.
        Assert.Contains("Primary Rifle", Run("BackFromPopUpScreen", "ItemUseFromInventory"));
    }

    [Fact]
    public void InventoryRefusesWhatCannotBeBoughtOrUsed()
    {
        PlayerPrefs.SetInt(StaticKey.Cash, 600);
        MenuScene.Start();
        // The Pistol at index 0 is not yet bought, so using it changes nothing and SecondaryWeapon
        // stays unset.
        Run("GoToInventoryScreen", "ItemUseFromInventory");
        Assert.Equal(-1, PlayerPrefs.GetInt(StaticKey.SecondaryWeapon, -1));
        // Buying the Pistol leaves 600 - 100 = 500 cash.
        Run("ItemBuyFromInventory", "BackFromPopUpScreen");
        // Buying the Pistol a second time fails because it is already bought.
        Assert.Equal("shown: inventoryScreen, popUpFaildScreen, removeAdsButton", Shown(Run("ItemBuyFromInventory")));
        // Previous wraps to the Sniper, whose price of 1500 is above the 500 cash, so the purchase
        // fails. Cash stays 500 and the Sniper stays unbought.
        Assert.Equal("shown: inventoryScreen, popUpFaildScreen, removeAdsButton", Shown(Run("BackFromPopUpScreen", "PreviousInventoryWeapon", "ItemBuyFromInventory")));
        Assert.Equal((500, 0), (PlayerPrefs.GetInt(StaticKey.Cash), PlayerPrefs.GetInt("2" + StaticKey.ItemBuyStatus)));
    }

    [Fact]
    public void StoryScreenAndPlayStartTheSavedStoryAndLevel()
    {
        PlayerPrefs.SetInt(StaticKey.LastStoryIndex, 1);
        // Story index 1 with level index 1 selects City Siege, Tower.
        PlayerPrefs.SetInt("1" + StaticKey.LastLevelIndex, 1);
        MenuScene.Start();
        Assert.Contains("1 Border Patrol: 1 Outpost 2 Bridge\n  2 City Siege: 1 Harbour 2 Tower\n  Play: City Siege, Tower", Run("GoToStoryAndLevelScreen"));
        string output = Run("GamePlayButtonClicked");
        // The printed fills 0.33333334, 0.6666667 and 1 equal the stub's progress of 0.3, 0.6 and
        // 0.9 divided by 0.9.
        Assert.Contains("shown: loadingScreen, removeAdsButton\nloading: 0.33333334 32 %", output);
        Assert.Contains("loading: 0.6666667 65 %", output);
        Assert.Contains("loading: 1 99 %", output);
        Assert.Contains("ad shown: interstitial", output);
        // Level index 1 is saved to play as 2.
        Assert.Equal(2, PlayerPrefs.GetInt(StaticKey.LevelToPlay));
        // The load ends in the story's own scene name.
        Assert.Equal("Story2", SceneManager.loadedScene);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        MenuScene.Start();
        // The store link carries Application.identifier.
        Assert.Contains("opened: https://play.google.com/store/apps/details?id=com.example.shooter", Run("RateUs"));
        Assert.Contains("opened: https://play.google.com/store/apps/developer?id=Example+Studio", Run("MoreGames"));
        Assert.Contains("opened: http://studio.example/policy/", Run("PrivacyPolicy"));
    }

    [Fact]
    public void RotateThisTurnsEachFrame()
    {
        MenuScene.Start();
        Transform gun = MonoBehaviour.FindObjectOfType<RotateThis>().transform;
        float before = gun.eulerAngles.y;
        Engine.Frame();
        // Compares to four decimal places, because the y angle is a float sum.
        Assert.Equal(before + 0.02f * 10, gun.eulerAngles.y, 4);
    }
}
