// Stand-in for AppliPromotion's Unity plugin (ad services are not rebuilt here): IsFirstTimeInToday
// from the day of the last call (kept in PlayerPrefs, as the SDK keeps it on the phone), SendUUID
// (there is no server: written to the log) and the wall, written to the log; the wall has no screen
// to stay on and closes in the frame after it showed.
using System;
using UnityEngine;

public static class APUnityPlugin {
	private static bool bWallShowing;

	static APUnityPlugin() {
		EngineHost.Resetting += () => bWallShowing = false;
	}

	public static bool IsFirstTimeInToday() {
		string strToday = DateTime.Now.ToString( "yyyy-MM-dd" );
		bool bFirst = PlayerPrefs.GetString( "APUnityPlugin.LastDay" ) != strToday;
		PlayerPrefs.SetString( "APUnityPlugin.LastDay", strToday );
		PlayerPrefs.Save();
		return bFirst;
	}

	public static void SendUUID() {
		Debug.Log( "AppliPromotion: SendUUID (no server here)" );
	}

	public static void ShowWall( string apiKey ) {
		if( bWallShowing ) {
			return;
		}
		bWallShowing = true;
		Debug.Log( "AppliPromotion: wall (" + apiKey + ") shown" );
		EngineHost.callNextFrame( () => {
			bWallShowing = false;
			Debug.Log( "AppliPromotion: wall (" + apiKey + ") closed" );
		} );
	}
}
