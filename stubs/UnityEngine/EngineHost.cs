// Stand-in for the Unity player itself (Unity cannot run here): the scene, the lifecycle
// (Awake, Start, Update, coroutines in game time), Instantiate's deep copy and Destroy.
// The host (example/) calls Step, Broadcast and Reset; nothing of the game calls this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal static List<GameObject> listSceneObjects = new List<GameObject>();
		internal static List<Coroutine> listCoroutines = new List<Coroutine>();
		private static List<Action> listNextFrame = new List<Action>();
		private static Dictionary<string, MethodInfo> dicMethods = new Dictionary<string, MethodInfo>();
		internal static long lFrame;
		internal static double dTime;

		/// <summary>
		/// Reset でスタンドイン(SDK等)の状態も起動直後に戻す
		/// </summary>
		internal static event Action Resetting;

		/// <summary>
		/// スクリプトが投げた例外(Unityと同じくログに出して続行する)
		/// </summary>
		public static List<Exception> Errors = new List<Exception>();

		/// <summary>
		/// シーンのルートオブジェクト(Hierarchy の並び順)
		/// </summary>
		internal static GameObject[] Roots {
			get { return listSceneObjects.FindAll( go => go.transform.parent == null ).ToArray(); }
		}

		/// <summary>
		/// 1フレーム進める: Start、入力(actInput: タップ等、Unityと同じくStartの後でUpdateの前)、Update、コルーチンの再開
		/// </summary>
		public static void Step( float fDeltaTime, Action actInput = null ) {
			lFrame++;
			dTime += fDeltaTime;
			Time.deltaTime = fDeltaTime;
			List<MonoBehaviour> list = activeBehaviours();
			foreach( MonoBehaviour mb in list ) {
				if( !mb.bStarted && mb.isActiveAndEnabled ) {
					mb.bStarted = true;
					object objRet = call( mb, "Start", null );
					if( objRet is IEnumerator ) {
						startCoroutine( mb, (IEnumerator)objRet, "Start" );
					}
				}
			}
			if( actInput != null ) {
				actInput();
			}
			// Each frame, Step sends only Start and Update; a Unity frame also sends LateUpdate
			// after Update, which this loop does not.
			foreach( MonoBehaviour mb in list ) {
				if( mb.bStarted && mb.isActiveAndEnabled ) {
					call( mb, "Update", null );
				}
			}
			foreach( Coroutine co in listCoroutines.ToArray() ) {
				if( !co.bDone && isReady( co ) ) {
					resume( co );
				}
			}
			listCoroutines.RemoveAll( co => co.bDone );
			Action[] actArr = listNextFrame.ToArray();
			listNextFrame.Clear();
			foreach( Action act in actArr ) {
				try {
					act();
				} catch( Exception e ) {
					logException( e );
				}
			}
		}

		/// <summary>
		/// アクティブな全スクリプトにメッセージを送る(OnApplicationPause、OnGUI)
		/// </summary>
		public static void Broadcast( string methodName, object value = null ) {
			foreach( MonoBehaviour mb in activeBehaviours() ) {
				if( mb.isActiveAndEnabled ) {
					MethodInfo mi = findMethod( mb.GetType(), methodName );
					if( mi != null ) {
						invoke( mb, mi, value );
					}
				}
			}
		}

		/// <summary>
		/// 全オブジェクトを破棄して、エンジンを起動直後の状態に戻す(PlayerPrefsはファイルから読み直す)
		/// </summary>
		public static void Reset() {
			foreach( GameObject go in listSceneObjects.ToArray() ) {
				markTree( go );
			}
			listSceneObjects.Clear();
			listCoroutines.Clear();
			listNextFrame.Clear();
			Errors.Clear();
			Resources.clearCache();
			PlayerPrefs.reload();
			lFrame = 0;
			dTime = 0;
			Time.deltaTime = 0;
			AudioListener.volume = 1f;
			if( Resetting != null ) {
				Resetting();
			}
		}

		internal static void callNextFrame( Action act ) {
			listNextFrame.Add( act );
		}

		internal static void loadLevel( string strLevel ) {
			foreach( GameObject go in Roots ) {
				if( !go.bKeepOnLoad ) {
					destroyObject( go );
				}
			}
			if( Application.LevelBuilder == null ) {
				Debug.LogError( "Level '" + strLevel + "' couldn't be loaded: no level builder" );
				return;
			}
			Application.LevelBuilder( strLevel );
		}

		private static List<MonoBehaviour> activeBehaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach( GameObject go in Roots ) {
				collectActive( go, list );
			}
			return list;
		}
		private static void collectActive( GameObject go, List<MonoBehaviour> list ) {
			if( !go.bActiveSelf ) {
				return;
			}
			foreach( Component c in go.listComponents ) {
				if( c is MonoBehaviour ) {
					list.Add( (MonoBehaviour)c );
				}
			}
			foreach( Transform tf in go.transform.listChildren.ToArray() ) {
				collectActive( tf.gameObject, list );
			}
		}

		#region===Lifecycle===
		internal static void awake( MonoBehaviour mb ) {
			if( mb.bAwoken ) {
				return;
			}
			mb.bAwoken = true;
			call( mb, "Awake", null );
		}

		internal static void awakeTree( GameObject go ) {
			if( !go.bInScene || go.bDestroyed || !go.activeInHierarchy ) {
				return;
			}
			foreach( Component c in go.listComponents.ToArray() ) {
				if( c is MonoBehaviour && !c.bDestroyed ) {
					awake( (MonoBehaviour)c );
				}
			}
			foreach( Transform tf in go.transform.listChildren.ToArray() ) {
				awakeTree( tf.gameObject );
			}
		}

		internal static void stopCoroutinesIn( GameObject go ) {
			foreach( Coroutine co in listCoroutines ) {
				for( Transform tf = co.mbOwner.transform; tf != null; tf = tf.parent ) {
					if( tf.gameObject == go ) {
						co.bDone = true;
						break;
					}
				}
			}
		}

		internal static void destroyObject( GameObject go ) {
			stopCoroutinesIn( go );
			if( go.transform.parent != null ) {
				go.transform.parent.listChildren.Remove( go.transform );
			}
			markTree( go );
		}
		private static void markTree( GameObject go ) {
			go.bDestroyed = true;
			listSceneObjects.Remove( go );
			foreach( Component c in go.listComponents ) {
				markDestroyed( c );
			}
			foreach( Transform tf in go.transform.listChildren ) {
				markTree( tf.gameObject );
			}
		}
		internal static void markDestroyed( Component c ) {
			c.bDestroyed = true;
			foreach( Coroutine co in listCoroutines ) {
				if( co.mbOwner == (object)c ) {
					co.bDone = true;
				}
			}
		}
		#endregion

		#region===Coroutine===
		internal static Coroutine startCoroutine( MonoBehaviour mb, IEnumerator routine, string strName ) {
			if( !mb.gameObject.activeInHierarchy ) {
				Debug.LogError( "Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!" );
				return null;
			}
			Coroutine co = new Coroutine { mbOwner = mb, routine = routine, strName = strName };
			listCoroutines.Add( co );
			resume( co );
			return co;
		}

		private static bool isReady( Coroutine co ) {
			if( co.lYieldFrame >= lFrame ) {
				return false;
			}
			if( co.objWait is WWW ) {
				WWW www = (WWW)co.objWait;
				www.waitFor( Time.deltaTime );
				return www.isDone;
			}
			return co.dResumeTime <= dTime + 1e-9;
		}

		private static void resume( Coroutine co ) {
			bool bNext;
			try {
				bNext = co.routine.MoveNext();
			} catch( Exception e ) {
				logException( e );
				bNext = false;
			}
			if( !bNext ) {
				co.bDone = true;
				return;
			}
			co.objWait = co.routine.Current;
			co.lYieldFrame = lFrame;
			co.dResumeTime = co.objWait is WaitForSeconds ? dTime + ( (WaitForSeconds)co.objWait ).fSeconds : dTime;
		}
		#endregion

		#region===Reflection===
		/// <summary>
		/// 型と基底型から、その名前のインスタンスメソッド(private含む)を探す
		/// </summary>
		internal static MethodInfo findMethod( Type type, string methodName ) {
			string strKey = type.FullName + ":" + methodName;
			MethodInfo mi;
			if( dicMethods.TryGetValue( strKey, out mi ) ) {
				return mi;
			}
			for( Type t = type; t != null && mi == null; t = t.BaseType ) {
				foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if( m.Name == methodName && m.GetParameters().Length <= 1 ) {
						mi = m;
						break;
					}
				}
			}
			dicMethods[strKey] = mi;
			return mi;
		}

		private static object call( MonoBehaviour mb, string methodName, object value ) {
			MethodInfo mi = findMethod( mb.GetType(), methodName );
			return mi == null ? null : invoke( mb, mi, value );
		}

		internal static object invoke( object target, MethodInfo mi, object value ) {
			try {
				return mi.Invoke( target, mi.GetParameters().Length == 0 ? null : new object[] { value } );
			} catch( TargetInvocationException e ) {
				logException( e.InnerException );
			} catch( ArgumentException e ) {
				logException( e );
			}
			return null;
		}

		internal static bool sendTo( GameObject go, string methodName, object value ) {
			bool bReceived = false;
			foreach( Component c in go.listComponents.ToArray() ) {
				if( c is MonoBehaviour && !c.bDestroyed ) {
					MethodInfo mi = findMethod( c.GetType(), methodName );
					if( mi != null ) {
						bReceived = true;
						invoke( c, mi, value );
					}
				}
			}
			return bReceived;
		}

		private static void logException( Exception e ) {
			Errors.Add( e );
			Debug.LogError( e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace );
		}
		#endregion

		#region===Instantiate===
		internal static GameObject cloneObject( GameObject goSrc ) {
			Dictionary<object, object> dicMap = new Dictionary<object, object>( ReferenceEqualityComparer.Instance );
			List<Component> listSrc = new List<Component>();
			GameObject goClone = cloneTree( goSrc, dicMap, listSrc );
			goClone.strName = goSrc.strName + "(Clone)";
			foreach( Component c in listSrc ) {
				copyMembers( c, dicMap[c], dicMap );
			}
			awakeTree( goClone );
			return goClone;
		}

		private static GameObject cloneTree( GameObject goSrc, Dictionary<object, object> dicMap, List<Component> listSrc ) {
			GameObject goDst = new GameObject( goSrc.strName, true );
			goDst.bActiveSelf = goSrc.bActiveSelf;
			goDst.tag = goSrc.tag;
			goDst.transform.localPosition = goSrc.transform.localPosition;
			goDst.transform.localScale = goSrc.transform.localScale;
			goDst.transform.localEulerAngles = goSrc.transform.localEulerAngles;
			dicMap[goSrc] = goDst;
			dicMap[goSrc.transform] = goDst.transform;
			foreach( Component c in goSrc.listComponents ) {
				if( c is Transform ) {
					continue;
				}
				Component cDst = (Component)Activator.CreateInstance( c.GetType(), true );
				goDst.attach( cDst );
				dicMap[c] = cDst;
				listSrc.Add( c );
			}
			foreach( Transform tf in goSrc.transform.listChildren ) {
				GameObject goChild = cloneTree( tf.gameObject, dicMap, listSrc );
				goChild.transform.tfParent = goDst.transform;
				goDst.transform.listChildren.Add( goChild.transform );
			}
			return goDst;
		}

		/// <summary>
		/// Unityがシリアライズする値(public か [SerializeField] のフィールド)を複製する
		/// </summary>
		internal static void copyMembers( object src, object dst, Dictionary<object, object> dicMap ) {
			for( Type t = src.GetType(); t != null && t != typeof( Object ) && t != typeof( object ); t = t.BaseType ) {
				foreach( FieldInfo fi in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if( isSerialized( fi ) ) {
						fi.SetValue( dst, cloneValue( fi.GetValue( src ), dicMap ) );
					}
				}
			}
		}

		internal static bool isSerialized( FieldInfo fi ) {
			return ( fi.Attributes & FieldAttributes.NotSerialized ) == 0 && !fi.IsInitOnly && ( fi.IsPublic || fi.IsDefined( typeof( SerializeField ), false ) );
		}

		private static object cloneValue( object value, Dictionary<object, object> dicMap ) {
			// Here every value type is copied whole and a reference of another class type is
			// shared. Unity serializes a custom struct or class only when it is marked
			// [Serializable], and otherwise leaves the clone's field at its own initial value.
			if( value == null || value is string || value.GetType().IsValueType ) {
				return value;
			}
			if( value is Object ) {
				object objMapped;
				return dicMap.TryGetValue( value, out objMapped ) ? objMapped : value;
			}
			if( value is Array ) {
				Array arrSrc = (Array)value;
				Array arrDst = Array.CreateInstance( value.GetType().GetElementType(), arrSrc.Length );
				for( int i = 0; i < arrSrc.Length; i++ ) {
					arrDst.SetValue( cloneValue( arrSrc.GetValue( i ), dicMap ), i );
				}
				return arrDst;
			}
			if( value is IList && value.GetType().IsGenericType ) {
				IList listDst = (IList)Activator.CreateInstance( value.GetType() );
				foreach( object o in (IList)value ) {
					listDst.Add( cloneValue( o, dicMap ) );
				}
				return listDst;
			}
			if( value.GetType().IsDefined( typeof( SerializableAttribute ), false ) ) {
				object objDst = Activator.CreateInstance( value.GetType(), true );
				copyMembers( value, objDst, dicMap );
				return objDst;
			}
			return value;
		}
		#endregion
	}
}
