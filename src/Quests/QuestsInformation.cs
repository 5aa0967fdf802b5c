/*
 * Serializable definition of one quest: its number, description, target count, type and reward.
 */
using UnityEngine;

namespace Quests
{
    [System.Serializable]
    public class QuestsInformation
    {
        public string questsNo;
        public string questsDescription;
        public int target;
        public questType questType;
        public int reward;
    }
}
