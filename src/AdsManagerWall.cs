/*
 * Shows offer-wall ads through whichever Adns the target list names. AwakeWall copies the Android
 * IDs and turns on a bUse flag for each Adn listed in CArr_AdsDataWallTarget; Adfuri is turned on
 * only if the AdfurikunUtility object exists. ImPrepara registers imobile when it is used, then
 * returns control to AdsManager.instance.ImPreparaMng. setShow dispatches on the name it is given,
 * and the debug output records every call.
 */
using UnityEngine;

/// <summary>
/// Wall 広告の制御
/// </summary>
public class AdsManagerWall : MonoBehaviour {
	//------------------
	// 変数領域
	//------------------
	#region "Wall Property"
	public AdsDataClass.AdsDataWall C_AdsDataWall = new AdsDataClass.AdsDataWall();
	/// <summary>
	/// Set only when an object named "AdfurikunUtility" is found.
	/// </summary>
	private AdfurikunUtility gcAdfuri;
	#endregion
	//------------------
	// 関数領域
	//------------------
	//--------------------------------------
	// Awake
	//--------------------------------------
	void Awake(){
		// AdsManager と同じくシーン移動で破棄しない
		DontDestroyOnLoad(this.gameObject);
	}
	//--------------------------------------
	// AdsManager.AdAwake からの初期化
	//--------------------------------------
	/// <summary>
	/// Android 用の ID を割り当て、Wall の指定先から使用する Adn を決める
	/// </summary>
	public void AwakeWall(){
		// Android
		C_AdsDataWall.ImSpotId = C_AdsDataWall.ImSpotId_Android;
		C_AdsDataWall.AppliPromotionApiKey = C_AdsDataWall.AppliPromotionApiKey_Android;

		// 指定先の Adn を使用(Adfurikun は AdsManager が AdfurikunUtility を作った時のみ)
		GameObject goAdfuri = GameObject.Find("AdfurikunUtility");
		if(goAdfuri != null){
			gcAdfuri = goAdfuri.GetComponent<AdfurikunUtility>();
		}
		// All flags are cleared before the scan, so only Adns in the target list end up enabled. A
		// repeated target simply sets its flag again.
		C_AdsDataWall.bUseAppliPromotion = false;
		C_AdsDataWall.bUseIm = false;
		C_AdsDataWall.bUseAdfuri = false;
		for(int iCount = 0; iCount < C_AdsDataWall.CArr_AdsDataWallTarget.Length; iCount++){
			switch(C_AdsDataWall.CArr_AdsDataWallTarget[iCount].E_AdnWall_Android){
			case AdsDataClass.enumAdnWall_Android.AppliPromotion:
				C_AdsDataWall.bUseAppliPromotion = true;
				break;
			case AdsDataClass.enumAdnWall_Android.imobile:
				C_AdsDataWall.bUseIm = true;
				break;
			case AdsDataClass.enumAdnWall_Android.Adfuri:
				// Listing Adfuri still leaves it disabled when the component was not found.
				C_AdsDataWall.bUseAdfuri = (gcAdfuri != null);
				break;
			}
		}

		if(AdsManager.instance.bAdsDebug){
			AdsManager.instance.C_AdsDebugWall.strImIdData = "SpotId : " + C_AdsDataWall.ImSpotId + "\n";
			for(int iCount = 0; iCount < C_AdsDataWall.CArr_AdsDataWallTarget.Length; iCount++){
				AdsManager.instance.C_AdsDebugWall.strEtc += "Target" + (iCount + 1) + " : " + C_AdsDataWall.CArr_AdsDataWallTarget[iCount].E_AdnWall_Android + "\n";
			}
		}
	}
	//--------------------------------------
	// Imobile の準備
	//--------------------------------------
	/// <summary>
	/// Imobile を使用するなら Spot を登録・開始。その後、AdsManager で準備を終える
	/// </summary>
	public void ImPrepara(){
		if(C_AdsDataWall.bUseIm){
			IMobileSdkAdsUnityPlugin.register(AdsManager.instance.ImPublisherId, AdsManager.instance.ImMediaId, C_AdsDataWall.ImSpotId);
			IMobileSdkAdsUnityPlugin.start(C_AdsDataWall.ImSpotId);
		}

		// Called even when imobile is unused, so preparation always finishes.
		AdsManager.instance.ImPreparaMng("Wall");
	}
	//--------------------------------------
	// Adn 別の Wall 表示
	//--------------------------------------
	public void setShow(string strAdn){
		// Dispatches on the name alone. Of the three branches, only Adfuri is guarded, by gcAdfuri
		// being set.
		switch(strAdn){
		case "AppliPromotion":
			APUnityPlugin.ShowWall(C_AdsDataWall.AppliPromotionApiKey);
			break;
		case "imobile":
			IMobileSdkAdsUnityPlugin.show(C_AdsDataWall.ImSpotId);
			break;
		case "Adfuri":
			if(gcAdfuri != null){
				gcAdfuri.showWallAd();
			}
			break;
		}

		// The debug entry records the requested name, even one that matched no case.
		if(AdsManager.instance.bAdsDebug){
			AdsManager.instance.C_AdsDebugWall.strNowAdn = "NowAdn : " + strAdn + "\n";
			AdsManager.instance.C_AdsDebugWall.strEtc += "Show " + strAdn + "\n";
		}
	}
}
