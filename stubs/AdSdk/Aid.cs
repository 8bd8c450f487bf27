// Stand-in for AID's Unity plugin (ad services are not rebuilt here): the interstitial component on
// the AID prefab (src/Resources/Ads/AidInters.json). It takes its media code by Load and writes shows
// to the log; an ad shown before it was loaded is not shown. It has no screen to stay on: it closes in
// the frame after it showed.
using UnityEngine;

public class AidInterstitial : MonoBehaviour {
	private string strMediaCode;
	private bool bShowing;

	public void Load( string mediaCode ) {
		strMediaCode = mediaCode;
	}

	public void Show() {
		if( string.IsNullOrEmpty( strMediaCode ) || bShowing ) {
			return;
		}
		bShowing = true;
		Debug.Log( "AID: interstitial (" + strMediaCode + ") shown" );
		EngineHost.callNextFrame( () => {
			bShowing = false;
			Debug.Log( "AID: interstitial (" + strMediaCode + ") closed" );
		} );
	}
}
