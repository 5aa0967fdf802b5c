/*
 * Serializable record of one story: its number, name, the scene to load, and its levels.
 */
using UnityEngine;

namespace Story
{
    [System.Serializable]
    public class StoryInformation
    {
        public string storyNo;
        public string storyName;
        public string storySceneName;
        public Level.LevelInformation[] allLevelInformation;
    }
}
