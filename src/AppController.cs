using UnityEngine;

/// <summary>
/// Listens for AppLovin's ad events; a rewarded ad watched to its end grants Data's reward.
/// </summary>
public class AppController : MonoBehaviour
{
    public static bool adShowing;

    void Start()
    {
        AppLovin.SetUnityAdListener(gameObject.name);
    }

    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            Data.RewardedAdWatched();
        }
    }
}
