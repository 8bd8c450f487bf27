// Stand-in for UnityEngine's value types and small static classes (Unity cannot run here):
// Vector3, Color, Color32, Rect, Mathf, Random (seedable), Time, Screen, Debug (to standard output
// and Application.logMessageReceived), SystemLanguage.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z ) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }
		public static Vector3 one { get { return new Vector3( 1f, 1f, 1f ); } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) {
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}
		public static Vector3 operator -( Vector3 a, Vector3 b ) {
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		}
		public static bool operator ==( Vector3 a, Vector3 b ) {
			return ( a - b ).magnitude < 1e-5f;
		}
		public static bool operator !=( Vector3 a, Vector3 b ) {
			return !( a == b );
		}
		public override bool Equals( object o ) {
			return o is Vector3 && this == (Vector3)o;
		}
		public override int GetHashCode() {
			return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
		}

		internal float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }

		public static float Distance( Vector3 a, Vector3 b ) {
			return ( a - b ).magnitude;
		}
		internal static Vector3 Lerp( Vector3 a, Vector3 b, float t ) {
			t = Mathf.Clamp01( t );
			return new Vector3( a.x + ( b.x - a.x ) * t, a.y + ( b.y - a.y ) * t, a.z + ( b.z - a.z ) * t );
		}
		public override string ToString() {
			return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ", " + z.ToString( "F1" ) + ")";
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float r, float g, float b, float a = 1f ) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color( 1f, 1f, 1f, 1f ); } }
		public static Color green { get { return new Color( 0f, 1f, 0f, 1f ); } }

		public static implicit operator Color( Color32 c ) {
			return new Color( c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f );
		}
		public override string ToString() {
			return "RGBA(" + r.ToString( "F3" ) + ", " + g.ToString( "F3" ) + ", " + b.ToString( "F3" ) + ", " + a.ToString( "F3" ) + ")";
		}
	}

	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32( byte r, byte g, byte b, byte a ) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// 描画しないので位置は持たない
	/// </summary>
	public struct Rect {
		public Rect( float x, float y, float width, float height ) {
		}
	}

	public static class Mathf {
		public static int RoundToInt( float f ) {
			return (int)Math.Round( f, MidpointRounding.ToEven );
		}
		public static int Min( int a, int b ) {
			return Math.Min( a, b );
		}
		public static int Max( int a, int b ) {
			return Math.Max( a, b );
		}
		internal static float Clamp( float value, float min, float max ) {
			return value < min ? min : ( max < value ? max : value );
		}
		internal static float Clamp01( float value ) {
			return Clamp( value, 0f, 1f );
		}
		internal static float Lerp( float a, float b, float t ) {
			return a + ( b - a ) * Clamp01( t );
		}
	}

	/// <summary>
	/// 乱数。InitState で種を決めると同じ並びになる
	/// </summary>
	public static class Random {
		private static System.Random rand = new System.Random();

		public static void InitState( int seed ) {
			rand = new System.Random( seed );
		}
		public static int Range( int min, int max ) {
			return max <= min ? min : rand.Next( min, max );
		}
		/// <summary>
		/// The maximum is never returned in this stub, because NextDouble stays below 1, unlike
		/// Unity, whose float Range includes max.
		/// </summary>
		public static float Range( float min, float max ) {
			return min + (float)rand.NextDouble() * ( max - min );
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// These sizes are fixed in this stub, unlike Unity, which reports the size of the actual
		/// screen or window.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public enum LogType {
		Error,
		Warning,
		Log
	}

	public static class Debug {
		public static void Log( object message ) {
			write( message, LogType.Log );
		}
		internal static void LogWarning( object message ) {
			write( message, LogType.Warning );
		}
		internal static void LogError( object message ) {
			write( message, LogType.Error );
		}
		private static void write( object message, LogType type ) {
			string strText = message == null ? "Null" : message.ToString();
			Console.WriteLine( type == LogType.Log ? strText : type + ": " + strText );
			Application.sendLog( strText, type );
		}
	}

	public enum SystemLanguage {
		Chinese,
		English,
		French,
		German,
		Italian,
		Japanese,
		Korean,
		Spanish,
		Unknown
	}
}
