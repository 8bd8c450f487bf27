/*
 * Declares data containers for ads: per-format settings for banner, icon, interstitial and wall
 * ads with separate Android and iOS identifiers, hidden runtime fields such as counters and
 * current-network strings, plus debug text, device metrics, remote-config file names and the enums
 * they use. The outer MonoBehaviour has no members of its own, so other code reaches every type
 * through AdsDataClass. Each class sets its defaults in its constructor. When a
 * [System.Serializable] class is a field of a component, Unity saves it and Inspector edits
 * replace those defaults. [HideInInspector] fields are still saved but not shown.
 */
using UnityEngine ;

public class AdsDataClass : MonoBehaviour
{
	/// <summary>
	/// 実行中データ(広告デバッグ用)
	/// </summary>
	public class AdsDebugString
	{
		public string strNowAdn ;
		public string strImIdData ;
		public string strImState ;
		public string strNend ;
		public string strAdfuri ;
		public string strEtc ;
		/// <summary>
		/// Every field starts as string.Empty rather than null, so text built from them shows
		/// blanks before anything is written. This class is not marked Serializable, so Unity will
		/// not save it as part of a component.
		/// </summary>
		public AdsDebugString()
		{
			strNowAdn = string.Empty ;
			strImIdData = string.Empty ;
			strImState = string.Empty ;
			strNend = string.Empty ;
			strAdfuri = string.Empty ;
			strEtc = string.Empty ;
		}
	}

	/// <summary>
	/// WWW接続データ
	/// </summary>
	[System.Serializable]
	public class AdsWWWInfo
	{
		/// <summary>
		/// bUseWWW is off by default and fTimeOut defaults to 5.0.
		/// </summary>
		public bool bUseWWW ;
		public float fTimeOut ;
		public string URL ;
		/// <summary>
		/// The _Android and _iOS pairs below hold fixed file names. The constructor leaves Ver and
		/// Setting null, and nothing in this class copies a platform value into them.
		/// </summary>
		[HideInInspector] 	public string Ver_Android ;
		[HideInInspector] 	public string Ver_iOS ;
		[HideInInspector] 	public string Ver ;
		[HideInInspector] 	public string Setting_Android ;
		[HideInInspector] 	public string Setting_iOS ;
		[HideInInspector] 	public string Setting ;

		public AdsWWWInfo()
		{
			bUseWWW = false ;
			fTimeOut = 5.0f ;
			URL = "http://ads-config.example/app-dev/v5.0/" ;
			Ver_Android = "Android_Ver.txt" ;	// テキスト固定
			Ver_iOS = "iOS_Ver.txt" ;	// テキスト固定
			Ver = null ;
			Setting_Android = "Android_Setting.json";		// テキストのファイル名
			Setting_iOS = "iOS_Setting.json";		// テキストのファイル名
			Setting = null ;
		}
	}

	/// <summary>
	/// 端末情報
	/// </summary>
	public class AdsDeviceInfo
	{
		/// <summary>
		/// All density and DIP values start at zero.
		/// </summary>
		public int iWDensity ;
		public int iHDensity ;
		public float fWDIP ;
		public float fHDIP ;
		public float fRatioCalc ;

		/// <summary>
		/// The default is English rather than Unknown.
		/// </summary>
		public enumLanguage E_Language ;
		public AdsDeviceInfo()
		{
			iWDensity = 0 ;
			iHDensity = 0 ;
			fWDIP = 0.0f ;
			fHDIP = 0.0f ;
			fRatioCalc = 1.0f ;		// 計算結果を必ず格納するので・・・
			E_Language = enumLanguage.English ;
		}
	}

	[System.Serializable]
	public enum enumLanguage
	{
		/// <summary>
		/// Unity saves enum fields by their integer value, so Japanese is 0 and Unknown is 10.
		/// Inserting or reordering members changes what already-saved data means.
		/// </summary>
		Japanese,
		English,
		Chinese,
		Chinese_Simplified,
		Chinese_Traditional,
		Korean,
		French,
		German,
		Italian,
		Spanish,
		Unknown
	}

	/// <summary>
	/// Banner広告データ集
	/// </summary>
	[System.Serializable]
	public class AdsPropertyBanner
	{
		/// <summary>
		/// goAdsBanner is assigned in the Inspector. gcAdsBanner is a hidden component reference
		/// that the constructor leaves null.
		/// </summary>
		public GameObject goAdsBanner ;
		[HideInInspector] public AdsManagerBanner gcAdsBanner ;
		public AdsPropertyBanner()
		{
			goAdsBanner = null ;
			gcAdsBanner = null ;
		}
	}
	
	/// <summary>
	/// Icon広告データ集
	/// </summary>
	[System.Serializable]
	public class AdsPropertyIcon
	{
		/// <summary>
		/// Uses the same pairing as the banner set: a visible GameObject plus a hidden component
		/// reference, both null at construction. The interstitial and wall sets below follow this
		/// pattern too.
		/// </summary>
		public GameObject goAdsIcon ;
		[HideInInspector] public AdsManagerIcon gcAdsIcon ;
		public AdsPropertyIcon()
		{
			goAdsIcon = null ;
			gcAdsIcon = null ;
		}
	}

	/// <summary>
	/// Interstitial広告データ集
	/// </summary>
	[System.Serializable]
	public class AdsPropertyInters
	{
		public GameObject goAdsInters ;
		[HideInInspector] public AdsManagerInters gcAdsInters ;
		public AdsPropertyInters()
		{
			goAdsInters = null ;
			gcAdsInters = null ;
		}
	}
	
	/// <summary>
	/// Wall広告データ集
	/// </summary>
	[System.Serializable]
	public class AdsPropertyWall
	{
		public GameObject goAdsWall ;
		[HideInInspector] public AdsManagerWall gcAdsWall ;
		public AdsPropertyWall()
		{
			goAdsWall = null ;
			gcAdsWall = null ;
		}
	}
	
	/// <summary>
	/// Banner広告データ
	/// </summary>
	[System.Serializable]
	public class AdsDataBanner
	{
		/// <summary>
		/// This is a hidden index that starts at 0.
		/// </summary>
		[HideInInspector] 	public int iNumber ;
		public int iPinchNum ;
		/// <summary>
		/// The banner switch time defaults to 20.0, while AdsDataIcon defaults its own to 0.0.
		/// </summary>
		public float fSwitchTime ;
		/// <summary>
		/// The three per-network rates are Inspector values that default to zero. The matching
		/// hidden iDispNum counters also start at zero.
		/// </summary>
		public int iRateAdfuri ;
		public int iRateNend ;
		public int iRateIm ;
		[HideInInspector] 	public int iDispNumAdfuri ;
		[HideInInspector] 	public int iDispNumNend ;
		[HideInInspector] 	public int iDispNumIm ;
		/// <summary>
		/// The banner defaults to BOTTOM with no margins. AdsDataIcon defaults to TOP.
		/// </summary>
		public enumAdsPosH E_AdsPosH ;
		public int iMarginBottom ;
		public int iMarginTop ;

		/// <summary>
		/// All use flags start false.
		/// </summary>
		[HideInInspector]	public bool bUseAdfuri ;
		[HideInInspector]	public bool bUseNend ;
		[HideInInspector]	public bool bUseIm ;

		/// <summary>
		/// These start null, unlike AdsDebugString, whose strings start empty. Code comparing them
		/// must allow for null.
		/// </summary>
		[HideInInspector]	public string strNowAdn ;
		[HideInInspector]	public string strPrevAdn ;

		public string AdfuriAppId_Android ;
		public string AdfuriAppId_iOS ;
		/// <summary>
		/// Like the Nend and Im identifiers below, this platform-neutral copy is hidden and starts
		/// null beside its _Android and _iOS sources.
		/// </summary>
		[HideInInspector] public string AdfuriAppId ;

		public GameObject goNend ;
		public NendAdBanner gcNend ;
		public string NendApiKey_Android ;
		/// <summary>
		/// Nend spot IDs are int here and in AdsDataIcon but string in AdsDataInters, so values
		/// cannot move between those classes without conversion.
		/// </summary>
		public int NendSpotId_Android ;
		public string NendApiKey_iOS ;
		public int NendSpotId_iOS ;
		[HideInInspector]	public string NendApiKey ;
		[HideInInspector]	public int NendSpotId ;

		public string ImSpotId_Android ;
		public string ImSpotId_iOS ;
		[HideInInspector]	public string ImSpotId ;
		/// <summary>
		/// The preparation flag starts false, and the two miss counters and the control ID start at
		/// 0.
		/// </summary>
		[HideInInspector]	public bool bImPrepara ;
		[HideInInspector]	public int iImPreparaMiss ;
		[HideInInspector]	public int iImShowMiss ;
		[HideInInspector]	public int iImCtrlId ;


		public AdsDataBanner()
		{
			iNumber = 0 ;
			iPinchNum = 0 ;
			fSwitchTime = 20.0f ;
			iRateAdfuri = 0 ;
			iRateNend = 0 ;
			iRateIm = 0 ;
			iDispNumAdfuri = 0 ;
			iDispNumNend = 0 ;
			iDispNumIm = 0 ;
			E_AdsPosH = enumAdsPosH.BOTTOM ;
			iMarginBottom = 0 ;
			iMarginTop = 0 ;

			bUseAdfuri = false ;
			bUseNend = false ;
			bUseIm = false ;
		
			strNowAdn = null ;
			strPrevAdn = null ;

			AdfuriAppId_Android = null ;
			AdfuriAppId_iOS = null ;
			AdfuriAppId = null ;

			goNend = null ;
			gcNend = null ;
			NendApiKey_Android = null ;
			NendSpotId_Android = 0 ;
			NendApiKey_iOS = null ;
			NendSpotId_iOS = 0 ;
			NendApiKey = null ;
			NendSpotId = 0 ;

			ImSpotId_Android = null ;
			ImSpotId_iOS = null ;
			ImSpotId = null ;
			bImPrepara = false ;
			iImPreparaMiss = 0 ;
			iImShowMiss = 0 ;
			iImCtrlId = 0 ;
		}
	}
	
	/// <summary>
	/// Icon広告データ
	/// </summary>
	[System.Serializable]
	public class AdsDataIcon
	{
		[HideInInspector] public int iNumber ;
		/// <summary>
		/// The icon switch time defaults to 0.0, compared with 20.0 for banners.
		/// </summary>
		public float fSwitchTime ;
		public int iPinchNum ;
		public int iRateNend ;

		/// <summary>
		/// This class has Nend and Im rates only; it has no Adfuri rate.
		/// </summary>
		public int iRateIm ;
		[HideInInspector] 	public int iDispNumNend ;
		[HideInInspector]	public int iDispNumIm ;
		public enumAdsPosH E_AdsPosH ;
		public enumAdsPosW E_AdsPosW ;
		/// <summary>
		/// The icon count defaults to 0 and the icon size to 50.
		/// </summary>
		public int iIconNum ;
		public int iIconSize ;
		public int iMarginBottom ;
		public int iMarginTop ;
		public int iMarginLeft ;
		public int iMarginRight ;

		[HideInInspector] public bool bUseNend ;
		[HideInInspector] public bool bUseIm ;

		[HideInInspector]	public string strNowAdn ;
		[HideInInspector]	public string strPrevAdn ;

		public GameObject goNend ;
		public NendAdIcon gcNend ;
		public string NendApiKey_Android ;
		public int NendSpotId_Android ;
		public string NendApiKey_iOS ;
		public int NendSpotId_iOS ;
		[HideInInspector]	public string NendApiKey ;
		[HideInInspector]	public int NendSpotId ;

		public string ImSpotId_Android ;
		public string ImSpotId_iOS ;
		[HideInInspector]	public string ImSpotId ;
		/// <summary>
		/// This is hidden but saved. The constructor creates an instance, so a freshly constructed
		/// AdsDataIcon never holds null here.
		/// </summary>
		[HideInInspector]	public IMobileIconParams IMobileIconParams ;
		[HideInInspector]	public bool bImPrepara ;
		[HideInInspector]	public int iImPreparaMiss ;
		[HideInInspector]	public int iImShowMiss ;
		[HideInInspector]	public int iImCtrlId ;


		public AdsDataIcon()
		{
			iNumber = 0 ;
			fSwitchTime = 0.0f ;
			iPinchNum = 0 ;
			iRateNend = 0 ;
			iRateIm = 0 ;
			iDispNumNend = 0 ;
			iDispNumIm = 0 ;
			E_AdsPosH = enumAdsPosH.TOP ;
			E_AdsPosW = enumAdsPosW.CENTER ;
			iIconNum = 0 ;
			iIconSize = 50 ;
			iMarginBottom = 0 ;
			iMarginTop = 0 ;
			iMarginLeft = 0 ;
			iMarginRight = 0 ;

			bUseNend = false ;
			bUseIm = false ;

			strNowAdn = null ;
			strPrevAdn = null ;

			goNend = null ;
			gcNend = null ;
			NendApiKey_Android = null ;
			NendSpotId_Android = 0 ;
			NendApiKey_iOS = null ;
			NendSpotId_iOS = 0 ;
			NendApiKey = null ;
			NendSpotId = 0 ;

			ImSpotId_Android = null ;
			ImSpotId_iOS = null ;
			ImSpotId = null ;
			IMobileIconParams = new IMobileIconParams();
			bImPrepara = false ;
			iImPreparaMiss = 0 ;
			iImShowMiss = 0 ;
			iImCtrlId = 0 ;
		}
	}

	/// <summary>
	/// Interstitial広告制御データ
	/// </summary>
	[System.Serializable]
	public class AdsDataInters
	{
		/// <summary>
		/// Both sub-objects are created in the constructor, so a new AdsDataInters always has them.
		/// </summary>
		public AdsDataUInters C_AdsDataUInters ;
		public AdsDataWInters C_AdsDataWInters ;

		/// <summary>
		/// bOnDisp starts false, as do all five use flags.
		/// </summary>
		[HideInInspector] 	public bool bOnDisp ;
		[HideInInspector]	public bool bUseAdfuri ;
		[HideInInspector]	public bool bUseNend ;
		[HideInInspector]	public bool bUseIm ;
		[HideInInspector]	public bool bUseAid ;

		public GameObject goNend ;
		public NendAdInterstitial gcNend ;
		public string NendApiKey_Android ;
		public string NendSpotId_Android ;
		public string NendApiKey_iOS ;
		public string NendSpotId_iOS ;
		[HideInInspector]	public string NendApiKey ;
		[HideInInspector]	public string NendSpotId ;

		public string ImSpotId_Android ;
		public string ImSpotId_iOS ;
		[HideInInspector]	public string ImSpotId ;
		[HideInInspector]	public bool bImPrepara ;
		[HideInInspector]	public int iImPreparaMiss ;
		[HideInInspector]	public int iImShowMiss ;

		public GameObject goAid ;
		public string AidId_Android ;
		public string AidId_iOS ;
		/// <summary>
		/// Unlike the other platform-neutral IDs, AidId has no [HideInInspector], so it appears in
		/// the Inspector.
		/// </summary>
		public string AidId ;

		public AdsDataInters()
		{
			C_AdsDataUInters = new AdsDataUInters() ;
			C_AdsDataWInters = new AdsDataWInters() ;
			bOnDisp = false ;
			bUseAdfuri = false ;
			bUseNend = false ;
			bUseIm = false ;
			bUseAid = false ;

			goNend = null ;
			gcNend = null ;
			NendApiKey_Android = null ;
			NendSpotId_Android = null ;
			NendApiKey_iOS = null ;
			NendSpotId_iOS = null ;
			NendApiKey = null ;
			NendSpotId = null ;

			ImSpotId_Android = null ;
			ImSpotId_iOS = null ;
			ImSpotId = null ;
			bImPrepara = false ;
			iImPreparaMiss = 0 ;
			iImShowMiss = 0 ;

			goAid = null ;
			AidId_Android = null ;
			AidId_iOS = null ;
			AidId = null ;
		}

	}

	/// <summary>
	/// Interstitial広告の変数集
	/// </summary>
	[System.Serializable]
	public class AdsDataUInters
	{
		/// <summary>
		/// iFrequency is an Inspector value. iCountFrequency is its hidden counter, and both start
		/// at 0.
		/// </summary>
		public int iFrequency ;
		[HideInInspector]	public int iCountFrequency ;
		/// <summary>
		/// This defaults to 1.4, the same value AdsDataWInters uses for fInterval2.
		/// </summary>
		public float fInterval ;
		public int iRateAdfuri ;
		public int iRateNend ;
		public int iRateIm ;
		/// <summary>
		/// This class adds an Aid rate, and Aid has a matching display counter, unlike the banner
		/// set.
		/// </summary>
		public int iRateAid ;

		[HideInInspector]	public int iDispNumAdfuri ;
		[HideInInspector]	public int iDispNumNend ;
		[HideInInspector]	public int iDispNumIm ;
		[HideInInspector]	public int iDispNumAid ;

		public AdsDataUInters()
		{
			iFrequency = 0 ;
			iCountFrequency = 0 ;
			fInterval = 1.4f ;
			iRateAdfuri = 0 ;
			iRateNend = 0 ;
			iRateIm = 0 ;
			iRateAid = 0 ;

			iDispNumAdfuri = 0 ;
			iDispNumNend = 0 ;
			iDispNumIm = 0 ;
			iDispNumAid = 0 ;
		}
	}

	/// <summary>
	/// 広告担当
	/// </summary>
	[System.Serializable]
	public enum enumAdnWInters
	{
		/// <summary>
		/// Adfuri is 0, so any enumAdnWInters field left unassigned reads as Adfuri.
		/// </summary>
		Adfuri,
		imobile,
		Nend,
		Aid
	} ;

	/// <summary>
	/// Interstitial広告と後で差し替え広告のTime設定
	/// </summary>
	[System.Serializable]
	public class AdsDataWInters
	{
		/// <summary>
		/// Both frequencies default to 1, while their hidden counters start at 0.
		/// </summary>
		public int iFrequency ;
		public int iWFrequency ;
		[HideInInspector]	public int iCountFrequency ;
		[HideInInspector]	public int iCountWFrequency ;
		/// <summary>
		/// fInterval1 defaults to 0.0 and fInterval2 to 1.4.
		/// </summary>
		public float fInterval1 ;
		public float fInterval2 ;
		/// <summary>
		/// On both platforms the default is Adfuri for slot 1 and Aid for slot 2.
		/// </summary>
		public enumAdnWInters E_AdnWI_Android1 ;
		public enumAdnWInters E_AdnWI_Android2 ;
		public enumAdnWInters E_AdnWI_iOS1 ;
		public enumAdnWInters E_AdnWI_iOS2 ;
		/// <summary>
		/// The constructor does not assign these two fields, so they hold default(enumAdnWInters),
		/// which is Adfuri.
		/// </summary>
		[HideInInspector]	public enumAdnWInters E_AdnWI1 ;
		[HideInInspector]	public enumAdnWInters E_AdnWI2 ;
		public AdsDataWInters()
		{
			iFrequency = 1 ;
			iWFrequency = 1 ;
			iCountFrequency = 0 ;
			iCountWFrequency = 0 ;
			fInterval1 = 0.0f ;
			fInterval2 = 1.4f ;

			E_AdnWI_Android1 = enumAdnWInters.Adfuri ;
			E_AdnWI_Android2 = enumAdnWInters.Aid ;
			E_AdnWI_iOS1 = enumAdnWInters.Adfuri ;
			E_AdnWI_iOS2 = enumAdnWInters.Aid ;
		}
	}

	/// <summary>
	/// Wall広告データ
	/// </summary>
	[System.Serializable]
	public class AdsDataWall
	{
		/// <summary>
		/// The array starts empty rather than null, so a fresh instance has zero targets. Its
		/// length comes from the Inspector.
		/// </summary>
		public AdsDataWallTarget[] CArr_AdsDataWallTarget ;
		/// <summary>
		/// All three use flags start false.
		/// </summary>
		[HideInInspector]	public bool bUseAppliPromotion ;
		[HideInInspector]	public bool bUseIm ;
		[HideInInspector]	public bool bUseAdfuri ;

		public string ImSpotId_Android ;
		public string ImSpotId_iOS ;
		[HideInInspector]	public string ImSpotId ;
		[HideInInspector]	public bool bImPrepara ;
		[HideInInspector]	public int iImPreparaMiss ;
		[HideInInspector]	public int iImShowMiss ;

		/// <summary>
		/// The hidden platform-neutral key starts null, like the two platform keys.
		/// </summary>
		public string AppliPromotionApiKey_Android ;
		public string AppliPromotionApiKey_iOS ;
		[HideInInspector]	public string AppliPromotionApiKey ;

		public AdsDataWall()
		{
			CArr_AdsDataWallTarget = new AdsDataWallTarget[0] ;
			bUseAppliPromotion = false ;
			bUseIm = false ;
			bUseAdfuri = false ;

			ImSpotId_Android = null ;
			ImSpotId_iOS = null ;
			ImSpotId = null ;
			bImPrepara = false ;
			iImPreparaMiss = 0 ;
			iImShowMiss = 0 ;

			AppliPromotionApiKey_Android = null ;
			AppliPromotionApiKey_iOS = null;
			AppliPromotionApiKey = null ;
		}
	}

	/// <summary>
	/// Wall広告配列データ
	/// </summary>
	[System.Serializable]
	public class AdsDataWallTarget
	{
		/// <summary>
		/// Each entry names one network per platform, and both start as None.
		/// </summary>
		public enumAdnWall_Android E_AdnWall_Android ;
		public enumAdnWall_iOS E_AdnWall_iOS ;
		public AdsDataWallTarget()
		{
			E_AdnWall_Android = enumAdnWall_Android.None;
			E_AdnWall_iOS = enumAdnWall_iOS.None;
		}
	}
	
	/// <summary>
	/// Adn広告排出
	/// </summary>
	[System.Serializable]
	public enum enumAdnWall_Android
	{
		/// <summary>
		/// On Android, Adfuri is 3.
		/// </summary>
		None,
		AppliPromotion,
		imobile,
		Adfuri
	}
	
	/// <summary>
	/// Adn広告排出
	/// </summary>
	[System.Serializable]
	public enum enumAdnWall_iOS
	{
		None,
		AppliPromotion,
		imobile,
		/// <summary>
		/// Adcrops exists only on iOS, which shifts Adfuri to 4 here. The same numeric value
		/// therefore means a different network on each platform.
		/// </summary>
		Adcrops,
		Adfuri
	}
	
	/// <summary>
	/// バナーポジション上下
	/// </summary>
	[System.Serializable]
	public enum enumAdsPosH
	{
		/// <summary>
		/// BOTTOM is 0, the value of any unassigned enumAdsPosH field.
		/// </summary>
		BOTTOM,
		TOP
	}

	/// <summary>
	/// アイコンポジション上下
	/// </summary>
	[System.Serializable]
	public enum enumAdsPosW
	{
		/// <summary>
		/// CENTER is 0, which is also the value AdsDataIcon sets explicitly.
		/// </summary>
		CENTER,
		LEFT,
		RIGHT
	}
}
