// Stand-in for UnityEngine's object model (Unity cannot run here): Object, GameObject, Component,
// Behaviour and MonoBehaviour with coroutines. The scene and the frame loop are in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Unityのオブジェクト。破棄済みのものは null と等しく、if(obj) で偽になる
	/// </summary>
	public class Object {
		[NonSerialized] internal string strName = string.Empty;
		[NonSerialized] internal bool bDestroyed;

		public string name {
			get { return this is Component ? ((Component)this).gameObject.strName : strName; }
			set { if( this is Component ) { ((Component)this).gameObject.strName = value; } else { strName = value; } }
		}

		internal static bool isNull( Object o ) {
			return ReferenceEquals( o, null ) || o.bDestroyed;
		}
		public static implicit operator bool( Object o ) {
			return !isNull( o );
		}
		public static bool operator ==( Object a, Object b ) {
			bool bNullA = isNull( a );
			bool bNullB = isNull( b );
			if( bNullA || bNullB ) {
				return bNullA && bNullB;
			}
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) {
			return !( a == b );
		}
		public override bool Equals( object o ) {
			return o is Object ? this == (Object)o : ( o == null && bDestroyed );
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}

		/// <summary>
		/// 複製してシーンに置く(子、コンポーネント、シリアライズされる値も複製)
		/// </summary>
		public static Object Instantiate( Object original ) {
			if( isNull( original ) ) {
				throw new ArgumentException( "The Object you want to instantiate is null." );
			}
			// Only a GameObject can be cloned in this stub, and any other Object type throws
			// ArgumentException, unlike Unity, whose Instantiate also clones components and
			// assets.
			if( original is GameObject ) {
				return EngineHost.cloneObject( (GameObject)original );
			}
			throw new ArgumentException( "Instantiate: " + original.GetType().Name + " is not supported" );
		}

		public static void Destroy( Object o ) {
			if( isNull( o ) ) {
				return;
			}
			if( o is GameObject ) {
				EngineHost.destroyObject( (GameObject)o );
			} else if( o is Transform ) {
				Debug.LogError( "Can't destroy Transform component of '" + o.name + "'." );
			} else if( o is Component ) {
				Component c = (Component)o;
				// The component leaves its GameObject's list at once in this stub, so GetComponent
				// stops finding it straight away, unlike Unity, which destroys a component after
				// the current Update loop.
				c.gameObject.listComponents.Remove( c );
				EngineHost.markDestroyed( c );
			} else {
				o.bDestroyed = true;
			}
		}

		public static void DontDestroyOnLoad( Object o ) {
			if( isNull( o ) ) {
				return;
			}
			GameObject go = o is Component ? ( (Component)o ).gameObject : o as GameObject;
			if( go != null ) {
				go.transform.root.gameObject.bKeepOnLoad = true;
			}
		}
	}

	/// <summary>
	/// シーン上(またはプレハブ)のオブジェクト
	/// </summary>
	public sealed class GameObject : Object {
		[NonSerialized] internal bool bActiveSelf = true;
		[NonSerialized] internal bool bInScene;
		[NonSerialized] internal bool bKeepOnLoad;
		[NonSerialized] internal List<Component> listComponents = new List<Component>();
		[NonSerialized] private Transform tfSelf;

		internal string tag = "Untagged";

		public GameObject( string name ) : this( name, true ) {
		}
		internal GameObject( string name, bool bScene ) {
			strName = name;
			tfSelf = new Transform();
			attach( tfSelf );
			bInScene = bScene;
			if( bScene ) {
				EngineHost.listSceneObjects.Add( this );
			}
		}

		public Transform transform { get { return tfSelf; } }
		public bool activeSelf { get { return bActiveSelf; } }
		internal bool activeInHierarchy {
			get { return bActiveSelf && ( tfSelf.tfParent == null || tfSelf.tfParent.gameObject.activeInHierarchy ); }
		}

		public void SetActive( bool bValue ) {
			if( bActiveSelf == bValue ) {
				return;
			}
			bActiveSelf = bValue;
			if( !bValue ) {
				EngineHost.stopCoroutinesIn( this );
			} else {
				EngineHost.awakeTree( this );
			}
		}

		internal void attach( Component c ) {
			c.goOwner = this;
			listComponents.Add( c );
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent( typeof( T ) );
		}
		public Component AddComponent( Type type ) {
			Component c = (Component)Activator.CreateInstance( type, true );
			attach( c );
			if( bInScene && activeInHierarchy && c is MonoBehaviour ) {
				EngineHost.awake( (MonoBehaviour)c );
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach( Component c in listComponents ) {
				if( c is T ) {
					return (T)(object)c;
				}
			}
			return default( T );
		}
		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach( Component c in listComponents ) {
				if( c is T ) {
					list.Add( (T)(object)c );
				}
			}
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>( bool bIncludeInactive = false ) {
			List<T> list = new List<T>();
			collectInChildren( this, bIncludeInactive, list );
			return list.ToArray();
		}
		private static void collectInChildren<T>( GameObject go, bool bIncludeInactive, List<T> list ) {
			if( !bIncludeInactive && !go.activeInHierarchy ) {
				return;
			}
			list.AddRange( go.GetComponents<T>() );
			foreach( Transform tf in go.transform.listChildren ) {
				collectInChildren( tf.gameObject, bIncludeInactive, list );
			}
		}

		/// <summary>
		/// 全コンポーネントのその名前のメソッド(引数0か1個、private含む)を呼ぶ
		/// </summary>
		public void SendMessage( string methodName ) {
			SendMessage( methodName, null );
		}
		public void SendMessage( string methodName, object value ) {
			if( !EngineHost.sendTo( this, methodName, value ) ) {
				Debug.LogError( "SendMessage " + methodName + " has no receiver!" );
			}
		}
		public void SendMessageUpwards( string methodName, object value = null ) {
			bool bReceived = false;
			for( Transform tf = transform; tf != null; tf = tf.tfParent ) {
				bReceived |= EngineHost.sendTo( tf.gameObject, methodName, value );
			}
			if( !bReceived ) {
				Debug.LogError( "SendMessage " + methodName + " has no receiver!" );
			}
		}

		/// <summary>
		/// 名前("A/B/C" のパスも可)で、シーン上のアクティブなオブジェクトを探す
		/// </summary>
		public static GameObject Find( string name ) {
			bool bFromRoot = name.StartsWith( "/" );
			string[] strArrPath = name.Trim( '/' ).Split( '/' );
			foreach( GameObject go in EngineHost.listSceneObjects.ToArray() ) {
				if( go.activeInHierarchy && matchPath( go, strArrPath, bFromRoot ) ) {
					return go;
				}
			}
			return null;
		}
		private static bool matchPath( GameObject go, string[] strArrPath, bool bFromRoot ) {
			Transform tf = go.transform;
			for( int i = strArrPath.Length - 1; 0 <= i; i-- ) {
				if( tf == null || tf.gameObject.strName != strArrPath[i] ) {
					return false;
				}
				tf = tf.tfParent;
			}
			return !bFromRoot || tf == null;
		}

		/// <summary>
		/// A tag that no object carries gives an empty array in this stub, unlike Unity, which
		/// throws a UnityException when the tag is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag( string tag ) {
			List<GameObject> list = new List<GameObject>();
			foreach( GameObject go in EngineHost.listSceneObjects ) {
				if( go.activeInHierarchy && go.tag == tag ) {
					list.Add( go );
				}
			}
			return list.ToArray();
		}
	}

	/// <summary>
	/// GameObjectに付くもの
	/// </summary>
	public class Component : Object {
		[NonSerialized] internal GameObject goOwner;

		public GameObject gameObject { get { return goOwner; } }
		public Transform transform { get { return goOwner.transform; } }

		public T GetComponent<T>() {
			return goOwner.GetComponent<T>();
		}
	}

	/// <summary>
	/// 有効・無効を持つコンポーネント
	/// </summary>
	public class Behaviour : Component {
		[SerializeField] private bool mEnabled = true;

		/// <summary>
		/// Setting this only stores the flag in this stub, unlike Unity, which calls OnEnable or
		/// OnDisable on the behaviour when the value changes.
		/// </summary>
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		internal bool isActiveAndEnabled { get { return mEnabled && !bDestroyed && goOwner.activeInHierarchy; } }
	}

	/// <summary>
	/// スクリプトの基底。Awake/Start/Update はエンジン(EngineHost)が呼ぶ
	/// </summary>
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool bAwoken;
		[NonSerialized] internal bool bStarted;

		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine( string methodName ) {
			return StartCoroutine( methodName, null );
		}
		public Coroutine StartCoroutine( string methodName, object value ) {
			MethodInfo mi = EngineHost.findMethod( GetType(), methodName );
			if( mi == null ) {
				Debug.LogError( "Coroutine '" + methodName + "' couldn't be started!" );
				return null;
			}
			object[] objArrArg = mi.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator routine = (IEnumerator)mi.Invoke( this, objArrArg );
			return EngineHost.startCoroutine( this, routine, methodName );
		}
		public void StopCoroutine( string methodName ) {
			foreach( Coroutine co in EngineHost.listCoroutines ) {
				if( co.mbOwner == this && co.strName == methodName ) {
					co.bDone = true;
				}
			}
		}
	}

	/// <summary>
	/// 実行中のコルーチン
	/// </summary>
	public sealed class Coroutine {
		internal MonoBehaviour mbOwner;
		internal IEnumerator routine;
		internal string strName;
		internal object objWait;
		internal double dResumeTime;
		internal long lYieldFrame;
		internal bool bDone;
	}

	/// <summary>
	/// コルーチンでゲーム時間の秒数待つ
	/// </summary>
	public sealed class WaitForSeconds {
		internal float fSeconds;
		public WaitForSeconds( float seconds ) {
			fSeconds = seconds;
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute {
	}
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class HideInInspector : Attribute {
	}
	[AttributeUsage( AttributeTargets.Class )]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
