/*
 * Drives the ads manager through the game host and judges it by the log lines its calls write and
 * by the counters and flags in its data classes. Each test starts a game, advances game time with
 * wait commands, calls the manager with send commands and counts matching log lines. The settings
 * tests put a small HTTP server on loopback in front of the download, so they control its answers
 * and can see which paths were requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// 広告: バナー、アイコン、全面、ウォール、i-mobileの応答、設定のダウンロード、デバッグ表示
/// </summary>
public class AdsTest : GameTest {
	private AdsDataClass.AdsDataBanner C_Banner { get { return gcAds.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner; } }

	private AdsDataClass.AdsDataUInters C_UInters { get { return gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.C_AdsDataUInters; } }

	private int countLog( string strPart ) {
		return listLog.FindAll( s => s.Contains( strPart ) ).Count;
	}
	/// <summary>
	/// Adds up the shown lines of the four interstitial networks, so a test can count shows
	/// whichever network was drawn.
	/// </summary>
	private int countIntersShown() {
		return countLog( "NendAdInterstitial (spot 1003) shown" ) + countLog( "full-screen ad (spot 200003) shown" )
			+ countLog( "Adfurikun: interstitial shown" ) + countLog( "AID: interstitial (dev-aid-inters-id) shown" );
	}

	/// <summary>
	/// Random is seeded with 1 by GameTest, so the draws repeat and the totals are exact: 21
	/// displays after 0.2 + 400 s, then 3 more in 61 s once iRateNend and iRateAdfuri are zeroed,
	/// which leaves the Im rate as the only one that can win.
	/// </summary>
	[Fact]
	public void TheBannerShowsAtStartAndIsPickedByTheRatesAmongItsNetworksOnceIMobileIsReady() {
		startGame();
		Assert.NotEqual( "imobile", C_Banner.strNowAdn );
		run( "wait 0.2" );
		Assert.True( C_Banner.bImPrepara );
		Assert.True( gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.bImPrepara );
		Assert.Equal( 1, countLog( "(spot 200001) hidden" ) );
		run( "wait 400" );
		Assert.True( 0 < C_Banner.iDispNumIm && 0 < C_Banner.iDispNumNend && 0 < C_Banner.iDispNumAdfuri );
		Assert.Equal( 21, C_Banner.iDispNumIm + C_Banner.iDispNumNend + C_Banner.iDispNumAdfuri );
		C_Banner.iRateNend = C_Banner.iRateAdfuri = 0;
		run( "wait 61" );
		Assert.Equal( "imobile", C_Banner.strNowAdn );
		Assert.Equal( 24, C_Banner.iDispNumIm + C_Banner.iDispNumNend + C_Banner.iDispNumAdfuri );
		// Equal shown and hidden counts mean each banner of the other two networks was hidden
		// again once the turn passed on.
		Assert.Equal( countLog( "NendAdBanner (spot 1001) shown" ), countLog( "NendAdBanner (spot 1001) hidden" ) );
		Assert.Equal( countLog( "Adfurikun: banner (dev-adfuri-banner-appid) shown" ), countLog( "Adfurikun: banner (dev-adfuri-banner-appid) hidden" ) );
		noErrors();
	}

	/// <summary>
	/// The log is cleared before the close, so the single show counted afterwards comes from
	/// closing the pop-up, on whichever icon network is current by then.
	/// </summary>
	[Fact]
	public void TheIconHidesWhileAPopUpIsOpen() {
		startGame();
		AdsDataClass.AdsDataIcon C_Icon = gcAds.CArr_AdsIcon[0].gcAdsIcon.C_AdsDataIcon;
		Assert.Equal( "nend", C_Icon.strNowAdn );
		run( "tap UI Root/Panel3/Header/Help", "wait 0.6" );
		Assert.Equal( 1, countLog( "NendAdIcon (spot 1002) hidden" ) );
		listLog.Clear();
		run( "tap UI Root/Panel4/Help/Close" );
		Assert.Equal( 1, countLog( C_Icon.strNowAdn == "nend" ? "NendAdIcon (spot 1002) shown" : "(spot 200002) shown" ) );
	}

	/// <summary>
	/// Twenty requests, each followed by 1.5 s, must give twenty shows, so without a frequency none
	/// is skipped, and with the fixed seed every one of the four networks is drawn at least once.
	/// </summary>
	[Fact]
	public void AnInterstitialShowsEachTimeWithoutFrequencyDrawnAmongItsFourNetworks() {
		startGame();
		run( "wait 0.2" );
		for( int i = 0; i < 20; i++ ) {
			run( "send AdsManager ctrlShowIntersU False", "wait 1.5" );
		}
		Assert.Equal( 20, countIntersShown() );
		Assert.True( 0 < C_UInters.iDispNumIm && 0 < C_UInters.iDispNumNend && 0 < C_UInters.iDispNumAdfuri && 0 < C_UInters.iDispNumAid );
		noErrors();
	}

	/// <summary>
	/// Four requests with the frequency on give two shows, so in this setup one request in two
	/// shows.
	/// </summary>
	[Fact]
	public void WithFrequencyAnInterstitialShowsOnlyEveryIFrequencyTh() {
		startGame();
		run( "wait 0.2" );
		for( int i = 0; i < 4; i++ ) {
			run( "send AdsManager testIntersUFrequencyOn", "wait 1.5" );
		}
		Assert.Equal( 2, countIntersShown() );
	}

	/// <summary>
	/// The first W request shows only the first network, and the second shows it again and then,
	/// between 1.3 and 1.5 s later, the second network, which therefore comes every second request
	/// after its own delay. The U counters stay 0, so W shows are not counted there.
	/// </summary>
	[Fact]
	public void InJapaneseWShowsW1AfterFInterval1AndW2OnlyEveryIWFrequencyThAfterFInterval2() {
		Application.systemLanguage = SystemLanguage.Japanese;
		startGame();
		run( "wait 0.2", "send AdsManager ctrlShowIntersW", "wait 1.5" );
		Assert.Equal( 1, countLog( "Adfurikun: interstitial shown" ) );
		Assert.Equal( 0, countLog( "AID: interstitial" ) );
		run( "send AdsManager ctrlShowIntersW", "wait 1.3" );
		Assert.Equal( 2, countLog( "Adfurikun: interstitial shown" ) );
		Assert.Equal( 0, countLog( "AID: interstitial" ) );
		run( "wait 0.2" );
		Assert.Equal( 1, countLog( "AID: interstitial (dev-aid-inters-id) shown" ) );
		Assert.Equal( 0, C_UInters.iDispNumAdfuri + C_UInters.iDispNumAid );
	}

	[Fact]
	public void TheWallButtonsShowTheWallOfTheirTargetsNetwork() {
		startGame();
		run( "wait 0.2", "tap UI Root/Panel3/Header/wallAd", "tap UI Root/Panel3/Header/wallAd/wallAd2", "send AdsManager testWallAdn Adfuri", "wait 0.2" );
		Assert.Equal( 1, countLog( "AppliPromotion: wall (dev-appli-promotion-apikey) shown" ) );
		Assert.Equal( 1, countLog( "full-screen ad (spot 200004) shown" ) );
		Assert.Equal( 1, countLog( "Adfurikun: wall shown" ) );
		Assert.Contains( "Im Wall Did Show", gcAds.C_AdsDebugWall.strImState );
	}

	/// <summary>
	/// Five failures for spot 200001 only count up iImShowMiss and leave the prefab rate 40; the
	/// sixth zeroes the rate and clears bUseIm, and over the next 61 s no display is added to
	/// iDispNumIm.
	/// </summary>
	[Fact]
	public void AfterFiveIMobileFailuresTheNextTurnsIMobileOffForTheBanner() {
		startGame();
		run( "wait 0.2" );
		for( int i = 0; i < 5; i++ ) {
			run( "send AdsManager imobileSdkAdsSpotDidFail 200001" );
		}
		Assert.Equal( 5, C_Banner.iImShowMiss );
		Assert.Equal( 40, C_Banner.iRateIm );
		run( "send AdsManager imobileSdkAdsSpotDidFail 200001" );
		Assert.Equal( 0, C_Banner.iRateIm );
		Assert.False( C_Banner.bUseIm );
		int iDispNumIm = C_Banner.iDispNumIm;
		run( "wait 61" );
		Assert.Equal( iDispNumIm, C_Banner.iDispNumIm );
	}

	/// <summary>
	/// The gui command brings the drawn texts into the log; a second testShowDispLog Banner0 turns
	/// that view off again, and the WWW view reports WWW Off because startGame gives no settings
	/// URL.
	/// </summary>
	[Fact]
	public void TheDebugOverlayShowsTheTextsThatTestShowDispLogToggles() {
		startGame();
		run( "send AdsManager testShowDispLog Banner0", "gui" );
		Assert.Contains( listLog, s => s.Contains( "バナー０詳細情報" ) && s.Contains( "SpotId : 200001" ) && s.Contains( "AppId : dev-adfuri-banner-appid" ) );
		listLog.Clear();
		run( "send AdsManager testShowDispLog Banner0", "send AdsManager testShowDispLog WWW", "gui" );
		Assert.DoesNotContain( listLog, s => s.Contains( "バナー０詳細情報" ) );
		Assert.Contains( listLog, s => s.Contains( "WWW接続情報" ) && s.Contains( "WWW Off" ) );
	}

	#region===Settings server===
	/// <summary>
	/// stubs/AdsServer をこのマシンで配る(bAnswer が false なら接続を受けても答えない。strSetting があれば Setting はその中身)
	/// </summary>
	private sealed class SettingsServer : IDisposable {
		public readonly string strUrl;
		public readonly List<string> listPaths = new List<string>();
		private readonly TcpListener tl = new TcpListener( IPAddress.Loopback, 0 );
		private readonly string strRoot;

		/// <summary>
		/// The search climbs from the test binaries' folder one parent at a time until
		/// stubs/AdsServer appears, so the tests must run below such a folder; binding port 0 lets
		/// the system pick a free port, which strUrl then carries.
		/// </summary>
		public SettingsServer( bool bAnswer, string strSetting = null ) {
			strRoot = AppContext.BaseDirectory;
			while( !Directory.Exists( Path.Combine( strRoot, "stubs", "AdsServer" ) ) ) {
				strRoot = Path.GetDirectoryName( strRoot.TrimEnd( '/' ) );
			}
			strRoot = Path.Combine( strRoot, "stubs", "AdsServer" );
			tl.Start();
			strUrl = "http://127.0.0.1:" + ( (IPEndPoint)tl.LocalEndpoint ).Port + "/";
			new Thread( () => serve( bAnswer, strSetting ) ) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Dispose stops the listener, which makes AcceptTcpClient throw and ends the loop through
		/// the catch clauses. With bAnswer false a connection is accepted and left open without a
		/// reply, so the game's request can only end by its own timeout.
		/// </summary>
		private void serve( bool bAnswer, string strSetting ) {
			try {
				while( true ) {
					TcpClient tc = tl.AcceptTcpClient();
					if( !bAnswer ) {
						continue;
					}
					using( tc ) {
						NetworkStream ns = tc.GetStream();
						// Only the request line is read; its second word is the path, e.g.
						// /Dev/Android_Ver.txt.
						string strPath = new StreamReader( ns ).ReadLine().Split( ' ' )[1];
						lock( listPaths ) {
							listPaths.Add( strPath );
						}
						string strFile = Path.Combine( strRoot, strPath.TrimStart( '/' ) );
						byte[] byBody = File.Exists( strFile ) ? File.ReadAllBytes( strFile ) : new byte[0];
						if( strSetting != null && strPath.EndsWith( "Setting.json" ) ) {
							byBody = System.Text.Encoding.UTF8.GetBytes( strSetting );
						}
						string strHead = ( File.Exists( strFile ) ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found" ) + "\r\nContent-Length: " + byBody.Length + "\r\nConnection: close\r\n\r\n";
						ns.Write( System.Text.Encoding.ASCII.GetBytes( strHead ) );
						ns.Write( byBody );
					}
				}
			} catch( SocketException ) {
			} catch( ObjectDisposedException ) {
			}
		}

		public void Dispose() {
			tl.Stop();
		}
	}
	#endregion

	/// <summary>
	/// Text that is not JSON leaves the prefab rate 40 and saves no version. The second server, on
	/// the same prefs file, gives rates 50, 30 and 30 after the version file and then the setting
	/// file. A restart adds only a third request, the version check, and still applies the setting.
	/// </summary>
	[Fact]
	public void TheRatesComeFromTheDownloadedSettingsAndOnlyASettingThatWasReadIsKeptWithItsVersion() {
		using( SettingsServer server = new SettingsServer( true, "not JSON" ) ) {
			startWith( server.strUrl );
			waitFor( () => C_Banner.strNowAdn != null, 6f );
			Assert.Equal( 40, C_Banner.iRateIm );
			Assert.Equal( string.Empty, PlayerPrefs.GetString( "AdsWWWVer" ) );
		}
		using( SettingsServer server = new SettingsServer( true ) ) {
			GameHost.start( strPrefs, server.strUrl );
			waitFor( () => C_Banner.strNowAdn != null, 6f );
			Assert.Equal( 50, C_Banner.iRateIm );
			Assert.Equal( 30, C_Banner.iRateAdfuri );
			Assert.Equal( 30, gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.C_AdsDataUInters.iRateAid );
			Assert.Equal( new[] { "/Dev/Android_Ver.txt", "/Dev/Android_Setting.json" }, server.listPaths );
			GameHost.start( strPrefs, server.strUrl );
			waitFor( () => C_Banner.strNowAdn != null, 6f );
			Assert.Equal( 50, C_Banner.iRateIm );
			Assert.Equal( 3, server.listPaths.Count );
			Assert.Contains( "Setting Applied", gcAds.C_AdsDebugWWW.strEtc );
		}
		noErrors();
	}

	/// <summary>
	/// The empty interstitial and wall properties replace the prefab ones before the wait for the
	/// banner, so the ads start without them; the callback for an unknown spot, the interstitial
	/// request and the wall tap must print nothing.
	/// </summary>
	[Fact]
	public void WithoutInterstitialAndWallPrefabsTheOtherAdsStartAndTheCallsAndCallbacksPassThem() {
		using( SettingsServer server = new SettingsServer( true ) ) {
			startWith( server.strUrl, "Opening", 1, "Exp", 1 );
			gcAds.C_AdsInters = new AdsDataClass.AdsPropertyInters();
			gcAds.C_AdsWall = new AdsDataClass.AdsPropertyWall();
			waitFor( () => C_Banner.strNowAdn != null, 6f );
		}
		Assert.Equal( 50, C_Banner.iRateIm );
		Assert.Equal( string.Empty, run( "wait 0.2", "send AdsManager imobileSdkAdsSpotDidReady 200099", "send AdsManager ctrlShowIntersU False", "tap UI Root/Panel3/Header/wallAd" ) );
		Assert.True( C_Banner.bImPrepara );
		noErrors();
	}

	/// <summary>
	/// A silent server makes the download wait out its timeout, which falls between 4.8 and 5.2 s
	/// of game time, and the prefab rate 40 stays; a URL on port 1 of loopback gives a version
	/// error, and the banner starts within 1 s.
	/// </summary>
	[Fact]
	public void WithoutAnAnswerOrWithAnErrorTheAdsStartWithThePrefabSettings() {
		using( SettingsServer server = new SettingsServer( false ) ) {
			startWith( server.strUrl );
			run( "wait 4.8" );
			Assert.Null( C_Banner.strNowAdn );
			run( "wait 0.4" );
			Assert.NotNull( C_Banner.strNowAdn );
			Assert.Equal( 40, C_Banner.iRateIm );
			Assert.Contains( "TimeOut", gcAds.C_AdsDebugWWW.strEtc );
		}
		startWith( "http://127.0.0.1:1/" );
		waitFor( () => C_Banner.strNowAdn != null, 1f );
		Assert.Equal( 40, C_Banner.iRateIm );
		Assert.Contains( "Ver Error", gcAds.C_AdsDebugWWW.strEtc );
	}
}
