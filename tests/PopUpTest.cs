/*
 * Opens the header's gallery, help and settings pop-ups and taps through them by path, checking
 * page labels, sprites and which taps are refused. A refused tap replies with "covered by" and the
 * covering object, or with "collider is off", and the tests match that text. The gallery is
 * checked for page turning, the detail view with its voice line, and locking by level. Help is
 * reached through the opening taps, and settings cover sound, the staff page and a review reward
 * that stays used after a restart.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// ヘッダーのポップアップ: ギャラリー、ヘルプ、設定
/// </summary>
public class PopUpTest : GameTest {
	private const string strGallery = "UI Root/Panel4/Gallery/";

	[Fact]
	public void TheGalleryTurnsPagesAndShowsADetailWithItsVoice() {
		startGame( "NowLv", 5 );
		run( "tap UI Root/Panel3/Header/Gallery", "wait 0.6" );
		// With the gallery open, the black pop-up background in Panel4 blocks the header's help
		// button.
		Assert.Contains( "covered by UI Root/Panel4/PopUpBgBlack", run( "tap UI Root/Panel3/Header/Help" ) );
		Assert.Equal( "1 / 3", label( strGallery + "PageNum" ) );
		Assert.Equal( "diary04_1", sprite( "UI Root/Panel4/GalleryP1/Detail4" ) );
		run( "tap " + strGallery + "Right" );
		Assert.Equal( "2 / 3", label( strGallery + "PageNum" ) );
		// Turning the page removes GalleryP1.
		Assert.Null( find( "UI Root/Panel4/GalleryP1" ) );
		Assert.Equal( string.Empty, run( "tap UI Root/Panel4/GalleryP2/Detail5" ) );
		Assert.NotNull( find( "UI Root/Panel4/GalleryDetailChara5/Chara" ) );
		//詳細の間は黒背景(depth 99)がギャラリーを覆う
		foreach( string strCovered in new[] { strGallery + "Close", strGallery + "Left", "UI Root/Panel4/GalleryP2/Detail5" } ) {
			Assert.Contains( "covered by UI Root/Panel4/PopUpBgBlack", run( "tap " + strCovered ) );
		}
		Assert.Equal( string.Empty, run( "tap UI Root/Panel4/GalleryDetailBg/Voice" ) );
		Assert.Contains( listLog, s => s.Contains( "Chara05_serif" ) );
		Assert.NotNull( find( "UI Root/Panel4/GalleryDetailChara5/Serif" ) );
		// The speech bubble shown by the voice tap is gone half a second later.
		run( "wait 0.5" );
		Assert.Null( find( "UI Root/Panel4/GalleryDetailChara5/Serif" ) );
		Assert.Equal( string.Empty, run( "tap UI Root/Panel4/GalleryDetailBg/Close" ) );
		Assert.Null( find( "UI Root/Panel4/GalleryDetailBg" ) );
		Assert.Equal( string.Empty, run( "tap " + strGallery + "Close" ) );
		Assert.Null( find( "UI Root/Panel4/Gallery" ) );
		Assert.Null( find( "UI Root/Panel4/GalleryP2" ) );
		noErrors();
	}

	[Fact]
	public void GalleryPagesUnlockUpToTheLevelAndTheArrowsStopAtTheEnds() {
		startGame( "NowLv", 1 );
		run( "tap UI Root/Panel3/Header/Gallery", "wait 0.6" );
		Assert.Contains( "collider is off", run( "tap " + strGallery + "Left" ) );
		// At level 1 only the first detail takes taps, Detail2 is refused and page 3 shows the
		// lock sprite.
		Assert.True( find( "UI Root/Panel4/GalleryP1/Detail1" ).GetComponent<BoxCollider>().enabled );
		Assert.Contains( "collider is off", run( "tap UI Root/Panel4/GalleryP1/Detail2" ) );
		run( "tap " + strGallery + "Right", "tap " + strGallery + "Right" );
		Assert.Equal( "3 / 3", label( strGallery + "PageNum" ) );
		// On the last page the right arrow's collider is off, so a third turn is refused, while
		// Left still works.
		Assert.Contains( "collider is off", run( "tap " + strGallery + "Right" ) );
		Assert.Equal( "diary_lock", sprite( "UI Root/Panel4/GalleryP3/Detail12" ) );
		run( "tap " + strGallery + "Left" );
		Assert.Equal( "2 / 3", label( strGallery + "PageNum" ) );
	}

	[Fact]
	public void HelpPagesTurnUpToTheLast() {
		// Three opening taps on a new save reach the game, after which the help pop-up opens
		// without a header tap.
		start();
		for( int i = 0; i < 3; i++ ) {
			run( "tap UI Root/Panel5/OPTap", "wait 1.5" );
		}
		run( "wait 0.6" );
		Assert.Equal( "help01", sprite( "UI Root/Panel4/Help/Contents" ) );
		// Pages 2 to 5 are checked by sprite name, help02 to help05, and on page 5 the Next button
		// is gone.
		for( int i = 2; i <= 5; i++ ) {
			run( "tap UI Root/Panel4/Help/Next", "wait 0.6" );
			Assert.Equal( "help" + i.ToString( "00" ), sprite( "UI Root/Panel4/Help/Contents" ) );
		}
		Assert.Null( find( "UI Root/Panel4/Help/Next" ) );
		run( "tap UI Root/Panel4/Help/Close" );
		Assert.Null( find( "UI Root/Panel4/Help" ) );
		noErrors();
	}

	[Fact]
	public void SettingsToggleTheSoundShowTheStaffAndRewardTheReviewOnce() {
		startGame( "Item", 1 );
		const string strSet = "UI Root/Panel4/Setting/";
		run( "tap UI Root/Panel3/Header/Setting", "wait 0.6", "tap " + strSet + "SettingContents/SoundOnOff" );
		Assert.Equal( 0f, AudioListener.volume );
		Assert.Equal( "sound_off", sprite( strSet + "SettingContents/SoundOnOff" ) );
		run( "tap " + strSet + "SettingContents/Staff", "wait 0.6" );
		Assert.NotNull( find( strSet + "StaffContents" ) );
		Assert.Null( find( strSet + "SettingContents" ) );
		run( "tap " + strSet + "StaffContents/BackBtn", "wait 0.6" );
		Assert.NotNull( find( strSet + "SettingContents" ) );
		run( "tap " + strSet + "SettingContents/Review/Btn", "tap " + strSet + "SettingContents/Review/Btn" );
		Assert.Equal( 2, PlayerPrefs.GetInt( "Item" ) );
		Assert.Single( listLog.FindAll( s => s.StartsWith( "OpenURL: market://" ) ) );
		run( "tap " + strSet + "Close" );
		// Restarting with the same prefs keeps the muted volume and leaves the review button's
		// collider off.
		GameHost.start( strPrefs );
		Assert.Equal( 0f, AudioListener.volume );
		run( "tap UI Root/Panel3/Header/Setting", "wait 0.6" );
		Assert.Contains( "collider is off", run( "tap " + strSet + "SettingContents/Review/Btn" ) );
		noErrors();
	}
}
