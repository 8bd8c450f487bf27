/*
 * Starts GameHost with a prefs path and an optional second argument, passes each standard-input
 * line to GameHost.exec, prints the non-empty replies, then calls GameHost.quit.
 */
using System;

/// <summary>
/// File Name : Program.cs
/// Content	  : ゲームの起動。引数: PlayerPrefsのファイル [広告設定のURL]。標準入力から1行1コマンド
/// </summary>
public static class Program {
	public static int Main( string[] strArrArg ) {
		if( strArrArg.Length < 1 ) {
			Console.Error.WriteLine( "usage: example PREFS_FILE [ADS_SETTINGS_URL]" );
			return 2;
		}
		GameHost.start( strArrArg[0], 1 < strArrArg.Length ? strArrArg[1] : null );
		string strLine;
		while( ( strLine = Console.ReadLine() ) != null ) {
			// A trimmed "quit" line or the end of input both end the loop, so quit still runs.
			if( strLine.Trim() == "quit" ) {
				break;
			}
			string strOut = GameHost.exec( strLine );
			if( strOut != string.Empty ) {
				Console.WriteLine( strOut );
			}
		}
		GameHost.quit();
		return 0;
	}
}
