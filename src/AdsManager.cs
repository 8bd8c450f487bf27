/*
 * Acts as one persistent Unity object that creates and drives banner, icon, interstitial and wall
 * ad objects. Awake keeps only the first instance and registers this GameObject's name as the
 * observer for the IMobileSdkAdsUnityPlugin callbacks. It then records the device language and
 * screen metrics and clones each configured ad prefab. After that it either calls AdAwake at once
 * or starts the AdsWWW connection. AdAwake starts every ad object, replays show and hide requests
 * that arrived earlier, and opens a chain in which each ImPreparaMng call prepares one object, in
 * the order Banner, Icon, Inters, Wall. The four imobileSdkAdsSpot callbacks pass their string to
 * chkImScrutiny to find the slot type and index, and the test methods take string arrays to flip
 * debug display flags or drive the same show controls.
 */
using System;
using UnityEngine;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

public class AdsManager : MonoBehaviour {
	//------------------
	// 変数領域
	//------------------
	//--------------------------------------
	// NAX_Mng
	//--------------------------------------
	#region "NAX_Mng Mng"
	private GameObject goTmp;
	/// <summary>
	/// Set true at the end of AdAwake's start-up calls. Until then ctrlShowBanner and ctrlShowIcon
	/// only store requests, and the interstitial show methods do nothing.
	/// </summary>
	private bool bAdAwake;
	
	/// <summary>
	/// Optional prefab. When it is assigned, Awake makes one clone of it and keeps no reference to
	/// that clone.
	/// </summary>
	public GameObject goFelloPush;
	/// <summary>
	/// Optional prefab. Awake renames its clone to "AdfurikunUtility", so any lookup of that object
	/// by name depends on this exact string.
	/// </summary>
	public GameObject goAdfuri;
	#endregion
	//--------------------------------------
	// Imobile 関連情報
	//--------------------------------------
	#region "Imobile"
	public string ImPublisherId;
	/// <summary>
	/// Awake copies the Android id into ImMediaId.
	/// </summary>
	public string ImMediaId_Android;
	public string ImMediaId_iOS;
	[HideInInspector]
	public string ImMediaId = null;
	[HideInInspector]
	public bool bImPreparaBanner;
	[HideInInspector]
	public bool bImPreparaIcon;
	[HideInInspector]
	public bool bImPreparaInters;
	[HideInInspector]
	public bool bImPreparaWall;
	/// <summary>
	/// These counters record how many objects of each type ImPreparaMng has already handed to
	/// ImPrepara. They only ever grow, so each object is prepared at most once while this manager
	/// lives. The banner and icon counters are compared with their array lengths, and the
	/// interstitial and wall counters are compared with 1.
	/// </summary>
	private int iImPreparaEndNumBanner = 0;
	public int iBannerNumInspector;
	private int iImPreparaEndNumIcon = 0;
	public int iIconNumInspector;
	private int iImPreparaEndNumInters = 0;
	private int iImPreparaEndNumWall = 0;
	#endregion
	//--------------------------------------
	// Ads 表示関連情報
	//--------------------------------------
	#region "Ads Proterty"
	[HideInInspector]
	public AdsDataClass.AdsDeviceInfo C_AdsDeviceInfo = new AdsDataClass.AdsDeviceInfo();
	/// <summary>
	/// While true, ctrlShowIcon ignores every call. It neither shows nor hides an icon, and it
	/// stores nothing for later replay.
	/// </summary>
	[HideInInspector]
	public bool bIsPendingMode = false;
	/// <summary>
	/// Awake reads bUseWWW to choose between calling AdAwake at once and starting a network
	/// request. For the request it appends "Dev/" or "Pub/" to URL and copies the Android version
	/// and setting values.
	/// </summary>
	public AdsDataClass.AdsWWWInfo C_AdsWWWInfo = new AdsDataClass.AdsWWWInfo();
	//--------------------------------------
	[HideInInspector]
	public bool[] bAwakeLastShowBanner = new bool[ ] {};
	/// <summary>
	/// Pending states, one per icon slot here and one per banner slot in the array above, sized in
	/// Awake. Before AdAwake the ctrl methods store the latest request here, and AdAwake replays
	/// every entry.
	/// </summary>
	[HideInInspector]
	public bool[] bAwakeLastShowIcon = new bool[ ] {};
	//--------------------------------------
	public AdsDataClass.AdsPropertyBanner[] CArr_AdsBanner = new AdsDataClass.AdsPropertyBanner[ ] {};
	/// <summary>
	/// Awake replaces each slot's prefab with its scene clone. Public ctrl methods address slots
	/// with a one-based target, so ctrlShowIcon(1, ...) acts on element 0.
	/// </summary>
	public AdsDataClass.AdsPropertyIcon[] CArr_AdsIcon = new AdsDataClass.AdsPropertyIcon[ ] {};
	//--------------------------------------
	public AdsDataClass.AdsPropertyInters C_AdsInters = new AdsDataClass.AdsPropertyInters();
	/// <summary>
	/// Single interstitial and wall slots. When the prefab field is null, every later step for that
	/// slot skips it.
	/// </summary>
	public AdsDataClass.AdsPropertyWall C_AdsWall = new AdsDataClass.AdsPropertyWall();
	#endregion
	//--------------------------------------
	// Debug 領域
	//--------------------------------------
	#region "Debug Area"
	[HideInInspector]
	public bool bIsUnRead = true;
	/// <summary>
	/// Turns on the debug text buffers, the AdsLook lookup and the "Dev/" URL suffix.
	/// testShowDispLog does nothing while this is false.
	/// </summary>
	public bool bAdsDebug;
	/// <summary>
	/// Holds the first AdsManager to run Awake. Later instances destroy their own GameObject, so
	/// the instance property keeps returning this one across scene loads.
	/// </summary>
	private static AdsManager AdsManagerInstance = null;
	/// <summary>
	/// Fetched in Awake only when bAdsDebug is set, and testShowDispLog reads it only under the
	/// same flag.
	/// </summary>
	private AdsLook gcAdsLook;
	[HideInInspector]
	public AdsDataClass.AdsDebugString C_AdsDebugWWW = new AdsDataClass.AdsDebugString();
	/// <summary>
	/// Text buffers per ad type, filled with callback and preparation notes while bAdsDebug is on.
	/// The per-slot arrays below are sized in Awake to match the slot arrays.
	/// </summary>
	[HideInInspector]
	public AdsDataClass.AdsDebugString C_AdsDebugCommonBanner = new AdsDataClass.AdsDebugString();
	[HideInInspector]
	public AdsDataClass.AdsDebugString C_AdsDebugCommonIcon = new AdsDataClass.AdsDebugString();
	[HideInInspector]
	public AdsDataClass.AdsDebugString[] CArr_AdsDebugBanner = new AdsDataClass.AdsDebugString[ ] {};
	[HideInInspector]
	public AdsDataClass.AdsDebugString[] CArr_AdsDebugIcon = new AdsDataClass.AdsDebugString[ ] {};
	[HideInInspector]
	public AdsDataClass.AdsDebugString C_AdsDebugInters = new AdsDataClass.AdsDebugString();
	[HideInInspector]
	public AdsDataClass.AdsDebugString C_AdsDebugWall = new AdsDataClass.AdsDebugString();
	//------------------
	// Debug ON/OFF ボタン設置用
	//------------------
	private Rect recOnGui;
	#endregion
	//------------------
	// 関数領域
	//------------------

	// Debug ON/OFF ボタン設置用
	//------------------
	void OnGUI(){
		// Draws an empty text field at recOnGui on every GUI event.
		GUI.TextField(recOnGui,string.Empty);
	}
	//--------------------------------------
	// NAX_Mng
	//--------------------------------------
	#region "NAX_Mng を Manager へ移行する部分"
	//AdsManager の 取得方法
	public static AdsManager instance {
		get{

			// Returns null until some AdsManager has run Awake.
			return AdsManagerInstance;
		}
	}
	
	public bool getIsPending(){
		// Always returns false and does not read bIsPendingMode.
		return false;
	}
	#endregion
	//--------------------------------------
	// Awake
	//--------------------------------------
	void Awake(){
		// A second manager, such as one placed in a scene loaded later, destroys its GameObject
		// and returns before it touches the SDK or any ad object.
		if(AdsManagerInstance != null){
			Destroy(this.gameObject);
			return;
		}
		AdsManagerInstance = this;
		// The object is kept across scene loads so that the registered observer name and the
		// cloned ad objects stay valid.
		DontDestroyOnLoad(this.gameObject);

		//--------------------------------------
		// 表示用の bool array 設定
		//--------------------------------------
		bAwakeLastShowBanner = new bool[CArr_AdsBanner.Length];
		// Both arrays start all false. A slot that got no request before AdAwake is therefore
		// hidden when AdAwake replays these arrays.
		bAwakeLastShowIcon = new bool[CArr_AdsIcon.Length];
		#region "Ads Function"
		//--------------------------------------
		// Ads Gameobject 作成
		//--------------------------------------
		IMobileSdkAdsUnityPlugin.addObserver(this.gameObject.name);
		//--------------------------------------
		//ads の look 取得
		if(bAdsDebug){
			// GetComponent returns null when no AdsLook sits on this GameObject, and
			// testShowDispLog would then fail when it reads a flag.
			gcAdsLook = this.gameObject.GetComponent<AdsLook>();
		}
		//表示環境
		setDeviceInfo("Android");

		// ビルド環境別に Imobile ID 割り当て
		// Android
		ImMediaId = ImMediaId_Android;
		//--------------------------------------
		// APUnityPlugin で取得した firstInToday情報チェック
		//--------------------------------------
		bIsUnRead = APUnityPlugin.IsFirstTimeInToday();

		//--------------------------------------
		// FelloPush の初期化
		//--------------------------------------
		if(goFelloPush != null){
			// goTmp is only a scratch reference here. It is reused for every clone and cleared at
			// the end of Awake.
			goTmp = Instantiate(goFelloPush) as GameObject;
		}
		//--------------------------------------
		// Adfurikun の初期化
		//--------------------------------------
		if(goAdfuri != null){
			goTmp = Instantiate(goAdfuri) as GameObject;
			goTmp.name = "AdfurikunUtility";
		}
		//--------------------------------------
		// Banner 広告 Gameobject 作成
		//--------------------------------------
		if(0 < CArr_AdsBanner.Length){
			// A debug buffer is created for every slot, including slots without a prefab, so the
			// callbacks' debug writes by index always find an entry.
			CArr_AdsDebugBanner = new AdsDataClass.AdsDebugString[CArr_AdsBanner.Length];
			for(int iCount = 0; iCount < CArr_AdsBanner.Length; iCount++){
				CArr_AdsDebugBanner[iCount] = new AdsDataClass.AdsDebugString();

				// Every banner slot needs a prefab. AdAwake, ImPreparaMng and chkImScrutiny call
				// through gcAdsBanner for each slot without a null check.
				if(CArr_AdsBanner[iCount].goAdsBanner != null){
					// The index is written on the prefab's component before cloning. gcAdsBanner
					// is then pointed at the clone's component two steps later.
					CArr_AdsBanner[iCount].gcAdsBanner = CArr_AdsBanner[iCount].goAdsBanner.GetComponent<AdsManagerBanner>();
					CArr_AdsBanner[iCount].gcAdsBanner.C_AdsDataBanner.iNumber = iCount;

					// NAX_Mng_AdsBanner の Instance 作成
					goTmp = Instantiate(CArr_AdsBanner[iCount].goAdsBanner) as GameObject;
					// The clone takes the prefab's name instead of Unity's default "(Clone)"
					// suffix.
					goTmp.name = CArr_AdsBanner[iCount].goAdsBanner.name;
					
					// NAX_Mng_AdsBanner から AdsManagerBanner 取得
					CArr_AdsBanner[iCount].gcAdsBanner = goTmp.GetComponent<AdsManagerBanner>();
				}
			}
		}
		//--------------------------------------
		// Icon 広告 Gameobject 作成
		//--------------------------------------
		if(0 < CArr_AdsIcon.Length){
			CArr_AdsDebugIcon = new AdsDataClass.AdsDebugString[CArr_AdsIcon.Length];
			for(int iCount = 0; iCount < CArr_AdsIcon.Length; iCount++){
				CArr_AdsDebugIcon[iCount] = new AdsDataClass.AdsDebugString();
				
				if(CArr_AdsIcon[iCount].goAdsIcon != null){
					// Same order as the banner loop: the prefab's component gets the index, then
					// the prefab is cloned, renamed and its component stored. Every icon slot
					// needs a prefab for the same reasons.
					CArr_AdsIcon[iCount].gcAdsIcon = CArr_AdsIcon[iCount].goAdsIcon.GetComponent<AdsManagerIcon>();
					CArr_AdsIcon[iCount].gcAdsIcon.C_AdsDataIcon.iNumber = iCount;

					// NAX_Mng_AdsIcon の Instance 作成
					goTmp = Instantiate(CArr_AdsIcon[iCount].goAdsIcon) as GameObject;
					goTmp.name = CArr_AdsIcon[iCount].goAdsIcon.name;
					
					// NAX_Mng_AdsIcon から AdsManagerIcon 取得
					CArr_AdsIcon[iCount].gcAdsIcon = goTmp.GetComponent<AdsManagerIcon>();
				}
			}
		}
		//--------------------------------------
		// Interstitial 広告 Gameobject 作成
		//--------------------------------------
		if(C_AdsInters.goAdsInters != null){
			// NAX_Mng_AdsInters の Instance 作成
			goTmp = Instantiate(C_AdsInters.goAdsInters) as GameObject;
			// The clone takes the prefab's name, and its AdsManagerInters becomes the reference
			// used by later interstitial calls.
			goTmp.name = C_AdsInters.goAdsInters.name;
			
			// NAX_Mng_AdsInters から AdsManagerInters 取得
			C_AdsInters.gcAdsInters = goTmp.GetComponent<AdsManagerInters>();
		}
		//--------------------------------------
		// Wall 広告 Gameobject 作成
		//--------------------------------------
		if(C_AdsWall.goAdsWall != null){
			// NAX_Mng_AdsWall の Instance 作成
			goTmp = Instantiate(C_AdsWall.goAdsWall) as GameObject;
			goTmp.name = C_AdsWall.goAdsWall.name;
			
			// NAX_Mng_AdsWall から AdsManagerWall 取得
			C_AdsWall.gcAdsWall = goTmp.GetComponent<AdsManagerWall>();
		}
		#endregion
		//--------------------------------------
		// 処理が早いなら即初期化。通信が必要なら WWW 通信してから初期化
		//--------------------------------------
		if(!C_AdsWWWInfo.bUseWWW){
			//Debug用最低限核だけ残す
			if(bAdsDebug){
				// This note is appended, so it builds up in the WWW debug buffer until
				// testShowDispLog handles "WWWClear".
				C_AdsDebugWWW.strEtc += "WWW Off\n";
			}
			
			AdAwake();
		}
		else{
			if(bAdsDebug){
				C_AdsDebugWWW.strEtc += "WWW On\n";
				// Debug runs request the Dev/ path and other runs the Pub/ path. The suffix is
				// appended to whatever URL the Inspector holds.
				C_AdsWWWInfo.URL += "Dev/";
			}
			else{
				C_AdsWWWInfo.URL += "Pub/";
			}
			
			// Only the Android version and setting values are copied for the request.
			C_AdsWWWInfo.Ver = C_AdsWWWInfo.Ver_Android;
			C_AdsWWWInfo.Setting = C_AdsWWWInfo.Setting_Android;
			
			// AdsWWW must sit on the same GameObject. On this branch AdAwake is not called here,
			// so the ad objects stay unstarted and ctrl requests keep being stored until AdAwake
			// runs.
			this.gameObject.GetComponent<AdsWWW>().WWWConnectStart();
		}

		// garbage collection
		goTmp = null;
	}
	
	// 既存環境調整
	//--------------------------------------
	// Start
	//--------------------------------------
	void Start() {
		APUnityPlugin.SendUUID();
	}
	//--------------------------------------
	// Awake 後の初期化ルーチン
	//--------------------------------------
	public void AdAwake() {
		//-----------------------
		// Ad class 起動
		//-----------------------
		if(0 < CArr_AdsBanner.Length){
			// Starts each slot in array order, and each slot must have received its gcAdsBanner in
			// Awake.
			for(int iCount = 0; iCount < CArr_AdsBanner.Length; iCount++){
				CArr_AdsBanner[iCount].gcAdsBanner.AwakeBanner();
			}
		}
		
		if(0 < CArr_AdsIcon.Length){
			for(int iCount = 0; iCount < CArr_AdsIcon.Length; iCount++){
				CArr_AdsIcon[iCount].gcAdsIcon.AwakeIcon();
			}
		}
		
		// The interstitial and wall starts are gated on the prefab field, the same way Awake
		// decided whether to create them.
		if(C_AdsInters.goAdsInters != null){
			C_AdsInters.gcAdsInters.AwakeInters();
		}
		
		if(C_AdsWall.goAdsWall != null){
			C_AdsWall.gcAdsWall.AwakeWall();
		}

		// Set before the replay below so that ctrlShowBanner and ctrlShowIcon take their live path
		// instead of writing the arrays again.
		bAdAwake = true;
		//-----------------------
		// 最終ラストフラグを後処理
		//-----------------------
		for(int iCount = 0; iCount < bAwakeLastShowBanner.Length; iCount++){
			// ctrlShowBanner expects a one-based target, hence iCount + 1. For example, element 0
			// holding true becomes ctrlShowBanner(1, true), which calls setDispersion on
			// CArr_AdsBanner[0].
			ctrlShowBanner((iCount + 1), bAwakeLastShowBanner[iCount]);
		}
		
		for(int iCount = 0; iCount < bAwakeLastShowIcon.Length; iCount++){
			// In pending mode ctrlShowIcon ignores these replays, so stored icon states are
			// dropped.
			ctrlShowIcon((iCount + 1), bAwakeLastShowIcon[iCount]);
		}
		
		// Starts the preparation chain with the first banner. Each later step needs another
		// ImPreparaMng call.
		ImPreparaMng("Banner");
	}
	//--------------------------------------
	// Ad class を順次指定
	//--------------------------------------
	public void ImPreparaMng(string strAdsType){
		// Each call prepares at most one object. It takes the next unprepared slot of the given
		// type, and when that type is used up it recurses to the next type in the order Banner,
		// Icon, Inters, Wall. When all types are done it calls Resources.UnloadUnusedAssets
		// instead. Example with two banners and no icons: call one prepares banner 0 and call two
		// prepares banner 1. Call three finds the banner counter at 2, falls to Icon with no
		// slots, and prepares the interstitial if its prefab exists. A string matching no case
		// does nothing.
		switch(strAdsType){
		case "Banner":
			if(iImPreparaEndNumBanner < CArr_AdsBanner.Length){
				if(bAdsDebug){
					C_AdsDebugCommonBanner.strEtc += "ImPreparaMng[Banner] " + iImPreparaEndNumBanner + " \n";
				}
				
				// The counter is raised before ImPrepara runs, so an ImPreparaMng call made from
				// inside ImPrepara already sees this slot as taken. The index used is therefore
				// the counter minus one.
				iImPreparaEndNumBanner ++;
				CArr_AdsBanner[iImPreparaEndNumBanner - 1].gcAdsBanner.ImPrepara();
			}
			else{
				ImPreparaMng("Icon");
			}
			break;
		case "Icon":
			if(iImPreparaEndNumIcon < CArr_AdsIcon.Length){
				if(bAdsDebug){
					C_AdsDebugCommonIcon.strEtc += "ImPreparaMng[Icon] " + iImPreparaEndNumIcon + " \n";
				}
				
				iImPreparaEndNumIcon ++;
				// Same counter-first order as the banner case. For example, with the counter at 0
				// it becomes 1 and CArr_AdsIcon[0] is prepared.
				CArr_AdsIcon[iImPreparaEndNumIcon - 1].gcAdsIcon.ImPrepara();
			}
			else{
				ImPreparaMng("Inters");
			}
			break;
		case "Inters":
			// The interstitial has a single slot, so its counter is compared with 1. A missing
			// prefab moves straight on to Wall.
			if(iImPreparaEndNumInters < 1 && C_AdsInters.goAdsInters != null){
				if(bAdsDebug){
					C_AdsDebugInters.strEtc += "ImPreparaMng[Inters] " + iImPreparaEndNumInters + " \n";
				}
				
				iImPreparaEndNumInters ++;
				C_AdsInters.gcAdsInters.ImPrepara();
			}
			else{
				ImPreparaMng("Wall");
			}
			break;
		case "Wall":
			// Same single-slot rule for the wall. After it is prepared, or when it has no prefab,
			// the chain ends in the else branch.
			if(iImPreparaEndNumWall < 1 && C_AdsWall.goAdsWall != null){
				if(bAdsDebug){
					C_AdsDebugWall.strEtc += "ImPreparaMng[Wall] " + iImPreparaEndNumWall + " \n";
				}
				
				iImPreparaEndNumWall ++;
				C_AdsWall.gcAdsWall.ImPrepara();
			}
			else{
				// Reached once every type is done, and on every later call, since the counters
				// never reset.
				Resources.UnloadUnusedAssets();
			}
			break;
		}
	}
	
	#region "表示制御系"
	//--------------------------------------
	// Banner 表示制御
	//--------------------------------------
	public void ctrlShowBanner(int iTarget, bool bShow){
		// iTarget is one-based. For example, ctrlShowBanner(2, false) hides CArr_AdsBanner[1]
		// after AdAwake, or stores false in bAwakeLastShowBanner[1] before it. Only the latest
		// request for each slot is kept until AdAwake.
		if(bAdAwake){
			//Awake終了後ならいつでもsetShow
			if(bShow){
				CArr_AdsBanner[iTarget - 1].gcAdsBanner.setDispersion();
			}
			else{
				CArr_AdsBanner[iTarget - 1].gcAdsBanner.setHide();
			}
		}
		else{
			bAwakeLastShowBanner[(iTarget - 1)] = bShow;
		}
	}
	//--------------------------------------
	// Icon 表示制御
	//--------------------------------------
	public void ctrlShowIcon(int iTarget, bool bShow){
		//ペンディング時のみ表示しない
		if(!bIsPendingMode){
		
			// Outside pending mode this follows the banner logic: after AdAwake a true value calls
			// setDispersion and false calls setHide, and before AdAwake the value is stored for
			// replay.
			if(bAdAwake){
				//Awake終了後ならいつでもsetShow
				if(bShow){
					CArr_AdsIcon[iTarget - 1].gcAdsIcon.setDispersion();
				}
				else{
					CArr_AdsIcon[iTarget - 1].gcAdsIcon.setHide();
				}
			}
			else{
				bAwakeLastShowIcon[(iTarget - 1)] = bShow;
			}
		}
	}
	//--------------------------------------
	// Interstitial 表示制御
	//--------------------------------------
	//ゲーム準備(Prepara)終了時(基本的にUnder11)用
	public void ctrlShowIntersU(bool bFrequency = true){
		// Does nothing before AdAwake or when there is no interstitial prefab. The frequency flag
		// and 999f are passed unchanged to setDispersion.
		if(bAdAwake && C_AdsInters.goAdsInters != null){
			C_AdsInters.gcAdsInters.setDispersion(bFrequency, 999f);
		}
	}
	//--------------------------------------
	// Wall 表示制御
	//--------------------------------------
	//ゲーム終了時別広告Ver WALL用
	public void ctrlShowIntersW(){
		if(bAdAwake && C_AdsInters.goAdsInters != null){
			// The language is read through the static instance rather than this object. For any
			// language other than Japanese it falls back to ctrlShowIntersU with the frequency
			// flag on, and for Japanese it calls setTimeLag.
			if(AdsManager.instance.C_AdsDeviceInfo.E_Language != AdsDataClass.enumLanguage.Japanese){
				ctrlShowIntersU();
			}
			else{
				C_AdsInters.gcAdsInters.setTimeLag();
			}
		}
	}
	
	public void ctrlShowWall(int iTarget){
		string strTargetAdn = null;
		// Returns before touching gcAdsWall when there is no wall prefab.
		if(C_AdsWall.goAdsWall == null){
			return;
		}
		// Maps the target's Android network enum to the name that setShow takes, with iTarget
		// one-based. An enum value with no case leaves strTargetAdn null, and then nothing is
		// shown.
		switch(C_AdsWall.gcAdsWall.C_AdsDataWall.CArr_AdsDataWallTarget[iTarget - 1].E_AdnWall_Android){
			case AdsDataClass.enumAdnWall_Android.AppliPromotion :
				strTargetAdn = "AppliPromotion";
				break;
			case AdsDataClass.enumAdnWall_Android.imobile :
				strTargetAdn = "imobile";
				break;
		}
		
		//モーダルウォール(上下関係なく表示される、表示中はクリック不能)
		if(strTargetAdn != null){
			C_AdsWall.gcAdsWall.setShow(strTargetAdn);
		}
		
	}
	#endregion
	//--------------------------------------
	// ImobileAdsSpot 起動時
	//--------------------------------------
	public void imobileSdkAdsSpotDidReady(string value){
		// chkImScrutiny returns a type and a zero-based index. When nothing matches it returns
		// "ERROR" and "9999", which no case handles, so the callback does nothing.
		string[] strArr_chkImScrutiny = chkImScrutiny(value);
		switch(strArr_chkImScrutiny[0]){
		case "Banner":
			if(bAdsDebug){
				// The slot's own entry is replaced, while the common buffer collects every ready
				// event.
				CArr_AdsDebugBanner[int.Parse(strArr_chkImScrutiny[1])].strImState = "Im Banner" + strArr_chkImScrutiny[1] + " Did Ready : " + value + "\n";
				C_AdsDebugCommonBanner.strImState += "Im Banner" + strArr_chkImScrutiny[1] + " Did Ready : " + value + "\n";
			}
			
			// A spot that reports ready before its first DidShow has set bImPrepara is hidden by
			// its control id. An id of 0 skips the hide.
			if(!CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.bImPrepara
			&& CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.iImCtrlId != 0){
				IMobileSdkAdsUnityPlugin.setVisibility(CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.iImCtrlId, false);
			}
			
			break;
		case "Icon":
			if(bAdsDebug){
				CArr_AdsDebugIcon[int.Parse(strArr_chkImScrutiny[1])].strImState = "Im Icon" + strArr_chkImScrutiny[1] + " Did Ready : " + value + "\n";
				C_AdsDebugCommonIcon.strImState += "Im Icon" + strArr_chkImScrutiny[1] + " Did Ready : " + value + "\n";
			}
			
			
			// Same rule as for banners: an icon spot not yet shown is hidden through its non-zero
			// control id.
			if(!CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.C_AdsDataIcon.bImPrepara
			&& CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.C_AdsDataIcon.iImCtrlId != 0){
				IMobileSdkAdsUnityPlugin.setVisibility(CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.C_AdsDataIcon.iImCtrlId, false);
			}
			
			break;
		case "Inters":
			if(bAdsDebug){
				C_AdsDebugInters.strImState = "Im Inters" + strArr_chkImScrutiny[1] + " Did Ready : " + value + "\n";
			}
			
			// Marks the interstitial as prepared on its first ready event, and later ready events
			// leave it unchanged.
			if(!C_AdsInters.gcAdsInters.C_AdsDataInters.bImPrepara){
				C_AdsInters.gcAdsInters.C_AdsDataInters.bImPrepara = true;
			}
			
			break;
		case "Wall":
			if(bAdsDebug){
				C_AdsDebugWall.strImState += "Im Wall Did Ready : " + value + "\n";
			}
			
			break;
		}
	}
	//--------------------------------------
	// ImobileAdsSpot 起動失敗
	//--------------------------------------
	public void imobileSdkAdsSpotDidFail(string value){
		string[] strArr_chkImScrutiny = chkImScrutiny(value);
		switch(strArr_chkImScrutiny[0]){
		case "Banner":
			if(bAdsDebug){
				CArr_AdsDebugBanner[int.Parse(strArr_chkImScrutiny[1])].strImState += "Banner" + strArr_chkImScrutiny[1] + " Did Fail : " + value + "\n";
			}
			
			// Failures count only after the slot has shown once. Each failure adds one to
			// iImShowMiss until it reaches 5, and the next failure after that sets bUseIm to false
			// and iRateIm to 0. For example, starting at 0, failures one to five raise the count
			// to 5 and the sixth disables the slot. In every case setDispersion is called again
			// for that slot.
			if(CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.bImPrepara){
				if(5 <= CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.iImShowMiss){
					CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.bUseIm = false;
					CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.iRateIm = 0;
				}
				else{
					CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.iImShowMiss ++;
				}
				CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.setDispersion();
			}
			
			
			break;
		case "Icon":
			if(bAdsDebug){
				CArr_AdsDebugIcon[int.Parse(strArr_chkImScrutiny[1])].strImState += "Icon" + strArr_chkImScrutiny[1] + " Did Fail : " + value + "\n";
			}
			
			// Icon, interstitial and wall failures only write debug text and change no ad state.
			break;
		case "Inters":
			if(bAdsDebug){
				C_AdsDebugInters.strImState += "Inters Did Fail : " + value + "\n";
			}
			
			break;
		case "Wall":
			if(bAdsDebug){
				C_AdsDebugWall.strImState += "Im Wall Did Fail : " + value + "\n";
			}
			
			break;
		}
	}
	//--------------------------------------
	// ImobileAdsSpot 表示時
	//--------------------------------------
	public void imobileSdkAdsSpotDidShow(string value){
		string[] strArr_chkImScrutiny = chkImScrutiny(value);

		switch(strArr_chkImScrutiny[0]){
		case "Banner":
			//最初の表示時
			if(!CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.bImPrepara){
				CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.bImPrepara = true;
				CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.setShow("imobile", false);
				
				if(bAdsDebug){
					CArr_AdsDebugBanner[int.Parse(strArr_chkImScrutiny[1])].strImState = "Banner" + strArr_chkImScrutiny[1] + " FirstShow :" + value + "\n";
				}
			}
			
			// This assignment overwrites the FirstShow text written just above, leaving only the
			// Did Show summary with both miss counts.
			if(bAdsDebug){
				CArr_AdsDebugBanner[int.Parse(strArr_chkImScrutiny[1])].strImState =
					"Banner" + strArr_chkImScrutiny[1] + " Did Show :" + value + "\n" +
					"PreparaMiss => " + CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.iImPreparaMiss + "\n" +
					"ShowMiss => " + CArr_AdsBanner[int.Parse(strArr_chkImScrutiny[1])].gcAdsBanner.C_AdsDataBanner.iImShowMiss + "\n";
			}
			
			break;
		case "Icon":
			//最初の表示時
			if(!CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.C_AdsDataIcon.bImPrepara){
				CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.C_AdsDataIcon.bImPrepara = true;
				CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.setShow("imobile", false);
				
				if(bAdsDebug){
					CArr_AdsDebugIcon[int.Parse(strArr_chkImScrutiny[1])].strImState = "Icon" + strArr_chkImScrutiny[1] + " FirstShow :" + value + "\n";
				}
			}
			
			if(bAdsDebug){
				CArr_AdsDebugIcon[int.Parse(strArr_chkImScrutiny[1])].strImState =
					"Icon" + strArr_chkImScrutiny[1] + " Did Show :" + value + "\n" +
					"PreparaMiss => " + CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.C_AdsDataIcon.iImPreparaMiss + "\n" +
					"ShowMiss => " + CArr_AdsIcon[int.Parse(strArr_chkImScrutiny[1])].gcAdsIcon.C_AdsDataIcon.iImShowMiss + "\n";
			}
			
			break;
		case "Inters":
			// Interstitial shows change no state here and only record both miss counts in debug
			// mode.
			if(bAdsDebug){
				C_AdsDebugInters.strImState = "Inters Did Show :" + value + "\n" +
					"PreparaMiss => " + C_AdsInters.gcAdsInters.C_AdsDataInters.iImPreparaMiss + "\n" +
					"ShowMiss => " + C_AdsInters.gcAdsInters.C_AdsDataInters.iImShowMiss + "\n";
			}
			
			break;
		case "Wall":
			if(bAdsDebug){
				C_AdsDebugWall.strImState += "Im Wall Did Show : " + value + "\n";
			}
			
			break;
		}
	}
	//--------------------------------------
	// ImobileAdsSpot Close 時
	//--------------------------------------
	public void imobileSdkAdsSpotDidClose(string value){
		// Close events change no ad state and only write debug text while bAdsDebug is on.
		string[] strArr_chkImScrutiny = chkImScrutiny(value);
		
		switch(strArr_chkImScrutiny[0]){
		case "Banner":
			if(bAdsDebug){
				CArr_AdsDebugBanner[int.Parse(strArr_chkImScrutiny[1])].strImState = "Banner" + strArr_chkImScrutiny[1] + " Did Close " + value + "\n";
			}
			
			break;
		case "Icon":
			if(bAdsDebug){
				CArr_AdsDebugIcon[int.Parse(strArr_chkImScrutiny[1])].strImState = "Icon" + strArr_chkImScrutiny[1] + " Did Close " + value + "\n";
			}
			
			break;
		case "Inters":
			if(bAdsDebug){
				C_AdsDebugInters.strImState = "Inters Did Close " + value + "\n";
			}
			
			break;
		case "Wall":
			if(bAdsDebug){
				C_AdsDebugWall.strImState += "Im Wall Did Close : " + value + "\n";
			}
			
			break;
		}
	}
	//--------------------------------------
	// ImobileAdsSpot 起動・表示時・Close 時
	//--------------------------------------
	private string[] chkImScrutiny(string value){
		// Finds the slot a callback string belongs to by searching it for each slot's ImSpotId:
		// banners first, then icons, then the interstitial, then the wall, stopping at the first
		// hit. Because of this order, when one spot id is contained in another, the earlier type
		// wins. For example, a value containing the second banner's spot id returns "Banner" and
		// "1". The interstitial and the wall always report index "0".
		string[] strArr_Return = new string[2]{"ERROR", "9999"};
		
		bool bIsChecking = false;
		
		//Banner
		if(!bIsChecking){
			// The loop reads gcAdsBanner for every slot, so a slot that was not cloned in Awake
			// would fail here on any callback.
			for(int iCount = 0; iCount < CArr_AdsBanner.Length; iCount++){
				if(0 <= value.IndexOf(CArr_AdsBanner[iCount].gcAdsBanner.C_AdsDataBanner.ImSpotId)){
					strArr_Return[0] = "Banner";
					strArr_Return[1] = iCount.ToString();
					bIsChecking = true;
					break;
				}
			}
		}
		//Icon
		if(!bIsChecking){
			for(int iCount = 0; iCount < CArr_AdsIcon.Length; iCount++){
				if(0 <= value.IndexOf(CArr_AdsIcon[iCount].gcAdsIcon.C_AdsDataIcon.ImSpotId)){
					strArr_Return[0] = "Icon";
					strArr_Return[1] = iCount.ToString();
					bIsChecking = true;
					break;
				}
			}
		}

		//Inters
		if(!bIsChecking && C_AdsInters.goAdsInters != null){
			// Checked only when the interstitial prefab exists, since gcAdsInters is assigned only
			// in that case.
			if(0 <= value.IndexOf(C_AdsInters.gcAdsInters.C_AdsDataInters.ImSpotId)){
					strArr_Return[0] = "Inters";
					strArr_Return[1] = "0";
					bIsChecking = true;
			}
		}
		
		//Wall
		if(!bIsChecking && C_AdsWall.goAdsWall != null){
			if(0 <= value.IndexOf(C_AdsWall.gcAdsWall.C_AdsDataWall.ImSpotId)){
					strArr_Return[0] = "Wall";
					strArr_Return[1] = "0";
					bIsChecking = true;
			}
		}

		return strArr_Return;
	}
	
	#region "main領域システム的設定"
	//--------------------------------------
	// 端末別変数設定
	//--------------------------------------
	private void setDeviceInfo(string strPF = null){
		//Language取得
		switch(Application.systemLanguage){
		// Maps the system language to enumLanguage, and ctrlShowIntersW later branches on the
		// Japanese value.
		case SystemLanguage.Japanese :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.Japanese;
			break;
		case SystemLanguage.English :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.English;
			break;
		case SystemLanguage.Chinese :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.Chinese;
			break;
		case SystemLanguage.Korean :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.Korean;
			break;
		case SystemLanguage.French :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.French;
			break;
		case SystemLanguage.German :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.German;
			break;
		case SystemLanguage.Italian :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.Italian;
			break;
		case SystemLanguage.Spanish :
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.Spanish;
			break;
		// Any language outside the eight listed cases is treated as English.
		default:
			C_AdsDeviceInfo.E_Language = AdsDataClass.enumLanguage.English;
			break;
		}
		
		//プラットフォーム別設定
		if (strPF == "Android") {
			// On Android, width and height in pixels are converted by getDensitySizePub. For
			// example, 1080 pixels at density 3.0 gives (int)(360 + 0.5) = 360.
			C_AdsDeviceInfo.iWDensity = getDensitySizePub(Screen.width);
			C_AdsDeviceInfo.iHDensity = getDensitySizePub(Screen.height);
			
			C_AdsDeviceInfo.fWDIP = getDIP(Screen.width);
			C_AdsDeviceInfo.fHDIP = getDIP(Screen.height);
			
			// fRatioCalc is set only when the converted width exceeds 320. For example, 360 gives
			// 360 / 320f = 1.125, and a width of 320 or less leaves the field unchanged.
			if(320 < C_AdsDeviceInfo.iWDensity){
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320f;
			}
		} else if (strPF == "iphone") {
			
			int iX = Screen.width;
			int iY = Screen.height;
			
			// Swaps the two sides so that iX is always the shorter one before the exact pixel
			// sizes are matched.
			if(iX > iY){
				int iXTemp = iX;
				iX = iY;
				iY = iXTemp;
			}
			
			if(iX == 320 && iY == 480){
				//3GS
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 480;
				
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320;
			}
			else if(iX == 640 && iY == 960){
				//iPhone4S
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 480;
				
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320;
			}
			else if(iX == 640 && iY == 1136){
				//iPhone5/5S
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 568;
				
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320;
			}
			else if(iX == 750 && iY == 1334){
				//iPhone6/6Plus中間
				//iPhone6設定
				C_AdsDeviceInfo.iWDensity = 375;
				C_AdsDeviceInfo.iHDensity = 667;
				
				// Both operands are integers, so the quotient is truncated. For example, 375 / 320
				// gives 1 rather than 1.171875.
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320;
			}
			else if(iX == 1080 && iY == 1920){
				C_AdsDeviceInfo.iWDensity = 414;
				C_AdsDeviceInfo.iHDensity = 736;
				
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320;
			}
			else{
				//For iPad
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 568;
				
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320;
			}
		}
	}
	//--------------------------------------
	// DensitySize を Android 端末から取得
	//--------------------------------------
	private static int getDensitySizePub(int size){
		// Reads DisplayMetrics.density for the current activity's default display through JNI,
		// then divides the pixel size by it and rounds half up. For example, 720 at density 2.0
		// gives (int)(360 + 0.5) = 360. The Java classes used here exist only in an Android
		// player.
		AndroidJavaObject dispMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass jcActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = jcActivity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager = context.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
		defaultDisplay.Call("getMetrics",dispMetrics);
		float density = dispMetrics.Get<float>("density");
		return (int)(size / density + 0.5f);
	}
	//--------------------------------------
	// DIP を Android 端末から取得
	//--------------------------------------
	private static float getDIP(int size){
		// Uses the same JNI lookup as getDensitySizePub but returns the density itself, so
		// setDeviceInfo stores the same value for fWDIP and fHDIP.
		AndroidJavaObject dispMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass jcActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = jcActivity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager = context.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
		defaultDisplay.Call("getMetrics",dispMetrics);
		float density = dispMetrics.Get<float>("density");
		return density;
	}
	#endregion
	#region "デバッグ用"
	public void testMoveScene(string[] strArrArg){
		// Loads the scene whose name is the first array element.
		Application.LoadLevel(strArrArg[0]);
	}
	
	public void testShowDispLog(string[] strArrArg){
		if(bAdsDebug){
			//--------------------------------------
			// DeviceInfo 表示切替
			//--------------------------------------
			if(strArrArg[0] == "DeviceInfo"){
				// Each recognised name in strArrArg[0] flips one AdsLook flag or resets one debug
				// buffer. The names are compared one after another, so an unknown name changes
				// nothing.
				if(gcAdsLook.m_IsDeviceInfo){
					gcAdsLook.m_IsDeviceInfo = false;
				}
				else{
					gcAdsLook.m_IsDeviceInfo = true;
				}
			}
			//--------------------------------------
			// WWW 表示切替
			//--------------------------------------
			if(strArrArg[0] == "WWW"){
				if(gcAdsLook.m_IsAdWWW){
					gcAdsLook.m_IsAdWWW = false;
				}
				else{
					gcAdsLook.m_IsAdWWW = true;
				}
			}
			//--------------------------------------
			// WWW 表示
			//--------------------------------------
			if(strArrArg[0] == "WWWClear"){
				// Empties only the WWW text. The notes Awake appended are lost once this runs.
				C_AdsDebugWWW.strEtc = string.Empty;
			}
			//--------------------------------------
			// Banner 表示切替
			//--------------------------------------
			if(strArrArg[0] == "Banner"){
				if(gcAdsLook.m_IsAdBanner){
					gcAdsLook.m_IsAdBanner = false;
				}
				else{
					gcAdsLook.m_IsAdBanner = true;
				}
			}
			//--------------------------------------
			// Banner状態クリア
			//--------------------------------------
			if(strArrArg[0] == "BannerClear0"){
				// The Clear names use fixed indices from 0 to 3, so the named slot must exist in
				// CArr_AdsDebugBanner.
				CArr_AdsDebugBanner[0] = new AdsDataClass.AdsDebugString();
			}
			if(strArrArg[0] == "BannerClear1"){
				CArr_AdsDebugBanner[1] = new AdsDataClass.AdsDebugString();
			}
			if(strArrArg[0] == "BannerClear2"){
				CArr_AdsDebugBanner[2] = new AdsDataClass.AdsDebugString();
			}
			if(strArrArg[0] == "BannerClear3"){
				CArr_AdsDebugBanner[3] = new AdsDataClass.AdsDebugString();
			}
			//--------------------------------------
			// Banner 表示切替
			//--------------------------------------
			if(strArrArg[0] == "Banner0"){
				// The detail toggles for banners 0 to 3 each flip their own fixed AdsLook flag,
				// whatever the number of banner slots.
				if(gcAdsLook.m_IsAdBannerDetail0){
					gcAdsLook.m_IsAdBannerDetail0 = false;
				}
				else{
					gcAdsLook.m_IsAdBannerDetail0 = true;
				}
			}
			if(strArrArg[0] == "Banner1"){
				if(gcAdsLook.m_IsAdBannerDetail1){
					gcAdsLook.m_IsAdBannerDetail1 = false;
				}
				else{
					gcAdsLook.m_IsAdBannerDetail1 = true;
				}
			}
			if(strArrArg[0] == "Banner2"){
				if(gcAdsLook.m_IsAdBannerDetail2){
					gcAdsLook.m_IsAdBannerDetail2 = false;
				}
				else{
					gcAdsLook.m_IsAdBannerDetail2 = true;
				}
			}
			if(strArrArg[0] == "Banner3"){
				if(gcAdsLook.m_IsAdBannerDetail3){
					gcAdsLook.m_IsAdBannerDetail3 = false;
				}
				else{
					gcAdsLook.m_IsAdBannerDetail3 = true;
				}
			}
			//--------------------------------------
			// Icon 表示切替
			//--------------------------------------
			if(strArrArg[0] == "Icon"){
				if(gcAdsLook.m_IsAdIcon){
					gcAdsLook.m_IsAdIcon = false;
				}
				else{
					gcAdsLook.m_IsAdIcon = true;
				}
			}
			//--------------------------------------
			// Icon状態クリア
			//--------------------------------------
			if(strArrArg[0] == "IconClear0"){
				// As with banners, the fixed index must exist in CArr_AdsDebugIcon.
				CArr_AdsDebugIcon[0] = new AdsDataClass.AdsDebugString();
			}
			if(strArrArg[0] == "IconClear1"){
				CArr_AdsDebugIcon[1] = new AdsDataClass.AdsDebugString();
			}
			if(strArrArg[0] == "IconClear2"){
				CArr_AdsDebugIcon[2] = new AdsDataClass.AdsDebugString();
			}
			if(strArrArg[0] == "IconClear3"){
				CArr_AdsDebugIcon[3] = new AdsDataClass.AdsDebugString();
			}
			//--------------------------------------
			// Icon 表示切替
			//--------------------------------------
			if(strArrArg[0] == "Icon0"){
				if(gcAdsLook.m_IsAdIconDetail0){
					gcAdsLook.m_IsAdIconDetail0 = false;
				}
				else{
					gcAdsLook.m_IsAdIconDetail0 = true;
				}
			}
			if(strArrArg[0] == "Icon1"){
				if(gcAdsLook.m_IsAdIconDetail1){
					gcAdsLook.m_IsAdIconDetail1 = false;
				}
				else{
					gcAdsLook.m_IsAdIconDetail1 = true;
				}
			}
			if(strArrArg[0] == "Icon2"){
				if(gcAdsLook.m_IsAdIconDetail2){
					gcAdsLook.m_IsAdIconDetail2 = false;
				}
				else{
					gcAdsLook.m_IsAdIconDetail2 = true;
				}
			}
			if(strArrArg[0] == "Icon3"){
				if(gcAdsLook.m_IsAdIconDetail3){
					gcAdsLook.m_IsAdIconDetail3 = false;
				}
				else{
					gcAdsLook.m_IsAdIconDetail3 = true;
				}
			}
			//--------------------------------------
			// Inters 表示切替
			//--------------------------------------
			if(strArrArg[0] == "Inters"){
				// Flips only the interstitial display flag. The wall name below flips its own flag
				// in the same way.
				if(gcAdsLook.m_IsAdInters){
					gcAdsLook.m_IsAdInters = false;
				}
				else{
					gcAdsLook.m_IsAdInters = true;
				}
			}
			//--------------------------------------
			// Wall 表示切替
			//--------------------------------------
			if(strArrArg[0] == "Wall"){
				if(gcAdsLook.m_IsAdWall){
					gcAdsLook.m_IsAdWall = false;
				}
				else{
					gcAdsLook.m_IsAdWall = true;
				}
			}
		}
	}
	
	// 各表示アド別の 表示制御
	//--------------------------------------
	// Banner 表示制御
	//--------------------------------------
	public void testCtrlBanner(string[] strArr){
		bool bShow = false;
		// Any first element other than exactly "Show" hides the banner. The slot in strArr[1] is
		// zero-based and converted to the one-based target, so {"Show", "0"} shows the first
		// banner.
		if(strArr[0] == "Show"){
			bShow = true;
		}
		
		ctrlShowBanner((int.Parse(strArr[1]) + 1), bShow);
	}
	//--------------------------------------
	// Icon 表示制御
	//--------------------------------------
	public void testCtrlIcon(string[] strArr){
		bool bShow = false;
		if(strArr[0] == "Show"){
			bShow = true;
		}

		// Same conversion as testCtrlBanner. For example, {"Hide", "2"} becomes ctrlShowIcon(3,
		// false), which acts on CArr_AdsIcon[2].
		ctrlShowIcon((int.Parse(strArr[1]) + 1), bShow);
	}
	//--------------------------------------
	// Interstitial 表示制御
	//--------------------------------------
	public void testIntersUFrequencyOn(){
		// Uses the default true frequency flag.
		ctrlShowIntersU();
	}
	
	public void testIntersUFrequencyOff(){
		// Passes false as the frequency flag.
		ctrlShowIntersU(false);
	}
	//--------------------------------------
	// Wall 表示制御
	//--------------------------------------
	public void testCtrlWall(string[] strArr){
		// Unlike testCtrlBanner and testCtrlIcon, strArr[0] goes through unchanged as the
		// one-based wall target, so "1" selects the first wall target.
		ctrlShowWall(int.Parse(strArr[0]));
	}
	
	public void testWallAdn(string[] strArr){
		if(C_AdsWall.goAdsWall != null){
			// Passes the network name straight to setShow, skipping the enum mapping used by
			// ctrlShowWall.
			C_AdsWall.gcAdsWall.setShow(strArr[0]);
		}
	}
	
	#endregion
}
