/// <summary>
/// Holds the PlayerPrefs key names shared across the game, so every reader and writer of a saved
/// value uses the same string.
/// </summary>
public static class StaticKey
{
    public static string   GameFirstRun      = "GameFirstRun";
    
    //Story and level save
    public static string   StoryCompleted         = "StoryCompleted";
    public static string   StoryLevelCompleted    = "StoryLevelCompleted";
    public static string   StoryLevelStars        = "StoryLevelStars";
    /// <summary>
    /// Before loading a story scene, Menu stores the one-based level number here.
    /// </summary>
    public static string   LevelToPlay            = "LevelToPlay";
    public static string   LevelKillShot          = "LevelKillShot";
    public static string   LevelHeadShot          = "LevelHeadShot";

    //Gameplay Key
    public static string MiniMapSize = "MiniMapSize";

    //GameInformation
    public static string   Cash                      = "Cash";
    public static string   Medal                     = "Medal";
    public static string   Star                      = "Star";
    public static string   Grenade                   = "Grenade";
    public static string   Armor                     = "Armor";
    public static string   TotalEnemyKillShot        = "TotalEnemyKillShot";
    public static string   TotalEnemyKillHeadShot    = "TotalEnemyKillHeadShot";
    public static string   ShotAccuracy              = "ShotAccuracy";
    public static string   LongestShot               = "LongestShot";
    public static string   GamePlayTime              = "GamePlayTime";
    public static string   TotalMedals               = "TotalMedals";

    //Quests
    public static string   QuestCompleted   = "QuestCompleted";
    public static string   RewardClaimed    = "RewardClaimed";

    //Inventory
    public static string   ItemBuyStatus               = "ItemBuyStatus";
    public static string   PrimaryWeapon               = "PrimaryWeapon";
    public static string   SecondaryWeapon             = "SecondaryWeapon";
    public static string   RFPSPrimaryWeapon           = "RFPSPrimaryWeapon";
    public static string   RFPSSecondaryWeapon         = "RFPSSecondaryWeapon";
    public static string   LastWeaponSelectInInventory = "LastWeaponSelectInInventory";

    //Setting key
    public static string   SoundOnOff       = "SoundOnOff";
    public static string   MusicOnOff       = "MusicOnOff";
    /// <summary>
    /// 1 means high and 0 means low.
    /// </summary>
    public static string   GraphicHighLow   = "GraphicHighLow";
    public static string   AutoFireOnOff    = "AutoFireOnOff";
    /// <summary>
    /// Saved as a float that Menu clamps to 0.1–0.9.
    /// </summary>
    public static string   AIMSensitivity   = "AIMSensitivity";

    /// <summary>
    /// Menu writes these volumes only as 1.0 or 0.0, together with the matching on/off flags.
    /// </summary>
    public static string GlobalSoundsVolume = "GlobalSoundsVolume";
    public static string GlobalUISoundsVolume = "GlobalUISoundsVolume";
    public static string GlobalMusicVolume = "GlobalMusicVolume";

    //Save last played story and level
    public static string LastStoryIndex     = "LastStoryIndex";
    /// <summary>
    /// Used as a suffix: Menu puts the story index in front of it, so each story keeps its own last
    /// level, as in "0LastLevelIndex".
    /// </summary>
    public static string LastLevelIndex     = "LastLevelIndex";

    //In App Purchase
    public static string Product_Id_RemoveAds = "Product_Id_RemoveAds";
}
