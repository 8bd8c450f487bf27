// Stand-in for UnityEngine.Application (Unity cannot run here): the system language (from this
// machine's UI culture unless the host sets it), OpenURL (written to the log: there is no browser),
// LoadLevel (rebuilds the scene through the builder the host registers) and the log event.
using System;
using System.Globalization;

namespace UnityEngine {
	public static class Application {
		public delegate void LogCallback( string condition, string stackTrace, LogType type );

		public static event LogCallback logMessageReceived;

		/// <summary>
		/// シーンを作る処理(ホストが登録する)。LoadLevel から呼ばれる
		/// </summary>
		public static Action<string> LevelBuilder;

		public static SystemLanguage systemLanguage { get; set; } = fromCulture( CultureInfo.CurrentUICulture );

		public static bool isPlaying { get { return true; } }

		public static void OpenURL( string url ) {
			Debug.Log( "OpenURL: " + url );
		}

		public static void LoadLevel( string name ) {
			Debug.Log( "LoadLevel: " + name );
			EngineHost.loadLevel( name );
		}

		internal static void sendLog( string strText, LogType type ) {
			if( logMessageReceived != null ) {
				logMessageReceived( strText, string.Empty, type );
			}
		}

		private static SystemLanguage fromCulture( CultureInfo ci ) {
			switch( ci.TwoLetterISOLanguageName ) {
			case "ja": return SystemLanguage.Japanese;
			case "zh": return SystemLanguage.Chinese;
			case "ko": return SystemLanguage.Korean;
			case "fr": return SystemLanguage.French;
			case "de": return SystemLanguage.German;
			case "it": return SystemLanguage.Italian;
			case "es": return SystemLanguage.Spanish;
			case "en": return SystemLanguage.English;
			default: return SystemLanguage.Unknown;
			}
		}
	}
}
