/*
 * Shows full-screen interstitial ads through two paths, each scheduling a delayed show with
 * scShowInters. In the U path, setDispersion optionally skips calls by a frequency count, then
 * draws an Adn weighted by the U rates. In the W path, setTimeLag schedules two fixed Adns, each
 * on its own frequency counter and delay. AwakeInters must run first: it picks the Android IDs and
 * W selections, enables each Adn that has a U rate or a W selection, and loads Nend and Aid.
 * ImPrepara registers imobile and hands off to AdsManager.instance.ImPreparaMng. Counters and
 * flags live in C_AdsDataInters.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Interstitial 広告の制御(頻度、Adn の抽選、時間差表示)
/// </summary>
public class AdsManagerInters : MonoBehaviour {
	//------------------
	// 変数領域
	//------------------
	#region "Inters Property"
	public AdsDataClass.AdsDataInters C_AdsDataInters = new AdsDataClass.AdsDataInters();
	/// <summary>
	/// Scratch reference reused by getAdnInstance and cleared when AwakeInters ends.
	/// </summary>
	private GameObject goTmp;
	/// <summary>
	/// Non-null only when an "AdfurikunUtility" object exists. bUseAdfuri depends on it.
	/// </summary>
	private AdfurikunUtility gcAdfuri;
	/// <summary>
	/// Created in AwakeInters only when bUseAid is true.
	/// </summary>
	private AidInterstitial gcAid;

	/// <summary>
	/// 表示待ちの Interstitial
	/// </summary>
	private struct IntersWaitType {
		public string strAdn;
		public float fInterval;
	}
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
	/// Android 用の ID を割り当て、U の比率と W の指定から使用する Adn を決める
	/// </summary>
	public void AwakeInters(){
		// Android
		C_AdsDataInters.NendApiKey = C_AdsDataInters.NendApiKey_Android;
		C_AdsDataInters.NendSpotId = C_AdsDataInters.NendSpotId_Android;
		C_AdsDataInters.ImSpotId = C_AdsDataInters.ImSpotId_Android;
		C_AdsDataInters.AidId = C_AdsDataInters.AidId_Android;
		// The Android W selections are copied before the bUse flags below read them.
		C_AdsDataInters.C_AdsDataWInters.E_AdnWI1 = C_AdsDataInters.C_AdsDataWInters.E_AdnWI_Android1;
		C_AdsDataInters.C_AdsDataWInters.E_AdnWI2 = C_AdsDataInters.C_AdsDataWInters.E_AdnWI_Android2;

		// U の比率か W の指定にある Adn を使用(Adfurikun は AdsManager が AdfurikunUtility を作った時のみ)
		goTmp = GameObject.Find("AdfurikunUtility");
		if(goTmp != null){
			gcAdfuri = goTmp.GetComponent<AdfurikunUtility>();
		}
		// Adfuri needs the component plus either a U rate or a W selection. A W1 of Adfuri with no
		// AdfurikunUtility object leaves it disabled.
		C_AdsDataInters.bUseAdfuri = (gcAdfuri != null && (0 < C_AdsDataInters.C_AdsDataUInters.iRateAdfuri
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI1 == AdsDataClass.enumAdnWInters.Adfuri
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI2 == AdsDataClass.enumAdnWInters.Adfuri));
		C_AdsDataInters.bUseAid = (0 < C_AdsDataInters.C_AdsDataUInters.iRateAid
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI1 == AdsDataClass.enumAdnWInters.Aid
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI2 == AdsDataClass.enumAdnWInters.Aid);
		C_AdsDataInters.bUseNend = (0 < C_AdsDataInters.C_AdsDataUInters.iRateNend
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI1 == AdsDataClass.enumAdnWInters.Nend
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI2 == AdsDataClass.enumAdnWInters.Nend);
		C_AdsDataInters.bUseIm = (0 < C_AdsDataInters.C_AdsDataUInters.iRateIm
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI1 == AdsDataClass.enumAdnWInters.imobile
			|| C_AdsDataInters.C_AdsDataWInters.E_AdnWI2 == AdsDataClass.enumAdnWInters.imobile);

		//--------------------------------------
		// Nend・AID Gameobject 作成
		//--------------------------------------
		if(C_AdsDataInters.bUseNend){
			// getAdnInstance parents the clone here, and Load uses the Android key and spot.
			C_AdsDataInters.gcNend = getAdnInstance(C_AdsDataInters.goNend).GetComponent<NendAdInterstitial>();
			C_AdsDataInters.gcNend.Load(C_AdsDataInters.NendApiKey, C_AdsDataInters.NendSpotId);
		}
		if(C_AdsDataInters.bUseAid){
			gcAid = getAdnInstance(C_AdsDataInters.goAid).GetComponent<AidInterstitial>();
			gcAid.Load(C_AdsDataInters.AidId);
		}

		if(AdsManager.instance.bAdsDebug){
			AdsManager.instance.C_AdsDebugInters.strImIdData = "SpotId : " + C_AdsDataInters.ImSpotId + "\n";
			// Appended rather than replaced, so the debug text builds up into a running log.
			AdsManager.instance.C_AdsDebugInters.strEtc +=
				"Rate Im " + C_AdsDataInters.C_AdsDataUInters.iRateIm + " / Nend " + C_AdsDataInters.C_AdsDataUInters.iRateNend +
				" / Adfuri " + C_AdsDataInters.C_AdsDataUInters.iRateAdfuri + " / Aid " + C_AdsDataInters.C_AdsDataUInters.iRateAid + "\n" +
				"Frequency " + C_AdsDataInters.C_AdsDataUInters.iFrequency + " Interval " + C_AdsDataInters.C_AdsDataUInters.fInterval + "\n" +
				"W1 " + C_AdsDataInters.C_AdsDataWInters.E_AdnWI1 + " / W2 " + C_AdsDataInters.C_AdsDataWInters.E_AdnWI2 + "\n";
		}

		// garbage collection
		goTmp = null;
	}
	//--------------------------------------
	// Adn のプレハブを子として生成
	//--------------------------------------
	private GameObject getAdnInstance(GameObject goPrefab){
		// The clone is named after the prefab, without the "(Clone)" suffix, and becomes a child
		// of this persistent object.
		goTmp = Instantiate(goPrefab) as GameObject;
		goTmp.name = goPrefab.name;
		goTmp.transform.parent = this.transform;
		return goTmp;
	}
	//--------------------------------------
	// Imobile の準備
	//--------------------------------------
	/// <summary>
	/// Imobile を使用するなら Spot を登録・開始(DidReady で準備完了)。その後、AdsManager で次の広告の準備へ
	/// </summary>
	public void ImPrepara(){
		// Unlike banners, nothing is shown here. Display happens later through setShow.
		if(C_AdsDataInters.bUseIm){
			IMobileSdkAdsUnityPlugin.register(AdsManager.instance.ImPublisherId, AdsManager.instance.ImMediaId, C_AdsDataInters.ImSpotId);
			IMobileSdkAdsUnityPlugin.start(C_AdsDataInters.ImSpotId);
		}

		// Runs whether or not imobile is used, so preparation continues either way.
		AdsManager.instance.ImPreparaMng("Inters");
	}
	#region "表示制御系"
	//--------------------------------------
	// U の比率で Adn を抽選して表示
	//--------------------------------------
	/// <summary>
	/// bFrequency なら iFrequency 回に 1 回だけ表示。fInterval 秒後に表示(999f は U の fInterval)
	/// </summary>
	public void setDispersion(bool bFrequency, float fInterval){
		// 999f is the only value replaced by the U interval. Any other value, including 0, is used
		// as the delay.
		if(fInterval == 999f){
			fInterval = C_AdsDataInters.C_AdsDataUInters.fInterval;
		}

		//--------------------------------------
		// 頻度
		//--------------------------------------
		if(bFrequency){
			// With iFrequency 3, calls 1 and 2 count up to 1 and 2 and return. Call 3 reaches 3,
			// resets to 0 and shows, so one call in three shows. An iFrequency of 1 or less shows
			// every call.
			C_AdsDataInters.C_AdsDataUInters.iCountFrequency ++;
			if(C_AdsDataInters.C_AdsDataUInters.iCountFrequency < C_AdsDataInters.C_AdsDataUInters.iFrequency){
				if(AdsManager.instance.bAdsDebug){
					AdsManager.instance.C_AdsDebugInters.strEtc += "Frequency " + C_AdsDataInters.C_AdsDataUInters.iCountFrequency + "/" + C_AdsDataInters.C_AdsDataUInters.iFrequency + " Skip\n";
				}
				return;
			}
			C_AdsDataInters.C_AdsDataUInters.iCountFrequency = 0;
		}

		IntersWaitType S_IntersWait = new IntersWaitType();
		// A null draw is still scheduled. setShow then ignores it when the wait ends.
		S_IntersWait.strAdn = getDispersionAdn();
		S_IntersWait.fInterval = fInterval;

		switch(S_IntersWait.strAdn){
		case "imobile":
			C_AdsDataInters.C_AdsDataUInters.iDispNumIm ++;
			break;
		case "nend":
			C_AdsDataInters.C_AdsDataUInters.iDispNumNend ++;
			break;
		case "Adfuri":
			C_AdsDataInters.C_AdsDataUInters.iDispNumAdfuri ++;
			break;
		case "Aid":
			C_AdsDataInters.C_AdsDataUInters.iDispNumAid ++;
			break;
		}

		if(AdsManager.instance.bAdsDebug){
			AdsManager.instance.C_AdsDebugInters.strNowAdn = "NowAdn : " + (S_IntersWait.strAdn ?? "None") + "\n";
			AdsManager.instance.C_AdsDebugInters.strEtc += "U " + (S_IntersWait.strAdn ?? "None") + " after " + fInterval +
				" (DispNum Im " + C_AdsDataInters.C_AdsDataUInters.iDispNumIm + " / Nend " + C_AdsDataInters.C_AdsDataUInters.iDispNumNend +
				" / Adfuri " + C_AdsDataInters.C_AdsDataUInters.iDispNumAdfuri + " / Aid " + C_AdsDataInters.C_AdsDataUInters.iDispNumAid + ")\n";
		}

		// Nothing cancels earlier schedules, so several pending shows can overlap.
		StartCoroutine("scShowInters", S_IntersWait);
	}
	//--------------------------------------
	// W の設定で時間差表示
	//--------------------------------------
	/// <summary>
	/// E_AdnWI1 を fInterval1 後(iFrequency 回に 1 回)、E_AdnWI2 を fInterval2 後(iWFrequency 回に 1 回)に表示
	/// </summary>
	public void setTimeLag(){
		IntersWaitType S_IntersWait = new IntersWaitType();

		// W1 uses iFrequency and W2 uses iWFrequency, and the two counters run separately. With 2
		// and 3, W1 fires on calls 2, 4 and 6 and W2 on calls 3 and 6. On call 6 both are
		// scheduled.
		C_AdsDataInters.C_AdsDataWInters.iCountFrequency ++;
		if(C_AdsDataInters.C_AdsDataWInters.iFrequency <= C_AdsDataInters.C_AdsDataWInters.iCountFrequency){
			C_AdsDataInters.C_AdsDataWInters.iCountFrequency = 0;

			// null when the selected Adn is unavailable. The wait still runs, but nothing is
			// shown.
			S_IntersWait.strAdn = getAdnName(C_AdsDataInters.C_AdsDataWInters.E_AdnWI1);
			S_IntersWait.fInterval = C_AdsDataInters.C_AdsDataWInters.fInterval1;
			if(AdsManager.instance.bAdsDebug){
				AdsManager.instance.C_AdsDebugInters.strEtc += "W1 " + (S_IntersWait.strAdn ?? "None") + " after " + S_IntersWait.fInterval + "\n";
			}
			StartCoroutine("scShowInters", S_IntersWait);
		}

		C_AdsDataInters.C_AdsDataWInters.iCountWFrequency ++;
		if(C_AdsDataInters.C_AdsDataWInters.iWFrequency <= C_AdsDataInters.C_AdsDataWInters.iCountWFrequency){
			C_AdsDataInters.C_AdsDataWInters.iCountWFrequency = 0;

			S_IntersWait.strAdn = getAdnName(C_AdsDataInters.C_AdsDataWInters.E_AdnWI2);
			S_IntersWait.fInterval = C_AdsDataInters.C_AdsDataWInters.fInterval2;
			if(AdsManager.instance.bAdsDebug){
				AdsManager.instance.C_AdsDebugInters.strEtc += "W2 " + (S_IntersWait.strAdn ?? "None") + " after " + S_IntersWait.fInterval + "\n";
			}
			// The second schedule reuses the local safely, because the first call already boxed
			// its own copy.
			StartCoroutine("scShowInters", S_IntersWait);
		}
	}
	//--------------------------------------
	// 待ち時間後に表示
	//--------------------------------------
	IEnumerator scShowInters(IntersWaitType S_IntersWait){
		yield return new WaitForSeconds(S_IntersWait.fInterval);
		// The Adn was fixed when the show was scheduled, not when the wait ends.
		setShow(S_IntersWait.strAdn);
	}
	//--------------------------------------
	// Adn 別の表示
	//--------------------------------------
	private void setShow(string strAdn){
		// Null or unknown names do nothing.
		switch(strAdn){
		case "imobile":
			IMobileSdkAdsUnityPlugin.show(C_AdsDataInters.ImSpotId);
			break;
		case "nend":
			C_AdsDataInters.gcNend.Show();
			break;
		case "Adfuri":
			gcAdfuri.showIntersAd();
			break;
		case "Aid":
			gcAid.Show();
			break;
		}
	}
	//--------------------------------------
	// U の比率で Adn を抽選
	//--------------------------------------
	/// <summary>
	/// 使用できる Adn の中から U の比率で抽選(Imobile は準備完了後のみ)。無ければ null
	/// </summary>
	private string getDispersionAdn(){
		int iRateIm = 0;
		int iRateNend = 0;
		int iRateAdfuri = 0;
		int iRateAid = 0;

		// A flag can be true from a W selection alone while its U rate is 0, so that Adn adds no
		// weight to the draw.
		if(C_AdsDataInters.bUseIm && C_AdsDataInters.bImPrepara){
			iRateIm = C_AdsDataInters.C_AdsDataUInters.iRateIm;
		}
		if(C_AdsDataInters.bUseNend){
			iRateNend = C_AdsDataInters.C_AdsDataUInters.iRateNend;
		}
		if(C_AdsDataInters.bUseAdfuri){
			iRateAdfuri = C_AdsDataInters.C_AdsDataUInters.iRateAdfuri;
		}
		if(C_AdsDataInters.bUseAid){
			iRateAid = C_AdsDataInters.C_AdsDataUInters.iRateAid;
		}

		if(iRateIm + iRateNend + iRateAdfuri + iRateAid <= 0){
			return null;
		}

		// The upper bound is exclusive. With Im 1, Nend 1, Adfuri 2 and Aid 4, values 0 to 7 map
		// as 0 imobile, 1 nend, 2–3 Adfuri and 4–7 Aid.
		int iRandom = Random.Range(0, iRateIm + iRateNend + iRateAdfuri + iRateAid);
		if(iRandom < iRateIm){
			return "imobile";
		}
		if(iRandom < iRateIm + iRateNend){
			return "nend";
		}
		if(iRandom < iRateIm + iRateNend + iRateAdfuri){
			return "Adfuri";
		}
		return "Aid";
	}
	//--------------------------------------
	// W の Adn 名(使用できなければ null)
	//--------------------------------------
	private string getAdnName(AdsDataClass.enumAdnWInters E_AdnWI){
		switch(E_AdnWI){
		case AdsDataClass.enumAdnWInters.imobile:
			// A W imobile selection also waits for bImPrepara, like the U draw.
			if(C_AdsDataInters.bUseIm && C_AdsDataInters.bImPrepara){
				return "imobile";
			}
			break;
		case AdsDataClass.enumAdnWInters.Nend:
			if(C_AdsDataInters.bUseNend){
				return "nend";
			}
			break;
		case AdsDataClass.enumAdnWInters.Adfuri:
			if(C_AdsDataInters.bUseAdfuri){
				return "Adfuri";
			}
			break;
		case AdsDataClass.enumAdnWInters.Aid:
			if(C_AdsDataInters.bUseAid){
				return "Aid";
			}
			break;
		}
		return null;
	}
	#endregion
}
