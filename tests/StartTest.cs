/*
 * Starts the game from different saved prefs and checks where it lands. A new save shows the
 * opening, which three taps pass into the game, while saved progress goes straight to the game
 * screen with its level, money, character and background. It also covers a first game saved
 * without foods, and the dateReset message clearing the save so that the next start shows the
 * opening again.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// 起動: 新規はオープニング、保存データありはゲーム画面。デバッグのデータ消去
/// </summary>
public class StartTest : GameTest {
	[Fact]
	public void ANewSaveShowsTheOpeningAndThreeTapsReachTheGame() {
		start();
		Assert.Equal( "opening", sprite( "UI Root/Panel5/OP1" ) );
		// Incomplete or bad commands reply with text instead of the empty reply of a command that
		// went through.
		Assert.Equal( "usage: wait SECONDS", run( "wait" ) );
		Assert.StartsWith( "send: ", run( "send GameMng ctrlItemBuyEnd maybe" ) );
		for( int i = 0; i < 3; i++ ) {
			Assert.Equal( string.Empty, run( "tap UI Root/Panel5/OPTap", "wait 1.5" ) );
		}
		Assert.Null( find( "UI Root/Panel5/OPTap" ) );
		Assert.Equal( "0/70", label( "UI Root/Panel3/Header/Status/ExpTxt" ) );
		Assert.NotNull( find( "UI Root/Panel2/Chara1" ) );
		Assert.Equal( 10, countTag( "Food" ) );
		Assert.Equal( 1, gcPP.iHaveItem );
		run( "wait 1" );
		Assert.NotNull( find( "UI Root/Panel4/Help" ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "Opening" ) );
		noErrors();
	}

	[Fact]
	public void ASavedGameStartsInTheGame() {
		startGame( "NowLv", 3, "Money", 40 );
		Assert.Null( find( "UI Root/Panel5/OP1" ) );
		Assert.Equal( "levelnumber03", sprite( "UI Root/Panel3/Header/Status/Lv" ) );
		Assert.Equal( "40", label( "UI Root/Panel3/Header/Status/MoneyTxt" ) );
		Assert.NotNull( find( "UI Root/Panel2/Chara3" ) );
		Assert.NotNull( find( "UI Root/Panel1/Bg3" ) );
		noErrors();
	}

	[Fact]
	public void AFirstGameLeftWithoutFoodsStartsWithTenFoodsAsSaved() {
		start( "Opening", 1, "NowLv", 1, "Exp", 0, "Item", 1 );
		Assert.Equal( 10, countTag( "Food" ) );
		// The foods on screen match the sum of getPPFoodAppearNum for 1, 2 and 3.
		Assert.Equal( 10, gcPP.getPPFoodAppearNum( 1 ) + gcPP.getPPFoodAppearNum( 2 ) + gcPP.getPPFoodAppearNum( 3 ) );
		noErrors();
	}

	[Fact]
	public void DateResetClearsTheSavedData() {
		startGame( "Money", 40 );
		run( "send GameMng dateReset" );
		Assert.False( PlayerPrefs.HasKey( "Money" ) );
		GameHost.start( strPrefs );
		Assert.NotNull( find( "UI Root/Panel5/OP1" ) );
		noErrors();
	}
}
