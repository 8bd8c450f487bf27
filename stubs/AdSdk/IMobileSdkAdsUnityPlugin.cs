// Stand-in for the i-mobile SDK's Unity plugin (ad services are not rebuilt here).
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {
	public static void addObserver( string gameObjectName ) { }
	public static void setVisibility( int adViewId, bool visible ) { }
}

public class IMobileIconParams {
}
