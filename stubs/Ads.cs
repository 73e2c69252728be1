// Stand-in for the three video ad networks (AdColony, Vungle, Unity Ads). None is reachable here:
// AdColony reports a video and logs the zone it shows; the other two report none.
using UnityEngine;

public static class AdColony
{
	public static bool IsVideoAvailable(string zoneId) => true;
	public static void ShowVideoAd(string zoneId) => Debug.Log("AdColony video ad: " + zoneId);
}

public static class VungleAndroid
{
	public static bool isVideoAvailable() => false;
	public static void playAd(bool incentivized, string user) => Debug.Log("Vungle video ad");
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isReady(string zoneId) => false;
		public static void Show(string zoneId, ShowOptions options) => Debug.Log("Unity Ads video ad: " + zoneId);
	}
}
