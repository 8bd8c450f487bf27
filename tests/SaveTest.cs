using Xunit;

/// <summary>
/// PPMngの保存: 値がファイルに書かれ、次の起動で戻る
/// </summary>
public class SaveTest : GameTest {
	[Fact]
	public void PPMngKeepsItsDataAcrossARestart() {
		startGame( "Money", 10 );
		gcPP.setPPAddMoney();
		gcPP.setPPHaveItem( 3 );
		gcPP.setPPNowLv( 4 );
		gcPP.setPPNowLv( 2 );
		gcPP.setPPAddFoodAppearNum( 2 );
		GameHost.start( strPrefs );
		Assert.Equal( 12, gcPP.iHaveMoney );
		Assert.Equal( 3, gcPP.iHaveItem );
		Assert.Equal( 4, gcPP.iNowlv );
		Assert.Equal( 1, gcPP.getPPFoodAppearNum( 2 ) );
		Assert.Equal( "levelnumber04", sprite( "UI Root/Panel3/Header/Status/Lv" ) );
	}
}
