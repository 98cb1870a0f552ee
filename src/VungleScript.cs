using UnityEngine;

/// <summary>
/// Listens for the end of a Vungle ad: grants Data's reward when it was a rewarded ad watched to its end,
/// then gives the sound back.
/// </summary>
public class VungleScript : MonoBehaviour
{
    public static string vunglePlacementID = "REWARDED-0000001";
    public static bool rewardedAd;

    void OnEnable()
    {
        Vungle.onAdFinishedEvent += AdFinished;
    }

    void OnDisable()
    {
        Vungle.onAdFinishedEvent -= AdFinished;
    }

    void AdFinished(string placementID, AdFinishedEventArgs args)
    {
        if (rewardedAd && args.IsCompletedView)
        {
            Data.RewardedAdWatched();
        }
        rewardedAd = false;
        AppController.adShowing = false;
        AudioListener.volume = 1;
    }
}
