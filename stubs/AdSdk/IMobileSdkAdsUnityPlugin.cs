// Stand-in for the i-mobile SDK's Unity plugin (ad services are not rebuilt here). It keeps the
// registered spots, the started ones that are ready, the ad views it has made and the full-screen
// ads that are showing, writes shows and hides to the log, and answers the observer object (found by
// name) by SendMessage with the spot id, always in a later frame as the SDK does:
// imobileSdkAdsSpotDidReady when a started spot is ready, imobileSdkAdsSpotDidShow when an ad fills a
// view or a full-screen ad shows, imobileSdkAdsSpotDidClose when a full-screen ad closes (there is no
// screen for it to stay on: it closes in the frame after it showed), imobileSdkAdsSpotDidFail when a
// spot is used without being registered (or, for a full-screen ad, without being ready).
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {
	private class AdView {
		public string strSpotId;
		public bool bVisible;
		public bool bFilled;
	}

	private static string strObserver;
	private static HashSet<string> setRegistered = new HashSet<string>();
	private static HashSet<string> setReady = new HashSet<string>();
	private static HashSet<string> setFullScreenShowing = new HashSet<string>();
	private static List<AdView> listViews = new List<AdView>();	// ビューID = 添字 + 1

	static IMobileSdkAdsUnityPlugin() {
		EngineHost.Resetting += () => {
			setRegistered.Clear();
			setReady.Clear();
			setFullScreenShowing.Clear();
			listViews.Clear();
		};
	}

	public static void addObserver( string gameObjectName ) {
		strObserver = gameObjectName;
	}

	public static void register( string publisherId, string mediaId, string spotId ) {
		setRegistered.Add( spotId );
	}

	public static void start( string spotId ) {
		if( !setRegistered.Contains( spotId ) ) {
			answer( "imobileSdkAdsSpotDidFail", spotId );
			return;
		}
		EngineHost.callNextFrame( () => {
			setReady.Add( spotId );
			send( "imobileSdkAdsSpotDidReady", spotId );
			foreach( AdView view in listViews.ToArray() ) {
				if( view.strSpotId == spotId ) {
					fill( view );
				}
			}
		} );
	}

	/// <summary>
	/// バナー(インライン)の広告ビューを作って表示し、そのビューIDを返す(失敗は 0)
	/// </summary>
	public static int show( string spotId, int left, int top ) {
		return show( spotId, left, top, null );
	}

	/// <summary>
	/// アイコンの広告ビューを作って表示し、そのビューIDを返す(失敗は 0)
	/// </summary>
	public static int show( string spotId, int left, int top, IMobileIconParams iconParams ) {
		if( !setRegistered.Contains( spotId ) ) {
			answer( "imobileSdkAdsSpotDidFail", spotId );
			return 0;
		}
		AdView view = new AdView { strSpotId = spotId, bVisible = true };
		listViews.Add( view );
		string strIcons = iconParams == null ? string.Empty : ", " + iconParams.iconNumber + " icons of " + iconParams.iconSize;
		Debug.Log( "i-mobile: ad view " + listViews.Count + " (spot " + spotId + ") shown at (" + left + ", " + top + ")" + strIcons );
		if( setReady.Contains( spotId ) ) {
			EngineHost.callNextFrame( () => fill( view ) );
		}
		return listViews.Count;
	}

	/// <summary>
	/// 全画面広告(インタースティシャル、ウォール)を表示する
	/// </summary>
	public static void show( string spotId ) {
		if( !setReady.Contains( spotId ) ) {
			answer( "imobileSdkAdsSpotDidFail", spotId );
			return;
		}
		if( !setFullScreenShowing.Add( spotId ) ) {
			return;
		}
		Debug.Log( "i-mobile: full-screen ad (spot " + spotId + ") shown" );
		EngineHost.callNextFrame( () => {
			send( "imobileSdkAdsSpotDidShow", spotId );
			EngineHost.callNextFrame( () => {
				setFullScreenShowing.Remove( spotId );
				Debug.Log( "i-mobile: full-screen ad (spot " + spotId + ") closed" );
				send( "imobileSdkAdsSpotDidClose", spotId );
			} );
		} );
	}

	public static void setVisibility( int adViewId, bool visible ) {
		AdView view = listViews[adViewId - 1];
		if( view.bVisible != visible ) {
			view.bVisible = visible;
			Debug.Log( "i-mobile: ad view " + adViewId + " (spot " + view.strSpotId + ") " + ( visible ? "shown" : "hidden" ) );
		}
	}

	private static void fill( AdView view ) {
		if( !view.bFilled ) {
			view.bFilled = true;
			send( "imobileSdkAdsSpotDidShow", view.strSpotId );
		}
	}

	private static void answer( string strMethod, string spotId ) {
		EngineHost.callNextFrame( () => send( strMethod, spotId ) );
	}

	private static void send( string strMethod, string spotId ) {
		GameObject goObserver = GameObject.Find( strObserver );
		if( goObserver != null ) {
			goObserver.SendMessage( strMethod, spotId );
		}
	}
}

/// <summary>
/// アイコン広告の表示設定
/// </summary>
public class IMobileIconParams {
	public int iconNumber;
	public int iconSize;
}
