/*
 * Sends setter messages to GameMng, restarts from the saved prefs and checks that the values come
 * back: the Twitter and LINE levels, money 10 plus 7 = 17, and level 4 after a later request for
 * 2.
 */
using Xunit;

/// <summary>
/// PPMngの保存: ゲームがまだ呼ばない値(Twitter・LINEのLv、指定加算のお金)と、下がらないLvが次の起動で戻る
/// </summary>
public class SaveTest : GameTest {
	[Fact]
	public void PPMngKeepsItsOwnValuesAcrossARestartAndTheLevelNeverGoesDown() {
		startGame( "Money", 10 );
		run( "send GameMng setTwitterLv 3", "send GameMng setLineLv 5", "send GameMng setPPAddMoneyPlus 7", "send GameMng setPPNowLv 4", "send GameMng setPPNowLv 2" );
		GameHost.start( strPrefs );
		Assert.Equal( 3, gcPP.getTwitterLv() );
		Assert.Equal( 5, gcPP.getLineLv() );
		Assert.Equal( 17, gcPP.iHaveMoney );
		Assert.Equal( 4, gcPP.iNowlv );
	}
}
