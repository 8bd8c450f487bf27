/*
 * Runs one icon ad slot by drawing between imobile and Nend, weighted by their rates, and
 * redrawing on a timer. AwakeIcon must run first to copy the Android IDs, set the bUse flags and
 * load the Nend instance. ImPrepara sets the icon parameters, registers and shows imobile, then
 * returns control to AdsManager.instance.ImPreparaMng. setDispersion shows the drawn Adn, hides
 * the previous one and schedules scSwitch, which calls setDispersion again. All state is in
 * C_AdsDataIcon, and debug text goes to CArr_AdsDebugIcon at iNumber.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Icon 広告 1 枠の制御(Adn の抽選、表示切替)
/// </summary>
public class AdsManagerIcon : MonoBehaviour {
	//------------------
	// 変数領域
	//------------------
	#region "Icon Property"
	public AdsDataClass.AdsDataIcon C_AdsDataIcon = new AdsDataClass.AdsDataIcon();
	/// <summary>
	/// Scratch reference for the Nend clone, cleared when AwakeIcon ends.
	/// </summary>
	private GameObject goTmp;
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
	public void AwakeIcon(){
		// Android
		C_AdsDataIcon.NendApiKey = C_AdsDataIcon.NendApiKey_Android;
		C_AdsDataIcon.NendSpotId = C_AdsDataIcon.NendSpotId_Android;
		C_AdsDataIcon.ImSpotId = C_AdsDataIcon.ImSpotId_Android;

		// 比率が 0 の Adn は使用しない
		C_AdsDataIcon.bUseNend = (0 < C_AdsDataIcon.iRateNend);
		// Only positive rates enable an Adn. A rate of 0 or less keeps it out of both the draw and
		// the show calls.
		C_AdsDataIcon.bUseIm = (0 < C_AdsDataIcon.iRateIm);

		//--------------------------------------
		// Nend Gameobject 作成
		//--------------------------------------
		if(C_AdsDataIcon.bUseNend){
			// The clone takes the prefab's name without the "(Clone)" suffix and becomes a child
			// of this persistent object.
			goTmp = Instantiate(C_AdsDataIcon.goNend) as GameObject;
			goTmp.name = C_AdsDataIcon.goNend.name;
			goTmp.transform.parent = this.transform;

			C_AdsDataIcon.gcNend = goTmp.GetComponent<NendAdIcon>();
			C_AdsDataIcon.gcNend.Load(C_AdsDataIcon.NendApiKey, C_AdsDataIcon.NendSpotId);
		}

		// The Nend key and spot are written by setDebug, not here.
		if(AdsManager.instance.bAdsDebug){
			AdsManager.instance.CArr_AdsDebugIcon[C_AdsDataIcon.iNumber].strImIdData = "SpotId : " + C_AdsDataIcon.ImSpotId + "\n";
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
		if(C_AdsDataIcon.bUseIm){
			// show receives these parameters. getImLeft and getImTop use the same iIconNum and
			// iIconSize, so the computed position matches the drawn width.
			C_AdsDataIcon.IMobileIconParams.iconNumber = C_AdsDataIcon.iIconNum;
			C_AdsDataIcon.IMobileIconParams.iconSize = C_AdsDataIcon.iIconSize;

			IMobileSdkAdsUnityPlugin.register(AdsManager.instance.ImPublisherId, AdsManager.instance.ImMediaId, C_AdsDataIcon.ImSpotId);
			IMobileSdkAdsUnityPlugin.start(C_AdsDataIcon.ImSpotId);
			// The returned control id is kept. While it is 0, setShow ignores imobile.
			C_AdsDataIcon.iImCtrlId = IMobileSdkAdsUnityPlugin.show(C_AdsDataIcon.ImSpotId, getImLeft(), getImTop(), C_AdsDataIcon.IMobileIconParams);

			if(AdsManager.instance.bAdsDebug){
				AdsManager.instance.CArr_AdsDebugIcon[C_AdsDataIcon.iNumber].strImIdData += "CtrlId : " + C_AdsDataIcon.iImCtrlId + "\n";
			}
		}

		// Runs even when imobile is unused, so the preparation chain always continues.
		AdsManager.instance.ImPreparaMng("Icon");
	}
	#region "表示制御系"
	//--------------------------------------
	// 比率で Adn を抽選して表示
	//--------------------------------------
	/// <summary>
	/// 比率で Adn を抽選して表示し、前回の Adn を非表示。fSwitchTime 後に再抽選
	/// </summary>
	public void setDispersion(){
		C_AdsDataIcon.strPrevAdn = C_AdsDataIcon.strNowAdn;
		C_AdsDataIcon.strNowAdn = getDispersionAdn();

		// A null draw increments neither counter.
		switch(C_AdsDataIcon.strNowAdn){
		case "imobile":
			C_AdsDataIcon.iDispNumIm ++;
			break;
		case "nend":
			C_AdsDataIcon.iDispNumNend ++;
			break;
		}

		// A repeated Adn is shown without being hidden. A null draw shows nothing and hides the
		// previous Adn.
		setShow(C_AdsDataIcon.strNowAdn, true);
		if(C_AdsDataIcon.strPrevAdn != C_AdsDataIcon.strNowAdn){
			setShow(C_AdsDataIcon.strPrevAdn, false);
		}

		if(AdsManager.instance.bAdsDebug){
			setDebug();
		}

		//--------------------------------------
		// 切替時間後に再抽選(0 なら切り替えない)
		//--------------------------------------
		StopCoroutine("scSwitch");
		if(0f < C_AdsDataIcon.fSwitchTime){
			StartCoroutine("scSwitch");
		}
	}
	//--------------------------------------
	// 全 Adn を非表示
	//--------------------------------------
	public void setHide(){
		// Cancels any pending redraw so the icons stay hidden.
		StopCoroutine("scSwitch");

		setShow("imobile", false);
		setShow("nend", false);

		C_AdsDataIcon.strPrevAdn = C_AdsDataIcon.strNowAdn;
		// Clearing strNowAdn makes the next setDispersion's hide of the previous Adn a no-op.
		C_AdsDataIcon.strNowAdn = null;

		if(AdsManager.instance.bAdsDebug){
			setDebug();
		}
	}
	//--------------------------------------
	// Adn 別の表示・非表示
	//--------------------------------------
	public void setShow(string strAdn, bool bShow){
		// Null or unknown names do nothing. Each branch skips an Adn that was never set up.
		switch(strAdn){
		case "imobile":
			if(C_AdsDataIcon.iImCtrlId != 0){
				IMobileSdkAdsUnityPlugin.setVisibility(C_AdsDataIcon.iImCtrlId, bShow);
			}
			break;
		case "nend":
			if(C_AdsDataIcon.gcNend != null){
				if(bShow){
					C_AdsDataIcon.gcNend.Show();
				}
				else{
					C_AdsDataIcon.gcNend.Hide();
				}
			}
			break;
		}
	}
	//--------------------------------------
	// 切替時間待ち
	//--------------------------------------
	IEnumerator scSwitch(){
		// setDispersion restarts this wait, so redraws repeat every fSwitchTime seconds.
		yield return new WaitForSeconds(C_AdsDataIcon.fSwitchTime);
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

		// imobile has weight 0 until bImPrepara is true.
		if(C_AdsDataIcon.bUseIm && C_AdsDataIcon.bImPrepara){
			iRateIm = C_AdsDataIcon.iRateIm;
		}
		if(C_AdsDataIcon.bUseNend){
			iRateNend = C_AdsDataIcon.iRateNend;
		}

		if(iRateIm + iRateNend <= 0){
			return null;
		}

		// The upper bound is exclusive. With Im 1 and Nend 3, Random.Range(0, 4) returns 0 for
		// imobile and 1–3 for nend, a 25% imobile share.
		if(Random.Range(0, iRateIm + iRateNend) < iRateIm){
			return "imobile";
		}
		return "nend";
	}
	//--------------------------------------
	// Imobile の表示位置(dp)
	//--------------------------------------
	private int getImLeft(){
		// Total strip width. For example, 4 icons of 57 give 228.
		int iWidth = C_AdsDataIcon.iIconNum * C_AdsDataIcon.iIconSize;

		// With a width of 360 and a strip of 228: LEFT returns iMarginLeft, RIGHT with margin 10
		// returns 122, and any other value centres at 66.
		switch(C_AdsDataIcon.E_AdsPosW){
		case AdsDataClass.enumAdsPosW.LEFT:
			return C_AdsDataIcon.iMarginLeft;
		case AdsDataClass.enumAdsPosW.RIGHT:
			return AdsManager.instance.C_AdsDeviceInfo.iWDensity - iWidth - C_AdsDataIcon.iMarginRight;
		default:
			return (AdsManager.instance.C_AdsDeviceInfo.iWDensity - iWidth) / 2;
		}
	}

	private int getImTop(){
		if(C_AdsDataIcon.E_AdsPosH == AdsDataClass.enumAdsPosH.TOP){
			return C_AdsDataIcon.iMarginTop;
		}
		// Non-TOP means bottom. Height 640, icon size 57 and margin 0 give 583.
		return AdsManager.instance.C_AdsDeviceInfo.iHDensity - C_AdsDataIcon.iIconSize - C_AdsDataIcon.iMarginBottom;
	}
	#endregion
	#region "デバッグ用"
	//--------------------------------------
	// 現在の Adn、比率、表示回数
	//--------------------------------------
	private void setDebug(){
		// Shows "None" while nothing is displayed.
		AdsManager.instance.CArr_AdsDebugIcon[C_AdsDataIcon.iNumber].strNowAdn = "NowAdn : " + (C_AdsDataIcon.strNowAdn ?? "None") + "\n";
		AdsManager.instance.CArr_AdsDebugIcon[C_AdsDataIcon.iNumber].strEtc =
			"Rate Im " + C_AdsDataIcon.iRateIm + " / Nend " + C_AdsDataIcon.iRateNend + "\n" +
			"DispNum Im " + C_AdsDataIcon.iDispNumIm + " / Nend " + C_AdsDataIcon.iDispNumNend + "\n" +
			"SwitchTime " + C_AdsDataIcon.fSwitchTime + "\n" +
			"Nend ApiKey " + C_AdsDataIcon.NendApiKey + " / SpotId " + C_AdsDataIcon.NendSpotId + "\n";
	}
	#endregion
}
