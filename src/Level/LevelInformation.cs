namespace Level
{
    /// <summary>
    /// Serializable, so levels can be edited in the Inspector within their story.
    /// </summary>
    [System.Serializable]
    public class LevelInformation
    {
        public string levelNo;
        public string levelName;
    }
}
