/*
 * Plays the ending from the last meal at level 11: the bad branch through its epilogues to the
 * title and the reset, the true branch through its epilogues to level 12, and a restart in the
 * middle. Each path is driven by taps on the choice and Next buttons and checked through scene
 * objects and the saved EndingState.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// エンディング: 最後のレベルアップの手前から、Bad(エピローグ、タイトル、リセット)とTrue(エピローグ、最後のレベルアップ)、途中からの再開
/// </summary>
public class EndingTest : GameTest {
	private const string strEnd = "UI Root/Panel5/EndStart/";

	/// <summary>
	/// Lv11で最後のごはんを食べて、エンディングの選択まで
	/// </summary>
	private void reachEnding() {
		startGame( "NowLv", 11, "Exp", 2428 );
		onlyFood( 1 );
		feed();
		Assert.True( gcGame.bEnding );
		waitFor( () => find( strEnd + "Yes" ) != null && find( "UI Root/AllNoneActive" ) == null );
		Assert.Null( find( "UI Root/Panel2/Chara11" ) );
		Assert.Null( find( "UI Root/Panel3/Header" ) );
	}

	/// <summary>
	/// Each tap must print nothing, and the 2.5 s wait comes before the next tap.
	/// </summary>
	private void next( int iTimes ) {
		for( int i = 0; i < iTimes; i++ ) {
			Assert.Equal( string.Empty, run( "tap " + strEnd + "Next" ) );
			run( "wait 2.5" );
		}
	}

	/// <summary>
	/// Yes saves Start1; four Next taps lead from BadEpilogue1 to BadEpilogue5 and a fifth saves
	/// End1. The reset brings back the opening at level 1 and clears EndingState.
	/// </summary>
	[Fact]
	public void TheBadEndingRunsItsEpiloguesToTheTitleAndTheReset() {
		reachEnding();
		run( "tap " + strEnd + "Yes", "wait 2.5" );
		Assert.Equal( "Start1", PlayerPrefs.GetString( "EndingState" ) );
		Assert.NotNull( find( "UI Root/Panel5/BadEpilogue1" ) );
		next( 4 );
		Assert.NotNull( find( "UI Root/Panel5/BadEpilogue5" ) );
		next( 1 );
		Assert.Equal( "End1", PlayerPrefs.GetString( "EndingState" ) );
		Assert.True( find( "UI Root/Panel5/BadEpilogue5/BadEndTitle" ).GetComponent<UISprite>().enabled );
		Assert.Null( find( strEnd + "Next" ) );
		run( "tap " + strEnd + "Reset", "wait 0.6", "tap UI Root/Panel5/ResetWindow/Yes", "wait 2" );
		Assert.NotNull( find( "UI Root/Panel5/OP1" ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "NowLv" ) );
		Assert.Equal( 0, PlayerPrefs.GetInt( "Opening" ) );
		Assert.Equal( string.Empty, PlayerPrefs.GetString( "EndingState" ) );
		noErrors();
	}

	/// <summary>
	/// No then Yes saves Start2; six Next taps end in the level-up to 12, and tapping the new
	/// character saves End2.
	/// </summary>
	[Fact]
	public void TheTrueEndingRunsItsEpiloguesToTheLastLevelUp() {
		reachEnding();
		run( "tap " + strEnd + "No", "wait 2.5", "tap " + strEnd + "Yes", "wait 2.5" );
		Assert.Equal( "Start2", PlayerPrefs.GetString( "EndingState" ) );
		next( 5 );
		Assert.NotNull( find( "UI Root/Panel5/TrueEpilogue6" ) );
		run( "tap " + strEnd + "Next" );
		waitFor( () => find( "UI Root/Panel4/LvUpResult" ) != null && find( "UI Root/AllNoneActive" ) == null );
		Assert.Equal( 12, PlayerPrefs.GetInt( "NowLv" ) );
		Assert.Equal( "levelup_12", sprite( "UI Root/Panel4/LvUpResult/GrowMongon" ) );
		run( "tap UI Root/Panel2/Chara12/ImgChara" );
		Assert.Equal( "End2", PlayerPrefs.GetString( "EndingState" ) );
		Assert.NotNull( find( "UI Root/Panel3/Reset" ) );
		Assert.NotNull( find( "UI Root/RoseFall" ) );
		Assert.NotNull( find( "UI Root/Panel2/TrueEndTitle" ) );
		noErrors();
	}

	/// <summary>
	/// A save of level 12 with End1 is rolled back at start to 11 and Start1, so the bad ending
	/// replays from its first epilogue with Next and no choice.
	/// </summary>
	[Fact]
	public void RestartingMidEndingReplaysIt() {
		startGame( "NowLv", 12, "EndingState", "End1" );
		Assert.Equal( 11, PlayerPrefs.GetInt( "NowLv" ) );
		Assert.Equal( "Start1", PlayerPrefs.GetString( "EndingState" ) );
		Assert.NotNull( find( "UI Root/Panel5/BadEpilogue1" ) );
		Assert.NotNull( find( strEnd + "Next" ) );
		Assert.Null( find( strEnd + "Yes" ) );
		next( 1 );
		Assert.NotNull( find( "UI Root/Panel5/BadEpilogue2" ) );
		noErrors();
	}
}
