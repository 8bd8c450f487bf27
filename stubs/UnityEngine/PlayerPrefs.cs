// Stand-in for UnityEngine.PlayerPrefs (Unity cannot run here): kept in memory; when the host names
// a file, loaded from it at first use and written to it by Save (plain text, one key a line:
// key, type and value separated by tabs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, object> dicPrefs = new Dictionary<string, object>();
		private static bool bLoaded;
		private static string strFile;

		/// <summary>
		/// 保存先ファイル(null ならメモリのみ)
		/// </summary>
		public static string FilePath {
			get { return strFile; }
			set { strFile = value; reload(); }
		}

		internal static void reload() {
			dicPrefs.Clear();
			bLoaded = false;
		}

		private static Dictionary<string, object> prefs() {
			if( !bLoaded ) {
				bLoaded = true;
				if( strFile != null && File.Exists( strFile ) ) {
					foreach( string strLine in File.ReadAllLines( strFile, Encoding.UTF8 ) ) {
						string[] strArr = strLine.Split( '\t' );
						if( strArr.Length == 3 ) {
							dicPrefs[unescape( strArr[0] )] = parse( strArr[1], unescape( strArr[2] ) );
						}
					}
				}
			}
			return dicPrefs;
		}

		private static object parse( string strType, string strValue ) {
			switch( strType ) {
			case "int": return int.Parse( strValue, CultureInfo.InvariantCulture );
			case "float": return float.Parse( strValue, CultureInfo.InvariantCulture );
			default: return strValue;
			}
		}

		private static T get<T>( string key, T defaultValue ) {
			object obj;
			return prefs().TryGetValue( key, out obj ) && obj is T ? (T)obj : defaultValue;
		}

		public static int GetInt( string key, int defaultValue = 0 ) {
			return get( key, defaultValue );
		}
		public static float GetFloat( string key, float defaultValue = 0f ) {
			return get( key, defaultValue );
		}
		public static string GetString( string key, string defaultValue = "" ) {
			return get( key, defaultValue );
		}
		public static bool HasKey( string key ) {
			return prefs().ContainsKey( key );
		}
		public static void SetInt( string key, int value ) {
			prefs()[key] = value;
		}
		public static void SetFloat( string key, float value ) {
			prefs()[key] = value;
		}
		public static void SetString( string key, string value ) {
			prefs()[key] = value ?? string.Empty;
		}
		public static void DeleteAll() {
			prefs().Clear();
		}

		/// <summary>
		/// 全キー(ホストの表示用)
		/// </summary>
		public static IEnumerable<KeyValuePair<string, object>> All {
			get { return new Dictionary<string, object>( prefs() ); }
		}

		/// <summary>
		/// Without a FilePath this returns without doing anything, so values last only while the
		/// process runs, unlike Unity, which always writes them to the platform's storage.
		/// </summary>
		public static void Save() {
			if( strFile == null ) {
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach( KeyValuePair<string, object> kv in prefs() ) {
				string strType = kv.Value is int ? "int" : ( kv.Value is float ? "float" : "string" );
				string strValue = kv.Value is float ? ( (float)kv.Value ).ToString( "R", CultureInfo.InvariantCulture ) : Convert.ToString( kv.Value, CultureInfo.InvariantCulture );
				sb.Append( escape( kv.Key ) ).Append( '\t' ).Append( strType ).Append( '\t' ).Append( escape( strValue ) ).Append( '\n' );
			}
			File.WriteAllText( strFile, sb.ToString(), new UTF8Encoding( false ) );
		}

		private static string escape( string s ) {
			return s.Replace( "\\", "\\\\" ).Replace( "\t", "\\t" ).Replace( "\n", "\\n" );
		}
		private static string unescape( string s ) {
			StringBuilder sb = new StringBuilder();
			for( int i = 0; i < s.Length; i++ ) {
				if( s[i] == '\\' && i + 1 < s.Length ) {
					i++;
					sb.Append( s[i] == 't' ? '\t' : ( s[i] == 'n' ? '\n' : s[i] ) );
				} else {
					sb.Append( s[i] );
				}
			}
			return sb.ToString();
		}
	}
}
