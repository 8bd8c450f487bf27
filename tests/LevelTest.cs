/*
 * Feeds at a preset experience and follows the level-up from the game flag and saved level through
 * the result screen to the tap that closes it. It then checks that the header gauge reads current
 * over next-level experience and is full at the last level.
 */
using Xunit;

/// <summary>
/// レベルアップ: 演出から結果、タップで閉じる。経験値ゲージ
/// </summary>
public class LevelTest : GameTest {
	[Fact]
	public void EnoughFoodLevelsUpThroughTheEffectAndATapClosesTheResult() {
		startGame( "Exp", 68 );
		onlyFood( 1 );
		feed();
		Assert.True( gcGame.bLvUp );
		Assert.Equal( 2, gcPP.iNowlv );
		// Experience counts again from the new level, so the level-2 gauge later reads 1/160.
		Assert.Equal( 1, gcPP.iNowExp );
		// Waits for both conditions so the closing tap is not made while UI Root/AllNoneActive
		// still exists.
		waitFor( () => find( "UI Root/Panel4/LvUpResult" ) != null && find( "UI Root/AllNoneActive" ) == null );
		Assert.Equal( "levelup_02", sprite( "UI Root/Panel4/LvUpResult/GrowMongon" ) );
		Assert.NotNull( find( "UI Root/Panel2/Chara2" ) );
		Assert.NotNull( find( "UI Root/Panel1/Bg2" ) );
		// An empty reply from run means the tap went through, while a refused tap replies with its
		// reason.
		Assert.Equal( string.Empty, run( "tap UI Root/Panel2/Chara2/ImgChara" ) );
		Assert.Null( find( "UI Root/Panel4/LvUpResult" ) );
		Assert.False( gcGame.bLvUp );
		Assert.Equal( "1/160", label( "UI Root/Panel3/Header/Status/ExpTxt" ) );
		Assert.Equal( "levelnumber02", sprite( "UI Root/Panel3/Header/Status/Lv" ) );
		UnityEngine.Vector3 v3Pos = find( "UI Root/Panel2/Chara2" ).transform.localPosition;
		run( "wait 5" );
		Assert.NotEqual( v3Pos, find( "UI Root/Panel2/Chara2" ).transform.localPosition );
		noErrors();
	}

	[Fact]
	public void TheGaugeShowsTheNextLevelsThresholdAndIsFullAtTheLastLevel() {
		startGame( "NowLv", 4, "Exp", 100 );
		Assert.Equal( "100/430", label( "UI Root/Panel3/Header/Status/ExpTxt" ) );
		startGame( "NowLv", 12, "Exp", 0 );
		// At level 12 the stored 0 is not shown: both the text and the fill report the full
		// threshold.
		Assert.Equal( "2430/2430", label( "UI Root/Panel3/Header/Status/ExpTxt" ) );
		Assert.Equal( 1f, find( "UI Root/Panel3/Header/Status/Exp" ).GetComponent<UISprite>().fillAmount );
	}
}
