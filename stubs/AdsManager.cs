// Stand-in for AdsManager (the ad networks): no network, nothing paid; it only writes to the player log.
using UnityEngine;

public static class AdsManager
{
	public static void showUnityAdmobHeyzapp()
	{
		MonoBehaviour.print("interstitial ad shown");
	}
}
