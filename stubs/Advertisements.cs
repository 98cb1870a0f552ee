// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network here. An ad is ready and,
// one frame after Show, reports that it played to its end, unless a test sets ready or result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId) { return ready; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads: " + placementId);
			Engine.Later(() => options.resultCallback?.Invoke(result));
		}
	}
}
