/*
 * Builds the text of each menu screen from saved PlayerPrefs values and from the story, quest and
 * weapon data held on GameData and GameInventory. Each public method fills one Text field. Those
 * methods read GameData.instance or GameInventory.instance, so those objects must already have run
 * Awake. Nothing is cached: every call reads the saved values again, so calling a method after a
 * purchase or a settings change shows the new state.
 */
using Level;
using Quests;
using Story;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills each screen's text from PlayerPrefs and the Inspector data; Menu calls it before a screen shows.
/// </summary>
public class UpdateUI : MonoBehaviour
{
    public static UpdateUI instance;
    public Text menuScreenText;
    public Text questScreenText;
    public Text scoreScreenText;
    public Text storeScreenText;
    public Text storyAndLevelScreenText;
    public Text settingScreenText;
    public Text inventoryScreenText;

    void Awake()
    {
        instance = this;
    }

    string CashAndMedal()
    {
        // Both values default to 0, and two spaces separate them, so 120 cash and 4 medals read
        // "Cash 120  Medal 4".
        return "Cash " + PlayerPrefs.GetInt(StaticKey.Cash, 0) + "  Medal " + PlayerPrefs.GetInt(StaticKey.Medal, 0);
    }

    public void GameMenuScreenUI()
    {
        menuScreenText.text = CashAndMedal();
    }

    public void GameStoreScreenUI()
    {
        storeScreenText.text = CashAndMedal();
    }

    public void GameQuestScreenUI()
    {
        string text = "";
        foreach (QuestsInformation quest in GameData.instance.allQuestsInformation)
        {
            // The saved total is read under the name of the quest's type. With 7 saved under
            // TotalEnemyKillHeadShot, the headshot quest shows "Make 20 headshots: 7/20".
            text += quest.questsDescription + ": " + PlayerPrefs.GetInt(quest.questType.ToString(), 0) + "/" + quest.target + "\n";
        }
        questScreenText.text = text;
    }

    public void GameScoreScreenUI()
    {
        string text = "";
        foreach (string key in new[] { StaticKey.TotalEnemyKillShot, StaticKey.TotalEnemyKillHeadShot, StaticKey.ShotAccuracy,
                                       StaticKey.LongestShot, StaticKey.GamePlayTime, StaticKey.TotalMedals })
        {
            text += key + ": " + PlayerPrefs.GetInt(key, 0) + "\n";
        }
        scoreScreenText.text = text;
    }

    public void GameStoryAndLevleScreenUI()
    {
        StoryInformation[] stories = GameData.instance.allStoryInformation;
        string text = "";
        foreach (StoryInformation story in stories)
        {
            text += story.storyNo + " " + story.storyName + ":";
            foreach (LevelInformation level in story.allLevelInformation)
            {
                text += " " + level.levelNo + " " + level.levelName;
            }
            text += "\n";
        }

        // The same saved indexes that Menu's Play reads.
        int storyIndex = PlayerPrefs.GetInt(StaticKey.LastStoryIndex, 0);
        // The level key has the story index in front, so story index 1 reads its level from "1" +
        // LastLevelIndex, and each story keeps its own last level.
        int levelIndex = PlayerPrefs.GetInt(storyIndex + StaticKey.LastLevelIndex, 0);
        // Both saved indexes must lie within the arrays. In the example data, indexes 0 and 1 are
        // valid for stories and for each story's levels.
        storyAndLevelScreenText.text = text + "Play: " + stories[storyIndex].storyName + ", " + stories[storyIndex].allLevelInformation[levelIndex].levelName;
    }

    string OnOff(string key, int defaultValue)
    {
        // Only a saved 1 counts as On, and any other number shows Off. The default decides what a
        // setting shows before it has ever been saved.
        return PlayerPrefs.GetInt(key, defaultValue) == 1 ? "On" : "Off";
    }

    public void GameSettingScreenUI()
    {
        settingScreenText.text = "Sound " + OnOff(StaticKey.SoundOnOff, 1) + "\nMusic " + OnOff(StaticKey.MusicOnOff, 1)
            + "\nAutoFire " + OnOff(StaticKey.AutoFireOnOff, 0)
            + "\nGraphic " + (PlayerPrefs.GetInt(StaticKey.GraphicHighLow, 1) == 1 ? "High" : "Low")
            + "\nAIMSensitivity " + PlayerPrefs.GetFloat(StaticKey.AIMSensitivity, 0.5f);
    }

    string Equipped(string key)
    {
        // The default of -1 stands for nothing equipped and shows "none". A saved index picks that
        // weapon's name.
        int index = PlayerPrefs.GetInt(key, -1);
        return index < 0 ? "none" : GameInventory.instance.allWeaponInformation[index].weaponName;
    }

    public void GameInventoryScreenUI()
    {
        GameInventory inventory = GameInventory.instance;
        int index = inventory.SelectedWeapon();
        // The selected index stays within the array, because GameInventory.SelectWeapon stores it
        // modulo the number of weapons.
        WeaponInformation weapon = inventory.allWeaponInformation[index];
        inventoryScreenText.text = weapon.weaponName + " " + weapon.price + (inventory.IsBought(index) ? " bought" : " not bought")
            + "\nPrimary " + Equipped(StaticKey.PrimaryWeapon) + "\nSecondary " + Equipped(StaticKey.SecondaryWeapon)
            + "\nCash " + PlayerPrefs.GetInt(StaticKey.Cash, 0);
    }
}
