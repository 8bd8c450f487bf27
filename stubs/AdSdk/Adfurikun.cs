// Stand-in for the Adfurikun SDK's Unity component (ad services are not rebuilt here): AdfurikunUtility,
// on the object "AdfurikunUtility" that AdsManager makes from goAdfuri (src/Resources/Ads/Adfurikun.json).
// It keeps which banner is showing and writes shows and hides to the log. The interstitial and the
// wall have no screen to stay on: each closes in the frame after it showed.
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour {
	private string strBannerAppId;
	private HashSet<string> setFullScreenShowing = new HashSet<string>();

	void Awake() {
		// SDK の本体はシーン移動で破棄しない
		DontDestroyOnLoad( gameObject );
	}

	public void showBanner( string appId ) {
		if( strBannerAppId != appId ) {
			strBannerAppId = appId;
			Debug.Log( "Adfurikun: banner (" + appId + ") shown" );
		}
	}

	public void hideBanner() {
		if( strBannerAppId != null ) {
			Debug.Log( "Adfurikun: banner (" + strBannerAppId + ") hidden" );
			strBannerAppId = null;
		}
	}

	public void showIntersAd() {
		showFullScreen( "interstitial" );
	}

	public void showWallAd() {
		showFullScreen( "wall" );
	}

	private void showFullScreen( string strKind ) {
		if( !setFullScreenShowing.Add( strKind ) ) {
			return;
		}
		Debug.Log( "Adfurikun: " + strKind + " shown" );
		EngineHost.callNextFrame( () => {
			setFullScreenShowing.Remove( strKind );
			Debug.Log( "Adfurikun: " + strKind + " closed" );
		} );
	}
}
