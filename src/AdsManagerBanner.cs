/*
 * Runs one banner ad slot by picking one Adn at a time, weighted by its rate, and rotating among
 * them on a timer. AwakeBanner must run first: it copies the Android IDs, sets the bUse flags and
 * loads Nend. ImPrepara then registers and shows imobile and hands control back to
 * AdsManager.instance.ImPreparaMng. setDispersion draws an Adn, shows it and hides the previous
 * one, then starts scSwitch, which calls setDispersion again after fSwitchTime. All state lives in
 * C_AdsDataBanner, and debug text goes to the CArr_AdsDebugBanner entry at iNumber.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Banner 広告 1 枠の制御(Adn の抽選、表示切替)
/// </summary>
public class AdsManagerBanner : MonoBehaviour {
	//------------------
	// 変数領域
	//------------------
	#region "Banner Property"
	public AdsDataClass.AdsDataBanner C_AdsDataBanner = new AdsDataClass.AdsDataBanner();
	/// <summary>
	/// Scratch reference used only inside AwakeBanner and cleared at its end.
	/// </summary>
	private GameObject goTmp;
	/// <summary>
	/// Set only when an object named "AdfurikunUtility" exists. While it is null, Adfuri is never
	/// drawn and setShow skips it.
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
	/// Android 用の ID を割り当て、比率から使用する Adn を決める
	/// </summary>
	public void AwakeBanner(){
		// Android
		C_AdsDataBanner.AdfuriAppId = C_AdsDataBanner.AdfuriAppId_Android;
		C_AdsDataBanner.NendApiKey = C_AdsDataBanner.NendApiKey_Android;
		C_AdsDataBanner.NendSpotId = C_AdsDataBanner.NendSpotId_Android;
		C_AdsDataBanner.ImSpotId = C_AdsDataBanner.ImSpotId_Android;

		// 比率が 0 の Adn は使用しない(Adfurikun は AdsManager が AdfurikunUtility を作った時のみ)
		goTmp = GameObject.Find("AdfurikunUtility");
		if(goTmp != null){
			gcAdfuri = goTmp.GetComponent<AdfurikunUtility>();
		}
		// Adfuri needs both a positive rate and the found component. A rate of 5 with no
		// AdfurikunUtility object still leaves bUseAdfuri false.
		C_AdsDataBanner.bUseAdfuri = (0 < C_AdsDataBanner.iRateAdfuri && gcAdfuri != null);
		C_AdsDataBanner.bUseNend = (0 < C_AdsDataBanner.iRateNend);
		C_AdsDataBanner.bUseIm = (0 < C_AdsDataBanner.iRateIm);

		//--------------------------------------
		// Nend Gameobject 作成
		//--------------------------------------
		if(C_AdsDataBanner.bUseNend){
			// The clone is parented under this persistent object. Its name is reset to the
			// prefab's name, dropping Unity's "(Clone)" suffix.
			goTmp = Instantiate(C_AdsDataBanner.goNend) as GameObject;
			goTmp.name = C_AdsDataBanner.goNend.name;
			goTmp.transform.parent = this.transform;

			C_AdsDataBanner.gcNend = goTmp.GetComponent<NendAdBanner>();
			// Nend loads right away with the Android key and spot, long before any show or hide.
			C_AdsDataBanner.gcNend.Load(C_AdsDataBanner.NendApiKey, C_AdsDataBanner.NendSpotId);
		}

		// iNumber indexes the shared debug array, so it must lie within CArr_AdsDebugBanner's
		// bounds.
		if(AdsManager.instance.bAdsDebug){
			AdsManager.instance.CArr_AdsDebugBanner[C_AdsDataBanner.iNumber].strImIdData = "SpotId : " + C_AdsDataBanner.ImSpotId + "\n";
			AdsManager.instance.CArr_AdsDebugBanner[C_AdsDataBanner.iNumber].strNend = "ApiKey : " + C_AdsDataBanner.NendApiKey + "\n" + "SpotId : " + C_AdsDataBanner.NendSpotId + "\n";
			AdsManager.instance.CArr_AdsDebugBanner[C_AdsDataBanner.iNumber].strAdfuri = "AppId : " + C_AdsDataBanner.AdfuriAppId + "\n";
			setDebug();
		}

		// garbage collection
		goTmp = null;
	}
	//--------------------------------------
	// Imobile の準備
	//--------------------------------------
	/// <summary>
	/// Imobile を使用するなら Spot を登録・開始して表示(DidReady で非表示、初回 DidShow で準備完了)。
	/// その後、AdsManager で次の広告の準備へ
	/// </summary>
	public void ImPrepara(){
		if(C_AdsDataBanner.bUseIm){
			IMobileSdkAdsUnityPlugin.register(AdsManager.instance.ImPublisherId, AdsManager.instance.ImMediaId, C_AdsDataBanner.ImSpotId);
			IMobileSdkAdsUnityPlugin.start(C_AdsDataBanner.ImSpotId);
			// The control id from show is stored here. setShow treats 0 as "no imobile control",
			// so imobile visibility changes are ignored until this line has run.
			C_AdsDataBanner.iImCtrlId = IMobileSdkAdsUnityPlugin.show(C_AdsDataBanner.ImSpotId, getImLeft(), getImTop());

			if(AdsManager.instance.bAdsDebug){
				AdsManager.instance.CArr_AdsDebugBanner[C_AdsDataBanner.iNumber].strImIdData += "CtrlId : " + C_AdsDataBanner.iImCtrlId + "\n";
			}
		}

		// This call runs whether or not imobile is used, so preparation always moves on to the
		// next ad type.
		AdsManager.instance.ImPreparaMng("Banner");
	}
	#region "表示制御系"
	//--------------------------------------
	// 比率で Adn を抽選して表示
	//--------------------------------------
	/// <summary>
	/// 比率で Adn を抽選して表示し、前回の Adn を非表示。fSwitchTime 後に再抽選
	/// </summary>
	public void setDispersion(){
		// The current Adn is saved before the draw so it can be hidden afterwards.
		C_AdsDataBanner.strPrevAdn = C_AdsDataBanner.strNowAdn;
		C_AdsDataBanner.strNowAdn = getDispersionAdn();

		// A null draw, meaning nothing is available, matches no case, so no display counter moves.
		switch(C_AdsDataBanner.strNowAdn){
		case "imobile":
			C_AdsDataBanner.iDispNumIm ++;
			break;
		case "nend":
			C_AdsDataBanner.iDispNumNend ++;
			break;
		case "Adfuri":
			C_AdsDataBanner.iDispNumAdfuri ++;
			break;
		}

		// If the draw repeats the previous Adn, it is only shown again and never hidden. If the
		// draw is null, setShow(null, true) does nothing and the previous Adn is hidden.
		setShow(C_AdsDataBanner.strNowAdn, true);
		if(C_AdsDataBanner.strPrevAdn != C_AdsDataBanner.strNowAdn){
			setShow(C_AdsDataBanner.strPrevAdn, false);
		}

		if(AdsManager.instance.bAdsDebug){
			setDebug();
		}

		//--------------------------------------
		// 切替時間後に再抽選
		//--------------------------------------
		StopCoroutine("scSwitch");
		// A switch time of 0 or less leaves the drawn Adn showing with no further rotation.
		if(0f < C_AdsDataBanner.fSwitchTime){
			StartCoroutine("scSwitch");
		}
	}
	//--------------------------------------
	// 全 Adn を非表示
	//--------------------------------------
	public void setHide(){
		// Cancels the pending redraw, so scSwitch cannot show the banner again after it has been
		// hidden.
		StopCoroutine("scSwitch");

		setShow("imobile", false);
		setShow("nend", false);
		setShow("Adfuri", false);

		// With strNowAdn null, the next setDispersion's hide of the previous Adn does nothing.
		C_AdsDataBanner.strPrevAdn = C_AdsDataBanner.strNowAdn;
		C_AdsDataBanner.strNowAdn = null;

		if(AdsManager.instance.bAdsDebug){
			setDebug();
		}
	}
	//--------------------------------------
	// Adn 別の表示・非表示
	//--------------------------------------
	public void setShow(string strAdn, bool bShow){
		// Null and unknown names fall through. Each case also checks that its Adn was set up
		// before calling into it.
		switch(strAdn){
		case "imobile":
			if(C_AdsDataBanner.iImCtrlId != 0){
				IMobileSdkAdsUnityPlugin.setVisibility(C_AdsDataBanner.iImCtrlId, bShow);
			}
			break;
		case "nend":
			if(C_AdsDataBanner.gcNend != null){
				if(bShow){
					C_AdsDataBanner.gcNend.Show();
				}
				else{
					C_AdsDataBanner.gcNend.Hide();
				}
			}
			break;
		case "Adfuri":
			if(gcAdfuri != null){
				if(bShow){
					gcAdfuri.showBanner(C_AdsDataBanner.AdfuriAppId);
				}
				else{
					gcAdfuri.hideBanner();
				}
			}
			break;
		}
	}
	//--------------------------------------
	// 切替時間待ち
	//--------------------------------------
	IEnumerator scSwitch(){
		// setDispersion restarts this coroutine, so the slot keeps redrawing every fSwitchTime
		// seconds until setHide runs.
		yield return new WaitForSeconds(C_AdsDataBanner.fSwitchTime);
		setDispersion();
	}
	//--------------------------------------
	// 比率で Adn を抽選
	//--------------------------------------
	/// <summary>
	/// 使用できる Adn の中から比率で抽選(Imobile は準備完了後のみ)。無ければ null
	/// </summary>
	private string getDispersionAdn(){
		int iRateIm = 0;
		int iRateNend = 0;
		int iRateAdfuri = 0;

		// Until bImPrepara is true, imobile's weight is 0 and its share goes to the other Adns.
		if(C_AdsDataBanner.bUseIm && C_AdsDataBanner.bImPrepara){
			iRateIm = C_AdsDataBanner.iRateIm;
		}
		if(C_AdsDataBanner.bUseNend){
			iRateNend = C_AdsDataBanner.iRateNend;
		}
		if(C_AdsDataBanner.bUseAdfuri){
			iRateAdfuri = C_AdsDataBanner.iRateAdfuri;
		}

		// Each counted rate is positive, because every bUse flag needs a rate above 0, so a sum of
		// 0 means no Adn is available.
		if(iRateIm + iRateNend + iRateAdfuri <= 0){
			return null;
		}

		// Integer Random.Range excludes its upper bound. With Im 2, Nend 3 and Adfuri 5, it
		// returns 0 to 9: 0–1 gives imobile, 2–4 gives nend and 5–9 gives Adfuri.
		int iRandom = Random.Range(0, iRateIm + iRateNend + iRateAdfuri);
		if(iRandom < iRateIm){
			return "imobile";
		}
		if(iRandom < iRateIm + iRateNend){
			return "nend";
		}
		return "Adfuri";
	}
	//--------------------------------------
	// Imobile の表示位置(dp)
	//--------------------------------------
	private int getImLeft(){
		// 320 x 50 を中央に
		return (AdsManager.instance.C_AdsDeviceInfo.iWDensity - 320) / 2;
	}

	/// <summary>
	/// Centres a 320-wide banner. For example, a width of 360 gives (360 - 320) / 2 = 20.
	/// </summary>
	private int getImTop(){
		if(C_AdsDataBanner.E_AdsPosH == AdsDataClass.enumAdsPosH.TOP){
			return C_AdsDataBanner.iMarginTop;
		}
		// Any position other than TOP counts as bottom. Height 640 with a bottom margin of 0 gives
		// 640 - 50 - 0 = 590.
		return AdsManager.instance.C_AdsDeviceInfo.iHDensity - 50 - C_AdsDataBanner.iMarginBottom;
	}
	#endregion
	#region "デバッグ用"
	//--------------------------------------
	// 現在の Adn、比率、表示回数
	//--------------------------------------
	private void setDebug(){
		// Shows "None" when no Adn is currently displayed.
		AdsManager.instance.CArr_AdsDebugBanner[C_AdsDataBanner.iNumber].strNowAdn = "NowAdn : " + (C_AdsDataBanner.strNowAdn ?? "None") + "\n";
		AdsManager.instance.CArr_AdsDebugBanner[C_AdsDataBanner.iNumber].strEtc =
			"Rate Im " + C_AdsDataBanner.iRateIm + " / Nend " + C_AdsDataBanner.iRateNend + " / Adfuri " + C_AdsDataBanner.iRateAdfuri + "\n" +
			"DispNum Im " + C_AdsDataBanner.iDispNumIm + " / Nend " + C_AdsDataBanner.iDispNumNend + " / Adfuri " + C_AdsDataBanner.iDispNumAdfuri + "\n" +
			"SwitchTime " + C_AdsDataBanner.fSwitchTime + "\n";
	}
	#endregion
}
