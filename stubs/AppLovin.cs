// Stand-in for the AppLovin SDK: no ad network here. No ad is ready unless a test sets ready; an ad shown
// is reported, one frame later, as played to its end to the listener object that the game registered.
using UnityEngine;

public static class AppLovin
{
	public static bool ready;
	static string listener;

	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

	public static bool IsIncentInterstitialReady() { return ready; }

	public static void ShowRewardedInterstitial()
	{
		Debug.Log("AppLovin rewarded ad");
		Engine.Later(() => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO"));
	}
}
