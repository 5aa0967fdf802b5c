namespace Quests
{
    /// <summary>
    /// What a quest counts. Each value is named as the StaticKey of the saved total it reads.
    /// </summary>
    public enum questType
    {
        TotalEnemyKillShot,
        TotalEnemyKillHeadShot,
        ShotAccuracy,
        LongestShot,
        GamePlayTime,
        TotalMedals
    }
}
