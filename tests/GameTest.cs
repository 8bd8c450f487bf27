/*
 * Base for all game tests: each test writes its save data to its own file, starts the host on it,
 * sends text commands and reads the scene, the saved values and the captured log. Game time only
 * moves through wait commands or waitFor, and every random draw starts from the same seed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// エンジンの状態(シーン、PlayerPrefs、時間)は共有なので1つずつ実行する
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// テストの土台: ホスト(example/)と同じ手順でシーンを作り、コマンドで動かす
/// </summary>
public abstract class GameTest : IDisposable {
	/// <summary>
	/// xUnit builds one instance per test, so each test gets its own save file.
	/// </summary>
	protected readonly string strPrefs = Path.Combine( Path.GetTempPath(), "eden-test-" + Guid.NewGuid().ToString( "N" ) + ".prefs" );
	protected readonly List<string> listLog = new List<string>();

	/// <summary>
	/// The fixed seed makes the exact counts in the tests repeat; the language is reset to English,
	/// so a test that needs another sets it after this and before starting.
	/// </summary>
	protected GameTest() {
		Application.logMessageReceived += onLog;
		UnityEngine.Random.InitState( 1 );
		Application.systemLanguage = SystemLanguage.English;
	}

	/// <summary>
	/// The log event is static, so without unsubscribing it would keep filling this list during
	/// later tests.
	/// </summary>
	public void Dispose() {
		Application.logMessageReceived -= onLog;
		File.Delete( strPrefs );
	}

	private void onLog( string strText, string strStack, LogType type ) {
		listLog.Add( strText );
	}

	/// <summary>
	/// 保存データを書いてからゲームを起動する("Opening" 等のキーと値)
	/// </summary>
	protected void start( params object[] objArrPrefs ) {
		startWith( null, objArrPrefs );
	}
	/// <summary>
	/// Arguments are key and value pairs; a value that is neither int nor float is cast to string.
	/// Saving comes before the start so the host reads these values from the file.
	/// </summary>
	protected void startWith( string strUrl, params object[] objArrPrefs ) {
		PlayerPrefs.FilePath = strPrefs;
		for( int i = 0; i < objArrPrefs.Length; i += 2 ) {
			object obj = objArrPrefs[i + 1];
			if( obj is int ) {
				PlayerPrefs.SetInt( (string)objArrPrefs[i], (int)obj );
			} else if( obj is float ) {
				PlayerPrefs.SetFloat( (string)objArrPrefs[i], (float)obj );
			} else {
				PlayerPrefs.SetString( (string)objArrPrefs[i], (string)obj );
			}
		}
		PlayerPrefs.Save();
		GameHost.start( strPrefs, strUrl );
	}

	/// <summary>
	/// オープニングを見た後の保存データで起動(ごはん無し、ヘルプも出ない状態)
	/// </summary>
	protected void startGame( params object[] objArrPrefs ) {
		// Test pairs come later and overwrite these, e.g. "Item", 6 leaves 6 saved.
		List<object> list = new List<object> { "Opening", 1, "NowLv", 1, "Exp", 1, "Item", 1 };
		list.AddRange( objArrPrefs );
		start( list.ToArray() );
	}

	/// <summary>
	/// The outputs are joined, so an empty result means no command printed anything.
	/// </summary>
	protected string run( params string[] strArrLine ) {
		string strOut = string.Empty;
		foreach( string strLine in strArrLine ) {
			strOut += GameHost.exec( strLine );
		}
		return strOut;
	}

	/// <summary>
	/// Looked up on each access, so it follows the scene of the latest start.
	/// </summary>
	protected GameMng gcGame { get { return GameObject.Find( "GameMng" ).GetComponent<GameMng>(); } }
	protected PPMng gcPP { get { return GameObject.Find( "GameMng" ).GetComponent<PPMng>(); } }
	protected AdsManager gcAds { get { return AdsManager.instance; } }

	protected GameObject find( string strPath ) {
		return GameObject.Find( strPath );
	}
	protected string sprite( string strPath ) {
		return find( strPath ).GetComponent<UISprite>().spriteName;
	}
	protected string label( string strPath ) {
		return find( strPath ).GetComponent<UILabel>().text;
	}
	protected int countTag( string strTag ) {
		return GameObject.FindGameObjectsWithTag( strTag ).Length;
	}

	/// <summary>
	/// 条件が満たされるまでゲーム時間を進める(最大fMax秒)
	/// </summary>
	protected void waitFor( System.Func<bool> cond, float fMax = 30f ) {
		// Steps of 0.1 s, at most 60 for fMax 6; the final assert fails the test when time runs
		// out.
		for( float f = 0f; f < fMax && !cond(); f += 0.1f ) {
			GameHost.wait( 0.1f );
		}
		Assert.True( cond() );
	}

	/// <summary>
	/// ごはんの出現を種類iFoodTypeだけにする(通常時も桃味ジャム使用時も)
	/// </summary>
	protected void onlyFood( int iFoodType ) {
		gcGame.iFoodNRate = gcGame.iFoodNRateItem = iFoodType == 1 ? 1 : 0;
		gcGame.iFoodRRate = gcGame.iFoodRRateItem = iFoodType == 2 ? 1 : 0;
		gcGame.iFoodSRRate = gcGame.iFoodSRRateItem = iFoodType == 3 ? 1 : 0;
	}

	/// <summary>
	/// ごはんを1つ出して(時間経過)、タップし、食べ終わるまで待つ
	/// </summary>
	protected void feed() {
		GameHost.wait( gcGame.fFoodAppearTime + 0.1f );
		int iCount = gcGame.listFoodAppear.Count;
		// The newest food is tapped by its iNumber, which is its object's name under Panel2.
		Assert.Equal( string.Empty, run( "tap UI Root/Panel2/" + gcGame.listFoodAppear[iCount - 1].iNumber ) );
		waitFor( () => gcGame.listFoodAppear.Count < iCount );
	}

	/// <summary>
	/// スクリプトが例外を出していないこと
	/// </summary>
	protected void noErrors() {
		Assert.Empty( EngineHost.Errors );
	}
}
