/*
 * Serializable record of one mission's number, name and levels, editable in the Inspector.
 */
using UnityEngine;

namespace Mission
{
    [System.Serializable]
    public class MissionInformation
    {
        public string missionNo;
        public string missionName;
        public Level.LevelInformation[] allLevelInformation;
    }
}
