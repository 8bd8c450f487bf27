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

	private int countLog( string strPart ) {
		return listLog.FindAll( s => s.Contains( strPart ) ).Count;
	}

	[Fact]
	public void TheBannerShowsAtStartAndIsPickedByTheRatesOnceIMobileIsReady() {
		startGame();
		Assert.Equal( "nend", C_Banner.strNowAdn );
		Assert.Equal( 1, countLog( "NendAdBanner (spot 1001) shown" ) );
		run( "wait 0.2" );
		Assert.True( C_Banner.bImPrepara );
		Assert.True( gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.bImPrepara );
		Assert.Equal( 1, countLog( "(spot 200001) hidden" ) );
		C_Banner.iRateNend = 0;
		run( "wait 61" );
		Assert.Equal( "imobile", C_Banner.strNowAdn );
		Assert.Equal( 1, C_Banner.iDispNumNend );
		Assert.Equal( 3, C_Banner.iDispNumIm );
		Assert.Equal( 1, countLog( "NendAdBanner (spot 1001) hidden" ) );
		noErrors();
	}

	[Fact]
	public void TheIconHidesWhileAPopUpIsOpen() {
		startGame();
		AdsDataClass.AdsDataIcon C_Icon = gcAds.CArr_AdsIcon[0].gcAdsIcon.C_AdsDataIcon;
		Assert.NotNull( C_Icon.strNowAdn );
		run( "tap UI Root/Panel3/Header/Help", "wait 0.6" );
		Assert.Null( C_Icon.strNowAdn );
		run( "tap UI Root/Panel4/Help/Close" );
		Assert.NotNull( C_Icon.strNowAdn );
	}

	[Fact]
	public void AnInterstitialShowsEachTimeWithoutFrequency() {
		startGame();
		run( "wait 0.2" );
		for( int i = 0; i < 3; i++ ) {
			run( "send AdsManager testIntersUFrequencyOff", "wait 1.5" );
		}
		Assert.Equal( 3, countLog( "NendAdInterstitial (spot 1003) shown" ) + countLog( "full-screen ad (spot 200003) shown" ) );
	}

	[Fact]
	public void WithFrequencyAnInterstitialShowsOnlyEveryIFrequencyTh() {
		startGame();
		run( "wait 0.2" );
		for( int i = 0; i < 4; i++ ) {
			run( "send AdsManager testIntersUFrequencyOn", "wait 1.5" );
		}
		Assert.Equal( 2, countLog( "NendAdInterstitial (spot 1003) shown" ) + countLog( "full-screen ad (spot 200003) shown" ) );
	}

	[Fact]
	public void TheWallButtonsShowTheWallOfTheirTargetsNetwork() {
		startGame();
		run( "wait 0.2", "tap UI Root/Panel3/Header/wallAd", "tap UI Root/Panel3/Header/wallAd/wallAd2", "wait 0.2" );
		Assert.Equal( 1, countLog( "AppliPromotion: wall (dev-appli-promotion-apikey) shown" ) );
		Assert.Equal( 1, countLog( "full-screen ad (spot 200004) shown" ) );
		Assert.Contains( "Im Wall Did Show", gcAds.C_AdsDebugWall.strImState );
	}

	[Fact]
	public void AfterFiveIMobileFailuresTheNextTurnsIMobileOffForTheBanner() {
		startGame();
		run( "wait 0.2" );
		for( int i = 0; i < 5; i++ ) {
			run( "send AdsManager imobileSdkAdsSpotDidFail 200001" );
		}
		Assert.Equal( 5, C_Banner.iImShowMiss );
		Assert.Equal( 50, C_Banner.iRateIm );
		run( "send AdsManager imobileSdkAdsSpotDidFail 200001" );
		Assert.Equal( 0, C_Banner.iRateIm );
		Assert.False( C_Banner.bUseIm );
		Assert.Equal( "nend", C_Banner.strNowAdn );
		run( "wait 61" );
		Assert.Equal( "nend", C_Banner.strNowAdn );
	}

	[Fact]
	public void TheDebugOverlayShowsTheTextsThatTestShowDispLogToggles() {
		startGame();
		run( "send AdsManager testShowDispLog Banner0", "gui" );
		Assert.Contains( listLog, s => s.Contains( "バナー０詳細情報" ) && s.Contains( "SpotId : 200001" ) );
		listLog.Clear();
		run( "send AdsManager testShowDispLog Banner0", "send AdsManager testShowDispLog WWW", "gui" );
		Assert.DoesNotContain( listLog, s => s.Contains( "バナー０詳細情報" ) );
		Assert.Contains( listLog, s => s.Contains( "WWW接続情報" ) && s.Contains( "WWW Off" ) );
	}

	#region===Settings server===
	/// <summary>
	/// stubs/AdsServer をこのマシンで配る(bAnswer が false なら接続を受けても答えない)
	/// </summary>
	private sealed class SettingsServer : IDisposable {
		public readonly string strUrl;
		public readonly List<string> listPaths = new List<string>();
		private readonly TcpListener tl = new TcpListener( IPAddress.Loopback, 0 );
		private readonly string strRoot;

		public SettingsServer( bool bAnswer ) {
			strRoot = AppContext.BaseDirectory;
			while( !Directory.Exists( Path.Combine( strRoot, "stubs", "AdsServer" ) ) ) {
				strRoot = Path.GetDirectoryName( strRoot.TrimEnd( '/' ) );
			}
			strRoot = Path.Combine( strRoot, "stubs", "AdsServer" );
			tl.Start();
			strUrl = "http://127.0.0.1:" + ( (IPEndPoint)tl.LocalEndpoint ).Port + "/";
			new Thread( () => serve( bAnswer ) ) { IsBackground = true }.Start();
		}

		private void serve( bool bAnswer ) {
			try {
				while( true ) {
					TcpClient tc = tl.AcceptTcpClient();
					if( !bAnswer ) {
						continue;
					}
					using( tc ) {
						NetworkStream ns = tc.GetStream();
						string strPath = new StreamReader( ns ).ReadLine().Split( ' ' )[1];
						lock( listPaths ) {
							listPaths.Add( strPath );
						}
						string strFile = Path.Combine( strRoot, strPath.TrimStart( '/' ) );
						byte[] byBody = File.Exists( strFile ) ? File.ReadAllBytes( strFile ) : new byte[0];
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

	[Fact]
	public void TheRatesComeFromTheDownloadedSettingsAndAnUnchangedVersionIsNotDownloadedAgain() {
		using( SettingsServer server = new SettingsServer( true ) ) {
			startWith( server.strUrl );
			waitFor( () => C_Banner.strNowAdn != null, 6f );
			Assert.Equal( 80, C_Banner.iRateIm );
			Assert.Equal( 20, C_Banner.iRateNend );
			Assert.Equal( new[] { "/Dev/Android_Ver.txt", "/Dev/Android_Setting.json" }, server.listPaths );
			GameHost.start( strPrefs, server.strUrl );
			waitFor( () => C_Banner.strNowAdn != null, 6f );
			Assert.Equal( 80, C_Banner.iRateIm );
			Assert.Equal( 3, server.listPaths.Count );
			Assert.Contains( "Setting Applied", gcAds.C_AdsDebugWWW.strEtc );
		}
		noErrors();
	}

	[Fact]
	public void WithoutAnAnswerOrWithAnErrorTheAdsStartWithThePrefabSettings() {
		using( SettingsServer server = new SettingsServer( false ) ) {
			startWith( server.strUrl );
			run( "wait 4.8" );
			Assert.Null( C_Banner.strNowAdn );
			run( "wait 0.4" );
			Assert.Equal( "nend", C_Banner.strNowAdn );
			Assert.Equal( 50, C_Banner.iRateIm );
			Assert.Contains( "TimeOut", gcAds.C_AdsDebugWWW.strEtc );
		}
		startWith( "http://127.0.0.1:1/" );
		waitFor( () => C_Banner.strNowAdn != null, 1f );
		Assert.Equal( 50, C_Banner.iRateIm );
		Assert.Contains( "Ver Error", gcAds.C_AdsDebugWWW.strEtc );
	}
}
