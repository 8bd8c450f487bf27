// Stand-in for AppliPromotion's Unity plugin (ad services are not rebuilt here).
using UnityEngine;

public static class APUnityPlugin {
	public static bool IsFirstTimeInToday() { return true; }
	public static void SendUUID() { }
}
