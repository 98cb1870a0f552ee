// Stand-in for the Vungle SDK: no ad network here. No ad is available unless a test sets available; an
// ad played reports, one frame later, that it was watched to its end.
using System;
using UnityEngine;

public class AdFinishedEventArgs { public bool IsCompletedView; }

public static class Vungle
{
	public static bool available;
	public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

	public static bool isAdvertAvailable(string placementID) { return available; }

	public static void playAd(string placementID)
	{
		Debug.Log("Vungle ad " + placementID);
		Engine.Later(() => onAdFinishedEvent?.Invoke(placementID, new AdFinishedEventArgs { IsCompletedView = true }));
	}
}
