/*
 * Stands in for the engine's scene file and player input. start resets the engine host, points
 * PlayerPrefs at a file and builds the scene through buildScene, which wires the UI Root tree, the
 * ads manager and GameMng by hand before activating them. exec parses one text command and
 * dispatches it; wait, tap and send advance the engine by whole fixed frames of fFrameTime, with
 * tap and send running their action inside a single EngineHost.Step. tap imitates a touch by
 * checking activity, colliders, the AllNoneActive blocker and covering colliders before sending
 * OnClick, and show renders the active UI tree, the volume and the saved data as text. start must
 * run before other calls, since the scene and strAdsUrl come from it.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// File Name : GameHost.cs
/// Content	  : Unityの代わりのホスト。シーン(GameMng、AdsManager、UI Root…)を作り、フレームを回し、コマンドを実行する
/// Detail	  : コマンド: wait 秒 / tap パス / send オブジェクト メソッド [引数…] / pause / resume / gui / show / quit
/// </summary>
public static class GameHost {
	#region===Variable===
	/// <summary>
	/// 30 steps per game second; wait converts seconds into whole steps of this size.
	/// </summary>
	public const float fFrameTime = 1f / 30f;	//1フレームのゲーム時間
	/// <summary>
	/// Read by buildScene when it configures the ads manager, including any build made later
	/// through Application.LevelBuilder.
	/// </summary>
	private static string strAdsUrl;			//広告設定のURL(nullなら通信しない)
	#endregion

	/// <summary>
	/// エンジンを初期化して、PlayerPrefsのファイルでシーンを作り、最初のフレームを回す
	/// </summary>
	public static void start( string strPrefsFile, string strUrl = null ) {
		EngineHost.Reset();
		PlayerPrefs.FilePath = strPrefsFile;
		// Must be set before the buildScene call below, which reads it.
		strAdsUrl = strUrl;
		Application.LevelBuilder = buildScene;
		buildScene( "Game" );
		// One frame is stepped so the freshly built objects get their first frame before any
		// command runs.
		EngineHost.Step( fFrameTime );
	}

	/// <summary>
	/// 終了(Unityと同じくPlayerPrefsを書き出す)
	/// </summary>
	public static void quit() {
		PlayerPrefs.Save();
	}

	/// <summary>
	/// シーンを作る(エンジンのシーンファイルの代わり)
	/// </summary>
	public static void buildScene( string strLevel ) {
		GameObject goUIRoot = new GameObject( "UI Root" );
		goUIRoot.AddComponent<AudioSource>();
		goUIRoot.AddComponent<NGUIUtilScalableUIRoot>();
		// The panels are the first five children of UI Root (indices 0 to 4), and getDrawOrder
		// turns that index into draw order, so Panel5 draws above Panel1.
		GameObject[] goArrPanel = new GameObject[5];
		for( int i = 0; i < 5; i++ ) {
			goArrPanel[i] = createChild( "Panel" + ( i + 1 ), goUIRoot, Vector3.zero );
		}
		// tapNow refuses every tap while this blocker is active, and since GameObject.Find cannot
		// see inactive objects, starting it inactive lets taps through.
		GameObject goAllNoneActive = createChild( "AllNoneActive", goUIRoot, Vector3.zero );
		goAllNoneActive.AddComponent<BoxCollider>();
		goAllNoneActive.SetActive( false );
		createChild( "WallTop", goUIRoot, new Vector3( 0f, 250f, 0f ) );
		createChild( "WallDown", goUIRoot, new Vector3( 0f, -350f, 0f ) );
		createChild( "WallRight", goUIRoot, new Vector3( 248f, 0f, 0f ) );
		createChild( "WallLeft", goUIRoot, new Vector3( -248f, 0f, 0f ) );
		// Particle holders start inactive; only TapParticle and RoseFall loop.
		GameObject goTapParticle = createParticle( "TapParticle", goUIRoot, true );
		GameObject goCoinParticle = createParticle( "CoinParticle", goUIRoot, false );
		GameObject goAttackParticle = createParticle( "AttackParticle", goUIRoot, false );
		GameObject goRoseFall = createParticle( "RoseFall", goUIRoot, true );
		new GameObject( "BGM" );
		new GameObject( "Sound" );
		new GameObject( "CharaVoice" );

		// 広告(GameMngより先に起こす)
		GameObject goAds = new GameObject( "AdsManager" );
		// Kept inactive while components and fields are filled in, so the added components wake
		// only at SetActive(true) below, with every value already set.
		goAds.SetActive( false );
		AdsManager gcAds = goAds.AddComponent<AdsManager>();
		goAds.AddComponent<AdsWWW>();
		goAds.AddComponent<AdsLook>();
		gcAds.ImPublisherId = "34816";
		gcAds.ImMediaId_Android = "135002";
		gcAds.iBannerNumInspector = 1;
		gcAds.iIconNumInspector = 1;
		gcAds.bAdsDebug = true;
		gcAds.goAdfuri = Resources.Load( "Ads/Adfurikun" ) as GameObject;
		gcAds.CArr_AdsBanner = new AdsDataClass.AdsPropertyBanner[] { new AdsDataClass.AdsPropertyBanner() };
		gcAds.CArr_AdsBanner[0].goAdsBanner = Resources.Load( "Ads/AdsBanner" ) as GameObject;
		gcAds.CArr_AdsIcon = new AdsDataClass.AdsPropertyIcon[] { new AdsDataClass.AdsPropertyIcon() };
		gcAds.CArr_AdsIcon[0].goAdsIcon = Resources.Load( "Ads/AdsIcon" ) as GameObject;
		gcAds.C_AdsInters.goAdsInters = Resources.Load( "Ads/AdsInters" ) as GameObject;
		gcAds.C_AdsWall.goAdsWall = Resources.Load( "Ads/AdsWall" ) as GameObject;
		// Without a URL the WWW settings are left at their defaults.
		if( strAdsUrl != null ) {
			gcAds.C_AdsWWWInfo.bUseWWW = true;
			gcAds.C_AdsWWWInfo.URL = strAdsUrl;
		}
		goAds.SetActive( true );

		// ゲーム
		GameObject goGame = new GameObject( "GameMng" );
		// Same deactivate, configure, activate order as the ads object.
		goGame.SetActive( false );
		goGame.AddComponent<AppMng>().AndroidReviewUrl = "market://details?id=jp.eden.raising";
		goGame.AddComponent<PPMng>();
		GameMng gcGame = goGame.AddComponent<GameMng>();
		gcGame.iMaxLv = 12;
		gcGame.iOpeningNum = 3;
		gcGame.iHaveMaxMoney = 9999;
		gcGame.iHaveMaxItem = 9;
		gcGame.iItemPrice = 50;
		gcGame.iMaxItemBuyNum = 5;
		gcGame.iMaxHelpNum = 5;
		gcGame.strCommonResPath = "Common/";
		gcGame.strOpeningResPath = "Opening/";
		gcGame.strGameResPath = "Game/";
		gcGame.fItemUseTime = 180f;
		gcGame.fFoodAppearTime = 60f;
		gcGame.fFoodAppearTimeItem = 10f;
		gcGame.iFoodMaxNum = 20;
		// The three normal rates sum to 100 (70 + 25 + 5), as do the three item rates below (30 +
		// 50 + 20).
		gcGame.iFoodNRate = 70;
		gcGame.iFoodRRate = 25;
		gcGame.iFoodSRRate = 5;
		gcGame.iFoodNRateItem = 30;
		gcGame.iFoodRRateItem = 50;
		gcGame.iFoodSRRateItem = 20;
		gcGame.goPanel1 = goArrPanel[0];
		gcGame.goPanel2 = goArrPanel[1];
		gcGame.goPanel3 = goArrPanel[2];
		gcGame.goPanel4 = goArrPanel[3];
		gcGame.goPanel5 = goArrPanel[4];
		gcGame.goTapParticle = goTapParticle;
		gcGame.goCoinParticle = goCoinParticle;
		gcGame.goAttackParticle = goAttackParticle;
		gcGame.goRoseFall = goRoseFall;
		gcGame.goAllNoneActive = goAllNoneActive;
		// Activating last lets GameMng wake with the panels, particles and blocker already
		// assigned.
		goGame.SetActive( true );
	}

	/// <summary>
	/// The position is set after parenting, so v3Pos is relative to the parent.
	/// </summary>
	private static GameObject createChild( string strName, GameObject goParent, Vector3 v3Pos ) {
		GameObject goObj = new GameObject( strName );
		goObj.transform.parent = goParent.transform;
		goObj.transform.localPosition = v3Pos;
		return goObj;
	}

	private static GameObject createParticle( string strName, GameObject goParent, bool bLoop ) {
		GameObject goObj = createChild( strName, goParent, Vector3.zero );
		goObj.AddComponent<ParticleSystem>().loop = bLoop;
		goObj.SetActive( false );
		return goObj;
	}

	/// <summary>
	/// コマンドを1つ実行して、表示する文字列を返す
	/// </summary>
	public static string exec( string strLine ) {
		// Splitting drops empty entries, so repeated spaces are harmless; a blank line returns an
		// empty string.
		string[] strArr = strLine.Trim().Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		if( strArr.Length == 0 ) {
			return string.Empty;
		}
		// strRest keeps everything after the command word with its inner spaces, so "tap UI
		// Root/Panel1/Btn" gives the path "UI Root/Panel1/Btn". send uses the tokens instead, so
		// its object name cannot contain a space.
		string strRest = strLine.Trim().Substring( strArr[0].Length ).Trim();
		switch( strArr[0] ) {
		case "wait":
			float fSeconds;
			// Parsed with the invariant culture, so "0.5" works under any machine locale;
			// unparsable input returns the usage text and steps nothing.
			if( !float.TryParse( strRest, NumberStyles.Float, CultureInfo.InvariantCulture, out fSeconds ) ) {
				return "usage: wait SECONDS";
			}
			wait( fSeconds );
			return string.Empty;
		case "tap":
			return tap( strRest );
		case "send":
			return send( strArr );
		case "pause":
			// pause and resume send the same message with true or false; gui broadcasts OnGUI
			// without stepping a frame.
			EngineHost.Broadcast( "OnApplicationPause", true );
			return string.Empty;
		case "resume":
			EngineHost.Broadcast( "OnApplicationPause", false );
			return string.Empty;
		case "gui":
			EngineHost.Broadcast( "OnGUI" );
			return string.Empty;
		case "show":
			return show();
		default:
			return "unknown command: " + strArr[0];
		}
	}

	/// <summary>
	/// ゲーム時間を固定ステップで進める
	/// </summary>
	public static void wait( float fSeconds ) {
		// Rounded to the nearest frame with a floor of one: 1 second gives 30 steps, while 0.01
		// seconds gives 0.3, which rounds to 0 and is raised to 1. Zero or negative input also
		// steps once.
		int iFrames = Mathf.Max( 1, (int)Math.Round( fSeconds / fFrameTime ) );
		for( int i = 0; i < iFrames; i++ ) {
			EngineHost.Step( fFrameTime );
		}
	}

	/// <summary>
	/// 指でタップした時のNGUIと同じ: アクティブで、コライダーが有効で、AllNoneActiveが出ていなければOnClickを送る(1フレームの入力として)
	/// </summary>
	public static string tap( string strPath ) {
		string strOut = string.Empty;
		// tapNow runs inside this one step as the frame's input, and its message comes back
		// through the captured strOut.
		EngineHost.Step( fFrameTime, () => strOut = tapNow( strPath ) );
		return strOut;
	}

	private static string tapNow( string strPath ) {
		// GameObject.Find returns only active objects, so a target that is inactive, or has an
		// inactive parent, reports no object.
		GameObject goObj = GameObject.Find( strPath );
		if( goObj == null ) {
			return "tap " + strPath + ": no active object there";
		}
		BoxCollider bc = goObj.GetComponent<BoxCollider>();
		// A missing collider does not block the tap; only a present but disabled one does.
		if( bc != null && !bc.enabled ) {
			return "tap " + strPath + ": its collider is off";
		}
		if( GameObject.Find( "UI Root/AllNoneActive" ) != null ) {
			return "tap " + strPath + ": blocked (AllNoneActive is shown)";
		}
		//NGUIと同じく指は一番上のコライダーに当たる: 有効な覆い(sizeのあるBoxCollider)より下に描かれる物は拒む
		(int, int) drawOrder = getDrawOrder( goObj.transform );
		// Scans the colliders on active objects in the target's whole tree, ignoring zero-size
		// ones; the target's own collider compares equal and never blocks. Tuples compare the
		// panel first, then the depth: a target at (0, 5) in Panel1 is covered by a sized collider
		// at (2, 0) in Panel3.
		foreach( BoxCollider bcCover in goObj.transform.root.gameObject.GetComponentsInChildren<BoxCollider>() ) {
			if( bcCover.enabled && bcCover.size != Vector3.zero && drawOrder.CompareTo( getDrawOrder( bcCover.transform ) ) < 0 ) {
				return "tap " + strPath + ": covered by " + getPath( bcCover.transform );
			}
		}
		goObj.SendMessage( "OnClick" );
		return string.Empty;
	}

	/// <summary>
	/// 描く順: ルート直下の何番目(Panel1…Panel5)の中か、その中で自分のWidgetのdepth(Widgetが無ければ0)
	/// </summary>
	private static (int, int) getDrawOrder( Transform tf ) {
		// Depth comes from the object itself, never from its parents; with no widget it is 0.
		UIWidget uiw = tf.GetComponent<UIWidget>();
		int iDepth = uiw != null ? uiw.depth : 0;
		// Climbs to the ancestor whose parent is the root; an object directly under the root stays
		// itself.
		while( tf.parent != null && tf.parent.parent != null ) {
			tf = tf.parent;
		}
		int iPanel = 0;
		// Linear search for that ancestor's sibling index; for the root itself the loop does not
		// run and the index stays 0.
		while( tf.parent != null && tf.parent.GetChild( iPanel ) != tf ) {
			iPanel++;
		}
		return ( iPanel, iDepth );
	}

	private static string getPath( Transform tf ) {
		// Builds the slash-separated path from the root down, the form GameObject.Find accepts.
		return tf.parent == null ? tf.name : getPath( tf.parent ) + "/" + tf.name;
	}

	/// <summary>
	/// インスペクタで繋いだデバッグボタンと同じ: オブジェクトのメソッドを引数付きで呼ぶ(1フレームの入力として)
	/// </summary>
	private static string send( string[] strArr ) {
		// Needs the command, the object and the method; strArr[3..] is empty when no arguments
		// follow.
		if( strArr.Length < 3 ) {
			return "usage: send OBJECT METHOD [ARG...]";
		}
		GameObject goObj = GameObject.Find( strArr[1] );
		if( goObj == null ) {
			return "send: no active object " + strArr[1];
		}
		string[] strArrArg = strArr[3..];
		object objArg;
		// Only conversion failures become a message; any other exception from toArg goes to the
		// caller.
		try {
			objArg = toArg( goObj, strArr[2], strArrArg );
		} catch( Exception e ) when( e is FormatException || e is InvalidCastException || e is OverflowException ) {
			return "send: " + e.Message;
		}
		// The argument is converted before the frame, so a bad argument never uses up a step.
		EngineHost.Step( fFrameTime, () => goObj.SendMessage( strArr[2], objArg ) );
		return string.Empty;
	}

	private static object toArg( GameObject goObj, string strMethod, string[] strArrArg ) {
		// Searches every MonoBehaviour on the object, and each of its base types, for a method of
		// that name with at most one parameter; the first one found decides the argument's shape.
		foreach( MonoBehaviour mb in goObj.GetComponents<MonoBehaviour>() ) {
			for( Type t = mb.GetType(); t != null; t = t.BaseType ) {
				foreach( MethodInfo mi in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if( mi.Name != strMethod || 1 < mi.GetParameters().Length ) {
						continue;
					}
					if( mi.GetParameters().Length == 0 ) {
						return null;
					}
					Type tParam = mi.GetParameters()[0].ParameterType;
					// A string[] parameter receives the tokens unchanged. Any other type gets them
					// rejoined with spaces and converted with the invariant culture, so "send
					// GameMng m 12" yields the int 12 for an int parameter.
					if( tParam == typeof( string[] ) ) {
						return strArrArg;
					}
					return Convert.ChangeType( string.Join( " ", strArrArg ), tParam, CultureInfo.InvariantCulture );
				}
			}
		}
		// When no method matches, the raw token array is passed.
		return strArrArg;
	}

	/// <summary>
	/// 画面をテキストで: UI Root配下のアクティブなオブジェクト(スプライト名、ラベル)、音量、保存データ
	/// </summary>
	public static string show() {
		StringBuilder sb = new StringBuilder();
		GameObject goUIRoot = GameObject.Find( "UI Root" );
		if( goUIRoot != null ) {
			showTree( goUIRoot, 0, sb );
		}
		sb.Append( "AudioListener.volume: " ).Append( AudioListener.volume ).Append( '\n' );
		sb.Append( "PlayerPrefs:" ).Append( '\n' );
		// Values are formatted with the invariant culture, so floats print with a dot.
		foreach( var kv in PlayerPrefs.All ) {
			sb.Append( "  " ).Append( kv.Key ).Append( " = " ).Append( Convert.ToString( kv.Value, CultureInfo.InvariantCulture ) ).Append( '\n' );
		}
		return sb.ToString().TrimEnd( '\n' );
	}

	private static void showTree( GameObject goObj, int iIndent, StringBuilder sb ) {
		// Each level indents two spaces; the object passed in is always printed, but its children
		// only when activeSelf.
		sb.Append( new string( ' ', iIndent * 2 ) ).Append( goObj.name );
		UISprite uis = goObj.GetComponent<UISprite>();
		// A sprite name appears only for an enabled sprite, label text appears regardless, and a
		// disabled box collider is marked (off).
		if( uis != null && uis.enabled ) {
			sb.Append( " [" ).Append( uis.spriteName ).Append( ']' );
		}
		UILabel uil = goObj.GetComponent<UILabel>();
		if( uil != null ) {
			sb.Append( " \"" ).Append( uil.text ).Append( '"' );
		}
		BoxCollider bc = goObj.GetComponent<BoxCollider>();
		if( bc != null && !bc.enabled ) {
			sb.Append( " (off)" );
		}
		sb.Append( '\n' );
		for( int i = 0; i < goObj.transform.childCount; i++ ) {
			GameObject goChild = goObj.transform.GetChild( i ).gameObject;
			if( goChild.activeSelf ) {
				showTree( goChild, iIndent + 1, sb );
			}
		}
	}
}
