// The host's part, standing in for Unity's player: runs Splash, builds the menu scene with the values
// its scene file would hold, feeds one command a line (a Menu method name, or Escape) and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EazyTools.SoundManager;
using Level;
using Quests;
using Story;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the scripts as the Unity player would. Start must run before Command, because Command
/// invokes its method on the Menu that Start builds.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Holds the last text seen for each UpdateUI field, so Show prints a screen's text only when
    /// it changes. Start empties it, and because missing entries count as "", empty texts are never
    /// printed.
    /// </summary>
    static readonly Dictionary<string, string> textsShown = new Dictionary<string, string>();
    /// <summary>
    /// Collects every public Text field of UpdateUI, so Start fills each of them and Show reports
    /// each of them.
    /// </summary>
    static readonly FieldInfo[] uiTexts = typeof(UpdateUI).GetFields().Where(f => f.FieldType == typeof(Text)).ToArray();

    /// <summary>Splash until "Loading" loads, then the menu scene and its first frame.</summary>
    public static string Start()
    {
        textsShown.Clear();
        // The scene is loaded before any object is made, because LoadScene drops every object then
        // in the scene.
        SceneManager.LoadScene("Splash");
        // The loop below runs frames until Splash has switched the scene to Loading. At 0.02
        // seconds a frame, a one-second wait takes about 50 frames.
        new GameObject("Splash").AddComponent<Splash>().waitForSecond = 1;
        while (SceneManager.loadedScene != "Loading") Engine.Frame();

        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        // Each public GameObject field of Menu gets its own inactive object named after the field,
        // so Show can list the active screens by field name, such as menuScreen. The fields are
        // set before the first frame, when Start runs.
        foreach (FieldInfo field in typeof(Menu).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var screen = new GameObject(field.Name);
            screen.SetActive(false);
            field.SetValue(menu, screen);
        }
        // Show reads both of these on every report, so they must exist before any load begins.
        menu.loadingTopImage = new Image();
        menu.loadingScreenProgress = new Text();

        UpdateUI ui = new GameObject("UpdateUI").AddComponent<UpdateUI>();
        foreach (FieldInfo field in uiTexts)
            field.SetValue(ui, new Text());

        AudioClipFiles clips = new GameObject("AudioClipFiles").AddComponent<AudioClipFiles>();
        // The clip names appear in the "played:" lines, as in "menu_music at 0".
        clips.backgroundMusic = new AudioClip { name = "menu_music" };
        clips.uiButtonSound = new AudioClip { name = "button_click" };

        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("InAppManager").AddComponent<InAppManager>();

        GameData data = new GameObject("GameData").AddComponent<GameData>();
        // There are two stories with two levels each and three quests. The tests match the screen
        // text that UpdateUI builds from exactly these values.
        data.allStoryInformation = new[]
        {
            new StoryInformation { storyNo = "1", storyName = "Border Patrol", storySceneName = "Story1", allLevelInformation = new[]
                { new LevelInformation { levelNo = "1", levelName = "Outpost" }, new LevelInformation { levelNo = "2", levelName = "Bridge" } } },
            new StoryInformation { storyNo = "2", storyName = "City Siege", storySceneName = "Story2", allLevelInformation = new[]
                { new LevelInformation { levelNo = "1", levelName = "Harbour" }, new LevelInformation { levelNo = "2", levelName = "Tower" } } },
        };
        data.allQuestsInformation = new[]
        {
            new QuestsInformation { questsNo = "1", questsDescription = "Kill 50 enemies", target = 50, questType = questType.TotalEnemyKillShot, reward = 100 },
            new QuestsInformation { questsNo = "2", questsDescription = "Make 20 headshots", target = 20, questType = questType.TotalEnemyKillHeadShot, reward = 200 },
            new QuestsInformation { questsNo = "3", questsDescription = "Play 600 seconds", target = 600, questType = questType.GamePlayTime, reward = 50 },
        };

        new GameObject("GameInventory").AddComponent<GameInventory>().allWeaponInformation = new[]
        {
            new WeaponInformation { weaponName = "Pistol", price = 100, primary = false },
            new WeaponInformation { weaponName = "Rifle", price = 500, primary = true },
            new WeaponInformation { weaponName = "Sniper", price = 1500, primary = true },
        };

        // The test expects y to grow by 0.2 each frame at a deltaTime of 0.02.
        new GameObject("Gun").AddComponent<RotateThis>().Angles = new Vector3(0, 1, 0);

        // The first frame runs every Start, which fills the menu, plays the music and shows the
        // banner, so Start's own report already includes them.
        Engine.Frame();
        return Show();
    }

    /// <summary>One command, then a frame, or frames until a started scene load ends.</summary>
    public static string Command(string line)
    {
        // The line splits into at most two words: the method name and one argument kept whole, as
        // in "RemoveAds remove_ads" or "AIMSensitivityButtonClicked 1.5".
        string[] words = line.Trim().Split(' ', 2);
        Menu menu = MonoBehaviour.FindObjectOfType<Menu>();
        // DeclaredOnly limits the lookup to Menu's own public methods, so MonoBehaviour's
        // inherited members cannot be called as commands.
        MethodInfo method = typeof(Menu).GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        if (words[0] == "Escape")
        {
            // Escape is not looked up as a method. It is pressed for the next frame, where
            // GetKeyDown sees it, and Frame clears it afterwards.
            Input.pressed.Add(KeyCode.Escape);
        }
        else if (method == null)
        {
            return "no such command: " + words[0] + "\n";
        }
        else
        {
            ParameterInfo[] parameters = method.GetParameters();
            // With no second word the argument is null. For a float parameter the word is parsed
            // with the invariant culture, so "1.5" always reads as 1.5. Any other parameter gets
            // the word as a string.
            object argument = words.Length < 2 ? null
                : parameters.Length > 0 && parameters[0].ParameterType == typeof(float) ? float.Parse(words[1], CultureInfo.InvariantCulture) : words[1];
            // A method with no parameters is invoked without arguments. Otherwise only the first
            // parameter receives the argument.
            method.Invoke(menu, parameters.Length == 0 ? null : new[] { argument });
        }

        Engine.Frame();
        string output = Show();
        // If the command started an asynchronous load, frames keep running until the load ends,
        // and each frame's report is appended. This is how the Play test sees one loading line per
        // step.
        while (SceneManager.loading != null)
        {
            Engine.Frame();
            output += Show();
        }
        return output;
    }

    static string Show()
    {
        Menu menu = MonoBehaviour.FindObjectOfType<Menu>();
        string output = "scene: " + SceneManager.loadedScene + "\n";
        if (menu != null)
        {
            // Lists every active GameObject field of Menu in field order, as in "menuScreen,
            // removeAdsButton".
            output += "shown: " + string.Join(", ", typeof(Menu).GetFields().Select(f => f.GetValue(menu)).OfType<GameObject>().Where(o => o.activeSelf).Select(o => o.name)) + "\n";
            output += "loading: " + menu.loadingTopImage.fillAmount + " " + menu.loadingScreenProgress.text + "\n";
            foreach (FieldInfo field in uiTexts)
            {
                string text = ((Text)field.GetValue(UpdateUI.instance)).text;
                // Only changed texts are printed, with each line indented by two spaces. The tests
                // match this layout, as in "Sound Off\n  Music Off".
                if (textsShown.GetValueOrDefault(field.Name, "") != text)
                    output += field.Name + ":\n  " + text.TrimEnd().Replace("\n", "\n  ") + "\n";
                textsShown[field.Name] = text;
            }
        }
        if (SoundManager.played.Count > 0) output += "played: " + string.Join(", ", SoundManager.played) + "\n";
        if (AdNetwork.shown.Count > 0) output += "ad shown: " + string.Join(", ", AdNetwork.shown) + "\n";
        if (Application.openedURL != null) output += "opened: " + Application.openedURL + "\n";
        if (Application.quit) output += "quit\n";
        // The lists and the URL are cleared after every report, so each report shows only what
        // happened since the one before. The quit flag is never cleared.
        SoundManager.played.Clear();
        AdNetwork.shown.Clear();
        Application.openedURL = null;
        return output;
    }

    static void Main()
    {
        Console.Write(Start());
        string line;
        // Reading stops once the game has quit, once no Menu is left because a loaded game scene
        // dropped it, or at the end of input.
        while (!Application.quit && MonoBehaviour.FindObjectOfType<Menu>() != null && (line = Console.ReadLine()) != null)
        {
            Console.Write("> " + line + "\n" + Command(line));
        }
    }
}
