using UnityEngine;

/// <summary>
/// The game's stories and quests, filled in the Inspector.
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData instance;
    public Story.StoryInformation[] allStoryInformation;
    public Quests.QuestsInformation[] allQuestsInformation;

    void Awake()
    {
        instance = this;
    }
}
