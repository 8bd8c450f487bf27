/*
 * Checks how foods appear and are eaten: by time, up to the maximum, from saved counts plus the
 * time away, and by type rate. It also checks the exp and coins a meal gives. Time away is set up
 * by saving a past appear time stamp, and the scene is checked through the Food and Money tags.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// ごはん: 時間で出現、最大数、留守の間の分、出現率、食事、お金
/// </summary>
public class FoodTest : GameTest {
	/// <summary>
	/// E.g. 5 minutes is 3,000,000,000 ticks (5 × 60 × 10,000,000) before now, saved as text.
	/// </summary>
	private static string ticksAgo( int iMinutes ) {
		return ( DateTime.Now.Ticks - TimeSpan.FromMinutes( iMinutes ).Ticks ).ToString();
	}

	/// <summary>
	/// The appear time lies between 59 and 60.5 s.
	/// </summary>
	[Fact]
	public void AFoodAppearsAfterTheAppearTime() {
		startGame();
		run( "wait 59" );
		Assert.Equal( 0, countTag( "Food" ) );
		run( "wait 1.5" );
		Assert.Equal( 1, countTag( "Food" ) );
		int iType = gcGame.listFoodAppear[0].iFoodType;
		Assert.Equal( 1, gcPP.getPPFoodAppearNum( iType ) );
		Assert.NotEqual( string.Empty, PlayerPrefs.GetString( "LastFoorAppearTime" ) );
	}

	/// <summary>
	/// Three saved foods plus five minutes away give 8, one food per minute away; a resume three
	/// minutes after the stamp adds 3, giving 11.
	/// </summary>
	[Fact]
	public void SavedFoodsComeBackWithTheFoodsDueForTheTimeAwayAtStartAndOnResume() {
		startGame( "Food1", 2, "Food3", 1, "LastFoorAppearTime", ticksAgo( 5 ) );
		Assert.Equal( 8, countTag( "Food" ) );
		Assert.Equal( 8, gcPP.getPPFoodAppearNum( 1 ) + gcPP.getPPFoodAppearNum( 2 ) + gcPP.getPPFoodAppearNum( 3 ) );
		run( "pause" );
		PlayerPrefs.SetString( "LastFoorAppearTime", ticksAgo( 3 ) );
		run( "resume" );
		Assert.Equal( 11, countTag( "Food" ) );
		noErrors();
	}

	/// <summary>
	/// 18 saved plus 600 minutes away stop at 20, and another 130 s add none.
	/// </summary>
	[Fact]
	public void FoodsNeverPassTheMaximumNeitherFromTheTimeAwayNorOverTime() {
		startGame( "Food1", 18, "LastFoorAppearTime", ticksAgo( 600 ) );
		Assert.Equal( 20, countTag( "Food" ) );
		run( "wait 130" );
		Assert.Equal( 20, countTag( "Food" ) );
		Assert.Equal( 20, gcPP.getPPFoodAppearNum( 1 ) + gcPP.getPPFoodAppearNum( 2 ) + gcPP.getPPFoodAppearNum( 3 ) );
	}

	[Fact]
	public void TheFoodTypeFollowsTheNormalRatesAndTheItemRatesWhileAnItemIsInUse() {
		startGame();
		gcGame.iFoodNRate = 0;
		gcGame.iFoodRRate = 1;
		gcGame.iFoodSRRate = 0;
		gcGame.iFoodNRateItem = 0;
		gcGame.iFoodRRateItem = 0;
		gcGame.iFoodSRRateItem = 1;
		run( "wait 61" );
		Assert.Equal( 2, gcGame.listFoodAppear[0].iFoodType );
		run( "send GameMng setItemUse 0", "wait 11" );
		Assert.Equal( 3, gcGame.listFoodAppear[1].iFoodType );
		Assert.Equal( 1, gcPP.getPPFoodAppearNum( 3 ) );
	}

	/// <summary>
	/// A type-2 food takes the exp from the saved 1 to 6, out of 70 at level 1, and leaves three
	/// coins.
	/// </summary>
	[Fact]
	public void TheCreatureEatsATappedFoodForExpAndCoins() {
		startGame();
		onlyFood( 2 );
		feed();
		Assert.Equal( 0, countTag( "Food" ) );
		Assert.Equal( 0, gcPP.getPPFoodAppearNum( 2 ) );
		Assert.Equal( 6, gcPP.iNowExp );
		Assert.Equal( "6/70", label( "UI Root/Panel3/Header/Status/ExpTxt" ) );
		run( "wait 1" );
		Assert.Equal( 3, countTag( "Money" ) );
		Assert.False( gcGame.S_ObjChara.CharaScript.bEat );
		noErrors();
	}

	/// <summary>
	/// One coin takes 9996 to 9998, so a coin is worth 2; the next two would reach 10002, but the
	/// money stops at 9999 and both coins still go.
	/// </summary>
	[Fact]
	public void TappingCoinsAddsMoneyUpToTheMaximum() {
		startGame( "Money", 9996 );
		onlyFood( 2 );
		feed();
		run( "wait 1", "tap UI Root/Panel2/Money" );
		Assert.Equal( 9998, gcPP.iHaveMoney );
		Assert.Equal( "9998", label( "UI Root/Panel3/Header/Status/MoneyTxt" ) );
		Assert.Equal( 2, countTag( "Money" ) );
		run( "tap UI Root/Panel2/Money", "tap UI Root/Panel2/Money" );
		Assert.Equal( 9999, gcPP.iHaveMoney );
		Assert.Equal( 9999, PlayerPrefs.GetInt( "Money" ) );
		Assert.Equal( 0, countTag( "Money" ) );
		noErrors();
	}
}
