// Stand-in for the nend SDK's Unity plugin (ad services are not rebuilt here): the components on the
// nend prefabs (src/Resources/Ads/Nend*.json). Each takes its keys by Load, keeps whether its ad is
// showing and writes shows and hides to the log; an ad shown before it was loaded is not shown.
// An interstitial has no screen to stay on: it closes in the frame after it showed.
using UnityEngine;

/// <summary>
/// バナーとアイコンの共通部分
/// </summary>
public class NendAdView : MonoBehaviour {
	private string strApiKey;
	private int iSpotId;
	private bool bShowing;

	public void Load( string apiKey, int spotId ) {
		strApiKey = apiKey;
		iSpotId = spotId;
	}

	public void Show() {
		if( string.IsNullOrEmpty( strApiKey ) ) {
			Debug.LogWarning( "nend: " + GetType().Name + " not loaded, not shown" );
			return;
		}
		setShowing( true );
	}

	public void Hide() {
		setShowing( false );
	}

	private void setShowing( bool bShow ) {
		if( bShowing != bShow ) {
			bShowing = bShow;
			Debug.Log( "nend: " + GetType().Name + " (spot " + iSpotId + ") " + ( bShow ? "shown" : "hidden" ) );
		}
	}
}

public class NendAdBanner : NendAdView {
}

public class NendAdIcon : NendAdView {
}

public class NendAdInterstitial : MonoBehaviour {
	private string strApiKey;
	private string strSpotId;
	private bool bShowing;

	public void Load( string apiKey, string spotId ) {
		strApiKey = apiKey;
		strSpotId = spotId;
	}

	public void Show() {
		if( string.IsNullOrEmpty( strApiKey ) ) {
			Debug.LogWarning( "nend: NendAdInterstitial not loaded, not shown" );
			return;
		}
		if( bShowing ) {
			return;
		}
		bShowing = true;
		Debug.Log( "nend: NendAdInterstitial (spot " + strSpotId + ") shown" );
		EngineHost.callNextFrame( () => {
			bShowing = false;
			Debug.Log( "nend: NendAdInterstitial (spot " + strSpotId + ") closed" );
		} );
	}
}
