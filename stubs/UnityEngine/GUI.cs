// Stand-in for UnityEngine's immediate-mode GUI (Unity cannot run here, and there is no renderer):
// a drawn label's or box's text is written to the log when the host sends OnGUI.
namespace UnityEngine {
	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public static class GUI {
		public static void Box( Rect position, string text ) {
			draw( "Box", text );
		}
		public static void Label( Rect position, string text, GUIStyle style ) {
			draw( "Label", text );
		}
		public static string TextField( Rect position, string text ) {
			draw( "TextField", text );
			return text;
		}
		private static void draw( string strKind, string text ) {
			if( !string.IsNullOrEmpty( text ) ) {
				Debug.Log( "GUI." + strKind + ":\n" + text );
			}
		}
	}
}
