/*
 * Fetches a version string and, when it differs from the saved one, a JSON settings file, both
 * from the URL held in AdsManager.instance. It applies the settings to the banner, icon,
 * interstitial and wall data, then starts the ads through AdsManager.instance.AdAwake.
 * WWWConnectStart races the fetch against a timeout coroutine: setAdAwake stops the timeout, and
 * the timeout stops the fetch, so the ads start once either way. Version and settings are cached
 * in PlayerPrefs, so an unchanged version reuses the saved settings without downloading them
 * again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 広告設定を WWW で取得して各広告に反映し、広告を起動する
/// </summary>
public class AdsWWW : MonoBehaviour {
	//------------------
	// 変数領域
	//------------------
	#region "WWW Property"
	private string strPPKeyVer = "AdsWWWVer";
	/// <summary>
	/// PlayerPrefs keys for the cached version string and the cached settings JSON.
	/// </summary>
	private string strPPKeySetting = "AdsWWWSetting";

	/// <summary>
	/// 設定ファイル(Setting)の中身
	/// </summary>
	[System.Serializable]
	public class AdsWWWSetting {
		/// <summary>
		/// Filled by JsonUtility, so these field names must match the JSON keys, and the classes
		/// need Serializable.
		/// </summary>
		public AdsWWWSettingRate[] CArr_Banner;
		public AdsWWWSettingRate[] CArr_Icon;
		public AdsDataClass.AdsDataUInters C_AdsDataUInters;
		public AdsDataClass.AdsDataWInters C_AdsDataWInters;
		public AdsDataClass.AdsDataWallTarget[] CArr_AdsDataWallTarget;
	}

	/// <summary>
	/// Banner・Icon 1 枠の比率と切替時間
	/// </summary>
	[System.Serializable]
	public class AdsWWWSettingRate {
		public float fSwitchTime;
		public int iRateAdfuri;
		public int iRateNend;
		public int iRateIm;
	}
	#endregion
	//------------------
	// 関数領域
	//------------------
	//--------------------------------------
	// WWW 通信開始(AdsManager.Awake から)
	//--------------------------------------
	/// <summary>
	/// 設定を取得してから広告を起動。失敗か fTimeOut 経過ならプレハブの設定のまま起動
	/// </summary>
	public void WWWConnectStart(){
		// Both are started by name so that StopCoroutine with the same strings can cancel them.
		StartCoroutine("scWWWConnect");
		StartCoroutine("scTimeOut");
	}
	//--------------------------------------
	// Ver を確認し、変わっていれば Setting を取得して保存
	//--------------------------------------
	IEnumerator scWWWConnect(){
		string strURL = AdsManager.instance.C_AdsWWWInfo.URL;

		setDebug("Ver Load : " + strURL + AdsManager.instance.C_AdsWWWInfo.Ver);
		WWW wwwVer = new WWW(strURL + AdsManager.instance.C_AdsWWWInfo.Ver);
		// A request error skips the settings entirely and starts the ads with their prefab values.
		yield return wwwVer;

		if(!string.IsNullOrEmpty(wwwVer.error)){
			setDebug("Ver Error : " + wwwVer.error);
			setAdAwake();
			yield break;
		}

		// Trimmed so that a trailing newline in the version file does not count as a change.
		string strVer = wwwVer.text.Trim();
		setDebug("Ver : " + strVer + " (Saved : " + PlayerPrefs.GetString(strPPKeyVer) + ")");

		//--------------------------------------
		// Ver が違えば Setting を取得し、反映できたら保存
		//--------------------------------------
		if(strVer != PlayerPrefs.GetString(strPPKeyVer)){
			setDebug("Setting Load : " + strURL + AdsManager.instance.C_AdsWWWInfo.Setting);
			WWW wwwSetting = new WWW(strURL + AdsManager.instance.C_AdsWWWInfo.Setting);
			yield return wwwSetting;

			if(!string.IsNullOrEmpty(wwwSetting.error)){
				setDebug("Setting Error : " + wwwSetting.error);
				setAdAwake();
				yield break;
			}

			// If setSetting throws on bad JSON, the coroutine ends here and nothing is saved, and
			// the timeout still starts the ads later.
			setSetting(wwwSetting.text);
			PlayerPrefs.SetString(strPPKeyVer, strVer);
			PlayerPrefs.SetString(strPPKeySetting, wwwSetting.text);
			PlayerPrefs.Save();
			setDebug("Setting Saved");
		}
		else{
			// Same version: the cached JSON is applied without a second request.
			setSetting(PlayerPrefs.GetString(strPPKeySetting));
		}
		setAdAwake();
	}
	//--------------------------------------
	// タイムアウト(ゲーム時間)
	//--------------------------------------
	IEnumerator scTimeOut(){
		// WaitForSeconds counts scaled game time, so the timeout advances with engine frames
		// rather than the wall clock.
		yield return new WaitForSeconds(AdsManager.instance.C_AdsWWWInfo.fTimeOut);

		setDebug("TimeOut");
		StopCoroutine("scWWWConnect");
		setAdAwake();
	}
	//--------------------------------------
	// 保存した Setting を各広告のデータに反映
	//--------------------------------------
	private void setSetting(string strSetting){
		AdsWWWSetting C_AdsWWWSetting = JsonUtility.FromJson<AdsWWWSetting>(strSetting);

		// Banner
		for(int iCount = 0; iCount < AdsManager.instance.CArr_AdsBanner.Length && iCount < C_AdsWWWSetting.CArr_Banner.Length; iCount++){
			// Stops at the shorter of the manager's slots and the setting's entries: with one
			// banner slot and three entries, only entry 0 is applied.
			AdsDataClass.AdsDataBanner C_AdsDataBanner = AdsManager.instance.CArr_AdsBanner[iCount].gcAdsBanner.C_AdsDataBanner;
			C_AdsDataBanner.fSwitchTime = C_AdsWWWSetting.CArr_Banner[iCount].fSwitchTime;
			C_AdsDataBanner.iRateAdfuri = C_AdsWWWSetting.CArr_Banner[iCount].iRateAdfuri;
			C_AdsDataBanner.iRateNend = C_AdsWWWSetting.CArr_Banner[iCount].iRateNend;
			C_AdsDataBanner.iRateIm = C_AdsWWWSetting.CArr_Banner[iCount].iRateIm;
		}
		// Icon
		for(int iCount = 0; iCount < AdsManager.instance.CArr_AdsIcon.Length && iCount < C_AdsWWWSetting.CArr_Icon.Length; iCount++){
			AdsDataClass.AdsDataIcon C_AdsDataIcon = AdsManager.instance.CArr_AdsIcon[iCount].gcAdsIcon.C_AdsDataIcon;
			C_AdsDataIcon.fSwitchTime = C_AdsWWWSetting.CArr_Icon[iCount].fSwitchTime;
			C_AdsDataIcon.iRateNend = C_AdsWWWSetting.CArr_Icon[iCount].iRateNend;
			C_AdsDataIcon.iRateIm = C_AdsWWWSetting.CArr_Icon[iCount].iRateIm;
		}
		// Interstitial
		if(AdsManager.instance.C_AdsInters.goAdsInters != null){
			// Interstitial and wall data are replaced as whole objects, and only when their prefab
			// is assigned.
			AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.C_AdsDataUInters = C_AdsWWWSetting.C_AdsDataUInters;
			AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.C_AdsDataWInters = C_AdsWWWSetting.C_AdsDataWInters;
		}
		// Wall
		if(AdsManager.instance.C_AdsWall.goAdsWall != null){
			AdsManager.instance.C_AdsWall.gcAdsWall.C_AdsDataWall.CArr_AdsDataWallTarget = C_AdsWWWSetting.CArr_AdsDataWallTarget;
		}

		setDebug("Setting Applied");
	}
	//--------------------------------------
	// 広告起動
	//--------------------------------------
	private void setAdAwake(){
		// Stopping the timeout here keeps it from calling AdAwake a second time after the fetch
		// has finished.
		StopCoroutine("scTimeOut");
		setDebug("AdAwake");
		AdsManager.instance.AdAwake();
	}
	#region "デバッグ用"
	private void setDebug(string strLog){
		// Log lines are appended only in debug mode, one per line.
		if(AdsManager.instance.bAdsDebug){
			AdsManager.instance.C_AdsDebugWWW.strEtc += strLog + "\n";
		}
	}
	#endregion
}
