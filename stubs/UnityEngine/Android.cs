// Stand-in for UnityEngine's AndroidJavaObject / AndroidJavaClass (there is no phone here): only the
// phone's DisplayMetrics that AdsManager reads; getMetrics fills density from DisplayDensity
// (a phone of density 2).
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		/// <summary>
		/// 画面の density
		/// </summary>
		private static float DisplayDensity = 2f;

		private readonly string strClass;
		private readonly Dictionary<string, object> dicFields = new Dictionary<string, object>();

		public AndroidJavaObject( string className, params object[] args ) {
			strClass = className;
		}

		public void Call( string methodName, params object[] args ) {
			if( methodName == "getMetrics" && args.Length == 1 && args[0] is AndroidJavaObject ) {
				( (AndroidJavaObject)args[0] ).dicFields["density"] = DisplayDensity;
			}
		}
		public T Call<T>( string methodName, params object[] args ) {
			return (T)(object)new AndroidJavaObject( strClass + "." + methodName );
		}
		public T Get<T>( string fieldName ) {
			return (T)dicFields[fieldName];
		}
		public T GetStatic<T>( string fieldName ) {
			return (T)(object)new AndroidJavaObject( strClass + "." + fieldName );
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass( string className ) : base( className ) {
		}
	}
}
