using UnityEngine;

/// <summary>
/// Shows the ad network's banner, interstitial and rewarded videos; banner and interstitial stop
/// once ads are removed.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public enum RewardType { NoReward, Cash, Medal }

    public static AdsManager instance;
    public bool _removeAds;
    public bool dontShowBannerInGamePlay;
    /// <summary>
    /// What the next watched rewarded video adds.
    /// </summary>
    public int rewardAmount;

    void Awake()
    {
        instance = this;
        _removeAds = PlayerPrefs.GetInt(StaticKey.Product_Id_RemoveAds, 0) == 1;
    }

    public void ShowBanner()
    {
        if (!_removeAds && !dontShowBannerInGamePlay)
        {
            AdNetwork.Show("banner");
        }
    }

    public void ShowInterstitial()
    {
        if (!_removeAds)
        {
            AdNetwork.Show("interstitial");
        }
    }

    public void ShowRewardedVideo(RewardType rewardType)
    {
        AdNetwork.ShowRewardedVideo(() => GiveReward(rewardType));
    }

    void GiveReward(RewardType rewardType)
    {
        if (rewardType == RewardType.NoReward)
        {
            return;
        }

        string key = rewardType == RewardType.Cash ? StaticKey.Cash : StaticKey.Medal;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + rewardAmount);
        FindObjectOfType<Menu>().GoToPopUpSuccessfulScreen();
    }
}
