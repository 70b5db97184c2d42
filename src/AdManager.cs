using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Starts the ads service and shows its rewarded and interstitial ads.
/// </summary>
public class AdManager : ScriptableObject
{
    [SerializeField]
    string gameId;

    [SerializeField]
    string rewardedPlacement = "rewardedVideo";

    [SerializeField]
    string interstitialPlacement = "video";

    public void Initialize()
    {
        Advertisement.Initialize(gameId);
    }

    public void ShowRewardedAd()
    {
        Advertisement.Show(rewardedPlacement);
    }

    public void ShowInterstitialAd()
    {
        Advertisement.Show(interstitialPlacement);
    }
}
