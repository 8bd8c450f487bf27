/*
 * Runs the main game scene: it restores saved progress through gcPP (the PPMng component), spawns
 * food on a timer and for time spent away, raises the character's level with animations, opens the
 * header popups, and plays the ending and the full reset. gcPP both caches and saves values, and
 * most other state lives in inherited fields: the five panels, holder objects such as S_Header,
 * S_ObjChara and S_Ending, and the flags bEnding, bEndingEnd, bLvUp and bItemUseFlg. Start picks
 * one of three screens: the ending replay, the opening, or the game. Eating food calls addExp, a
 * level-up follows, and the step into iMaxLv - 1 leads to the ending, its epilogues, a last
 * level-up and a reset back to the opening. Timed steps run in coroutines started by name, and
 * goAllNoneActive is switched on during most of them and off when they finish.
 */
using UnityEngine;
using MyLibrary;
using MyDataType = MyLibrary.MyDataType;
using System.Collections;
using System.Collections.Generic;
using MyNgui;

/// <summary>
/// Fields used here but not declared here, such as the panels, the holder objects and the timers,
/// come from the base class GamePropertyMng.
/// </summary>
public class GameMng : GamePropertyMng {

    //----(Private変数)--------------------//
    private bool bLastSceneFlg;    // 最終エンディングの最終ねぎらい回収した場合にtrue

    /// <summary>
    /// Set to true by the ending-replay path in Start and by setLastLvUp, and set back to false
    /// when the game data is reset.
    /// </summary>
    private bool bEndNowFlg;    // エンディングで終わっていいですか？で遊ぶ選択時に立てるフラグ
    /// <summary>
    /// The AudioSource on "UI Root". Its volume is set to zero when the ending starts or is
    /// replayed, so that its sound does not play over the ending music.
    /// </summary>
    private AudioSource asUIRoot;
    // ホームボタン等からアプリを閉じて戻って来た場合に餌のオートポップを再度管理する為に使用している。
    private bool bPauseJudge;       // アプリを閉じているか(true：閉じている/false：開いている)という判断用のフラグ

    //----------------------------------------//

    //----初期化処理-------------------------//
    void Awake()
    {
        //たたき落としの判定用Wall
        goWallTop       =   GameObject.Find("WallTop");
        // Only the top and bottom walls are read in this class. Their local Y positions give the
        // vertical range in which food appears.
        goWallDown      =   GameObject.Find("WallDown");
        goWallRight     =   GameObject.Find("WallRight");
        goWallLeft      =   GameObject.Find("WallLeft");
    }

    void Start()
    {
        // Every later step depends on these references, so they are fetched first. gcPP loads the
        // audio setting before it is applied.
        goUIRoot = GameObject.Find("UI Root");
        gcApp = GetComponent<AppMng>();
        gcPP = GetComponent<PPMng>();
        gcPP.getPPAudioSetting();

        // Only the value 1 means sound on. setAudio switches between 1 and 2, and any other stored
        // value also mutes the game.
        if(gcPP.iAudioSetting == 1){
			UnityEngine.AudioListener.volume = 1f;
		}else{
			UnityEngine.AudioListener.volume = 0f;
		}

        //========================//
        // UIRootスケーリング処理 //
        //========================//
        gcNGUIScalable = goUIRoot.GetComponent<NGUIUtilScalableUIRoot>();

        //========================//
        // 保存領域からゲーム情報の取得 //
        //========================//
        gcPP.getPPNowLv();
        // These loads fill gcPP's cached fields (opening state, money, items, ending state, review
        // flag), which the branches below and setHeader read.
        gcPP.getPPOpeningState();
        gcPP.getPPHaveMoney();
        gcPP.getPPHaveItem();               // 所持アイテムの取得
        gcPP.getPPEndingState();
        gcPP.getPPReview();
        asUIRoot = goUIRoot.GetComponent<AudioSource>();

        //========================================================//
        // 終了時にエンディングのはじめから遊ぶを選択したかどうか //
        //========================================================//
        if (gcPP.strEndingState == "Start1" || gcPP.strEndingState == "Start2" || gcPP.strEndingState == "End1" || gcPP.strEndingState == "End2") {
            // A replay must not begin at the final level. The level is clamped to iMaxLv - 1 both
            // in the cache and in the "NowLv" key, so a saved level 12 with iMaxLv 12 becomes 11.
            if (iMaxLv <= gcPP.iNowlv) {
                gcPP.iNowlv = iMaxLv - 1;
                PlayerPrefs.SetInt("NowLv", iMaxLv - 1);
            }
            // This branch returns early: no food is restored and no banner call is made, because
            // setEndingReplay builds the ending screen in place of the game screen.
            asUIRoot.volume = 0f;
            bEndNowFlg = true;
            setFoodSpec();
            fFoodInterval = fFoodAppearTime;
            setCharaPosData();
            setEndingReplay();
            return;
        }

        // 以前から存在している餌の数(ゲーム画面の作成で出現する餌を含めない様、先に取得)
        int[] iArrFoodNumTmp = { 0, gcPP.getPPFoodAppearNum(1), gcPP.getPPFoodAppearNum(2), gcPP.getPPFoodAppearNum(3) };
        // The stored food counts were read on the line above, before this call. setGameDisplay can
        // call setAppearFood, which raises the stored counts itself, so reading them later would
        // count that food twice.
        if (gcPP.iOpeningState == 1) {
            // オープニング経験済の場合
            setGameDisplay();
        } else {
            // オープニング未経験の場合
            // UIを作った状態でオープニングを表示する。
            setOpeningDisplay();
        }

        //===========================================//
        // 以前から存在している餌を出現させる処理	 //
		//===========================================//
		int iFoodNumTmp =0;
		// Types 1 to 3 are rebuilt from the saved counts. Unlike setAppearFood, this loop does not
		// call setPPAddFoodAppearNum, because these items are already counted in storage.
		for(int i=1; i<=3; i++){
			iFoodNumTmp = iArrFoodNumTmp[i];
			if(0<iFoodNumTmp){
				for(int j=0; j<iFoodNumTmp; j++){
				    // iListFoodNum is a serial number for each food item, and setFoodEat finds
				    // items by it. When it reaches int.MaxValue it wraps to 1 instead of
				    // overflowing.
				    if (iListFoodNum < int.MaxValue) {
				        iListFoodNum++;
				    }else{
				        iListFoodNum = 1;
				    }
					MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, i, strGameResPath + "Food/Food" + i );
							
				    // Random.Range with int arguments excludes the upper bound, so X runs from
				    // -248 to 247.
				    float x = UnityEngine.Random.Range(-248,248);							// 出現場所：X座標
				    float y = UnityEngine.Random.Range(goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y);		// 出現場所：Y座標
				    MyMethod.setParrent( ref listFoodAppear, ref goPanel2, Vector3.one, new Vector3( x, y, 0 ), "Under" );
				}
			}
		}

		//===============================================================//
		// 時間経過で出現する餌を管理(経過時間÷出現時間) //
		//===============================================================//
		// 経過時間÷出現インターバル＝前回の餌出現時から出現した餌の数。
		// ゲームを開いていない間の経過時間を管理して、餌を出現させる。
		iFoodNumTmp =0;
        // Catch-up for time spent away. The saved value is DateTime ticks as a string, written by
        // setAppearFood. No catch-up runs when that value is missing or the level is at iMaxLv.
        string strLastFoodAppearTimeTmp = gcPP.getPPLastFoodAppearTime();
        if (strLastFoodAppearTimeTmp != null && strLastFoodAppearTimeTmp != string.Empty && gcPP.iNowlv < iMaxLv) {
            long ticks = System.Convert.ToInt64(strLastFoodAppearTimeTmp);
            long ticksTmp = System.DateTime.Now.Ticks;
            // Ticks are converted to whole seconds, then divided by the spawn interval with the
            // remainder truncated. For example, 150 s away with a 60 s interval gives 2 items.
            long tmp = (ticksTmp - ticks) / System.TimeSpan.TicksPerSecond;
            iFoodNumTmp = (int)(tmp / fFoodAppearTime);
            // The count is capped so the field does not go over iFoodMaxNum. The subtraction
            // leaves iFoodMaxNum - Count: with a max of 10, 7 items present and 5 due, 5 - (7 + 5
            // - 10) = 3. A negative result, which a clock set backwards produces, simply makes the
            // loop run zero times.
            if (iFoodMaxNum < iFoodNumTmp + listFoodAppear.Count) {
                iFoodNumTmp -= listFoodAppear.Count + iFoodNumTmp - iFoodMaxNum;
            } else if (iFoodNumTmp < 0) {
                iFoodNumTmp = 0;
            }
            // Each setAppearFood call saves the current time as the last spawn time. After the
            // catch-up, any leftover part of an interval is dropped: the 30 s left over in the 150
            // s example does not count toward the next spawn.
            for (int j = 0; j < iFoodNumTmp; j++) {
                setAppearFood(); 					// ごはん出現
            }
        }
        //------------------------------------------//

        AdsManager.instance.ctrlShowBanner(1, true);
    }

    /// <summary>
    /// Does the same time-away catch-up as Start, but on resume. bPauseJudge makes sure it runs
    /// only after a real pause, not on the resume call without an earlier pause.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause == true)
        {
            // サスペンド状態になった
            bPauseJudge = true;
        }
        else
        {
            // サスペンド状態から復帰した
            if (bPauseJudge == true)
            {
                // The flag is cleared before the catch-up runs, so one pause leads to only one
                // catch-up.
                bPauseJudge = false;

                //===============================================================//
                // 時間経過で出現する餌を管理(経過時間÷出現時間) //
                //===============================================================//
                // OnApplicationPauseがStartより先に呼ばれるケースがある為、参照を取り直す
                gcApp = GetComponent<AppMng>();
                // Both references are fetched again on each resume. This callback can arrive
                // before Start has set them.
                gcPP = GetComponent<PPMng>();

                // The same capping arithmetic as in Start applies here, measured against the food
                // already on screen.
                int iFoodNumTmp = 0;
                string strLastFoodAppearTimeTmp = gcPP.getPPLastFoodAppearTime();
                if (strLastFoodAppearTimeTmp != null && strLastFoodAppearTimeTmp != string.Empty && gcPP.iNowlv < iMaxLv) {
                    long ticks = System.Convert.ToInt64(strLastFoodAppearTimeTmp);
                    long ticksTmp = System.DateTime.Now.Ticks;
                    long tmp = (ticksTmp - ticks) / System.TimeSpan.TicksPerSecond;
                    iFoodNumTmp = (int)(tmp / fFoodAppearTime);
                    if (iFoodMaxNum < iFoodNumTmp + listFoodAppear.Count) {
                        iFoodNumTmp -= listFoodAppear.Count + iFoodNumTmp - iFoodMaxNum;
                    } else if (iFoodNumTmp < 0) {
                        iFoodNumTmp = 0;
                    }
                    for (int j = 0; j < iFoodNumTmp; j++) {
                        setAppearFood(); 					// ごはん出現
                    }
                }
                //------------------------------------------//
            }
        }
    }
    //-------------------------------------//

    //----Update処理-----------------------//
    /// <summary>
    /// Updates this instance.
    /// </summary>
    void Update()
    {
        //==========================//
        // アイテム使用時のタイマー //
        //==========================//
        if (bItemUseFlg)
        {
            // While an item is active, the elapsed time is saved every frame. setItemUseOnMidway
            // reads it back after a restart, so the effect resumes from where it stopped.
            fItemUseTimer += Time.deltaTime;
            if (fItemUseTimer <= fItemUseTime)
            {
                // The value stored is time already used, not time left, although the name says
                // rest time. fItemUseTimer is compared against fItemUseTime on this basis.
                gcPP.setPPItemRestTime(fItemUseTimer);
                fFoodInterval = fFoodAppearTimeItem;
            }
            else
            {
                // Runs on the first frame the timer goes past fItemUseTime. setItemUseEnd clears
                // bItemUseFlg, and from then on the else branch restores the normal interval.
                setItemUseEnd();
            }
        }
        else
        {
            // The interval is set again every frame, so any change to fFoodAppearTime or
            // fFoodAppearTimeItem takes effect right away.
            fFoodInterval = fFoodAppearTime;
        }

		//============================//
		// オープンニング完了＆            //
		// フィールド餌出現           //
		// 時間間隔で、最大数まで発生　//
		//============================//
		if (gcPP.iOpeningState == 1 && listFoodAppear.Count < iFoodMaxNum && !bLastSceneFlg) {
			// Timed spawning runs only after the opening, while the field holds fewer than
			// iFoodMaxNum items, and before the final true-ending scene.
			fFoodAppearTimer += Time.deltaTime;
			if (fFoodInterval <= fFoodAppearTimer) {
				// The timer goes back to zero instead of having the interval subtracted, so any
				// time past the interval is dropped. With a 5 s interval and a 5.02 s timer, the
				// 0.02 s is lost.
				fFoodAppearTimer = 0;
				setAppearFood();
			}
		} else {
			// Whenever spawning is blocked, the timer is held at zero, so a full interval passes
			// after it is unblocked before the next item appears.
			fFoodAppearTimer = 0f;
		}
	}
    //-------------------------------------//

    //----本処理(datereset)----------------//
    /// <summary>
    /// Dates the reset.
    /// </summary>
    void dateReset()
    {
        // A debug path: it calls gcApp.DebugSet and writes a log line.
        gcApp.DebugSet();

		UnityEngine.Debug.Log("All Clear!!!!!!!!");
   }

    /// <summary>
    /// Rebuilds the ending when the game starts with a saved "Start1", "Start2", "End1" or "End2"
    /// state. It skips the Yes/No question and goes straight to epilogue page 1.
    /// </summary>
    public void setEndingReplay()
    {
        // 終了時にエンディングのはじめから遊ぶを選択したかどうか（「ゲーム再開する場合に実行する」）
        bEnding = true;
        // It builds the same EndStart screen as scEndingStart, then takes the Yes, No and
        // question-text objects away again, leaving only Next and Reset in use.
        S_Ending.goObj = MyMethod.setInstantiate(strGameResPath + "Ending/EndStart");
        MyMethod.setParrent(ref S_Ending.goObj, ref goPanel5, Vector3.one, Vector3.zero, "Under");
        S_Ending.goObjYes = S_Ending.goObj.transform.FindChild("Yes").gameObject;
        S_Ending.goObjNo = S_Ending.goObj.transform.FindChild("No").gameObject;
        S_Ending.goObjNext = S_Ending.goObj.transform.FindChild("Next").gameObject;
        S_Ending.goObjReset = S_Ending.goObj.transform.FindChild("Reset").gameObject;
        S_Ending.goEndStartText = MyMethod.setInstantiate(strGameResPath + "Ending/EndStartText1");
        MyMethod.setParrent(ref S_Ending.goEndStartText, ref goPanel5, Vector3.one, Vector3.zero, "Under");

        goAllNoneActive.SetActive(true);
        // An "End" state is turned back into the matching "Start" state, so the saved state shows
        // an ending in progress until the last page is reached again.
        if (gcPP.strEndingState == "Start1" || gcPP.strEndingState == "End1") {
            iEndingType = 1;
            gcPP.setPPEndingState("Start1");
        } else if (gcPP.strEndingState == "Start2" || gcPP.strEndingState == "End2") {
            iEndingType = 2;
            gcPP.setPPEndingState("Start2");
        }
        // iEndingType 1 plays BGM3 and every other value plays BGM2. scEnding uses the same
        // pairing.
        if (iEndingType == 1) {	// Bad end
            setBgm("BGM3");
        } else {    // True end
            setBgm("BGM2");
        }
        S_Ending.goObjNo.GetComponent<TweenScale>().enabled = false;
        S_Ending.goObjYes.GetComponent<TweenScale>().enabled = false;
        if (S_Ending.goObjNo) {
            Destroy(S_Ending.goObjNo);
            S_Ending.goObjNo = null;
        }
        if (S_Ending.goObjYes) {
            Destroy(S_Ending.goObjYes);
            S_Ending.goObjYes = null;
        }
        if (S_Ending.goEndStartText) {
            Destroy(S_Ending.goEndStartText);
            S_Ending.goEndStartText = null;
        }
        // Assets released by the Destroy calls above are unloaded before epilogue 1 is built.
        Resources.UnloadUnusedAssets();
        S_Ending.goObjNext.SetActive(true);
        setEpilogue(1);
        goAllNoneActive.SetActive(false);
	}

    //==========//
	// BGMの処理
    //==========//
    // BGM生成処理
    // 使い方は、setBgm("setBgmから再生したい音楽名")
    // ここで渡した名前の音楽が再生される
    public void setBgm(string strBgmName = "") {
        // 最終BGM削除
        if (asBgm) {
            // The old AudioSource component is removed, not reused, and a new one is added on the
            // "BGM" object. Passing an empty name after a track has been playing only stops the
            // music, as scEndingStart does.
            Destroy(asBgm);
            asBgm = null;
            Resources.UnloadUnusedAssets();
            if (strBgmName == string.Empty) {
                return;
            }
        }
        // Each new track loops at volume 0.45, loaded from Resources/Sounds by its name.
        goTmp = GameObject.Find("BGM");
        asBgm = goTmp.AddComponent<AudioSource>();
        goTmp = null;
        asBgm.clip = Resources.Load("Sounds/" + strBgmName) as AudioClip;
        asBgm.loop = true;
        asBgm.volume = 0.45f;
        asBgm.Play();
    }
    //==========//
	// SEの処理
	//==========//
    public void setOneShot(string strSEName) {
        // Finished sources on the "Sound" object are removed before a new one is added, so only
        // sources that are still playing remain. This lets sound effects overlap without the
        // component count growing without limit.
        goTmp = GameObject.Find("Sound");
        AudioSource[] asTmp = goTmp.GetComponents<AudioSource>();
        for (int i = 0; i < asTmp.Length; i++) {
            if (!asTmp[i].isPlaying) {
                Destroy(asTmp[i]);
                asTmp[i] = null;
            }
        }
        // The unload runs after the finished sources are destroyed, so their clips can be freed.
        Resources.UnloadUnusedAssets();
        // asOneShot always points to the newest source only. Older sources that are still playing
        // are no longer referenced and are cleaned up by a later call.
        asOneShot = goTmp.AddComponent<AudioSource>();
        goTmp = null;
        asOneShot.clip = Resources.Load("Sounds/" + strSEName) as AudioClip;
        asOneShot.PlayOneShot(asOneShot.clip);
    }
	//=========//
	// 本処理
	//=========//

	public void setOpeningDisplay () {
		// Hides the ad icon and shows panels 3 and 4. It builds the opening background, page "OP1"
		// and the tap button, whose BtnMng and TweenScale scOpNext uses later.
		AdsManager.instance.ctrlShowIcon(1, false);
		goPanel3.SetActive( true );
		goPanel4.SetActive( true );
		setBgm("OP");
		goOPEDBg         = MyMethod.setInstantiate( strCommonResPath + "OPEDBg" ); 
		MyMethod.setParrent( ref goOPEDBg        , ref goPanel5, Vector3.one, Vector3.zero            , "Under");
		setObjOpening("1");
		goOPTap          = MyMethod.setInstantiate( strOpeningResPath + "OPTap" );
		MyMethod.setParrent( ref goOPTap         , ref goPanel5, Vector3.one, new Vector3(0,-438,0)   , "Under");
		bmOPTap		  	 = goOPTap.GetComponent<BtnMng>();
		twsOPTap	  	 = goOPTap.GetComponent<TweenScale>();
	}

	/// <summary>
	/// strNum picks the page prefab, so "2" loads "OP2". The page is placed on panel 5 with the
	/// other opening pieces.
	/// </summary>
	public void setObjOpening(string strNum) {
		goOpening        = MyMethod.setInstantiate( strOpeningResPath + "OP" + strNum );
		MyMethod.setParrent( ref goOpening      , ref goPanel5, Vector3.one, Vector3.zero        , "Under");
	}

	/// <summary>
	/// strArrArg[0] is the page to show next, taken from the tap button's BtnMng.
	/// </summary>
	public void setOpNext(string[] strArrArg) {
		goOPTap.GetComponent<AudioSource> ().PlayOneShot (goOPTap.GetComponent<AudioSource> ().clip);
		twsOPTap.ResetToBeginning();
		twsOPTap.Play();
		startFadeInOut();
		// Changes under the fade are delayed by 1.1 s. The same delay follows startFadeInOut
		// elsewhere in this class.
		StartCoroutine("scOpNext", strArrArg[0]);
	}

	/// <summary>
	/// After the current page is removed, the opening ends once the requested page number is
	/// greater than iOpeningNum. Otherwise that page is shown and the button's argument is raised
	/// by one.
	/// </summary>
	IEnumerator scOpNext(string strNextNum) {
		yield return new WaitForSeconds(1.1f);
		Destroy(goOpening);
		goOpening = null;
		// With iOpeningNum 3, taps pass "2", "3" and then "4". The last tap fails this test (3 < 4
		// is true), so the opening is torn down and the game screen is built.
		if(iOpeningNum < int.Parse(strNextNum)){
			Destroy(goOPEDBg);
			Destroy(goOPTap);
			goOPEDBg = null;
			goOPTap = null;
			bmOPTap = null;
			twsOPTap = null;
			Resources.UnloadUnusedAssets();
			setGameDisplay();
		} else {
			// For another page, the button is reset to scale 1 and its tween is stopped and
			// rewound, so the next tap can play it from the start.
			Resources.UnloadUnusedAssets();
			setObjOpening(strNextNum);
			// The button's own argument array is changed in place, so its next tap asks for the
			// following page.
			bmOPTap.strArrArg[0] = (int.Parse(strNextNum) + 1).ToString();
			MyMethod.setLocalScale(ref goOPTap, Vector3.one);
			twsOPTap.enabled = false;
			twsOPTap.ResetToBeginning();
		}
	}

	/// <summary>
	/// Builds the game screen from gcPP's cached values. It is reached from Start and from scOpNext
	/// at the end of the opening.
	/// </summary>
	public void setGameDisplay() {

        // Shows the ad icon again, which setOpeningDisplay hid.
        AdsManager.instance.ctrlShowIcon(1, true);

        setBgm ("BGM1");								// Openingから来るのでBGM再生
		// Saving the opening state here means later starts skip the opening, because Start checks
		// iOpeningState == 1.
		gcPP.setPPOpeningState();						// 「OpeningFin」保存データへ書き込み			
		setCharaPosData();								// キャラクターパラメーター取得		
		createBg();										// 各エデンの背景を作る	
		createChara();									// 各エデンの育成キャラを作る
		createTrump();									// トランプを作る	
		setHeader();									// ヘッダー（アイテム・ギャラリー・説明・設定・ステータス）				
		// The order matters: setHeader builds the status labels, then getNextLvExp and getPPExp
		// load the values that setExpGuage writes into them.
		getNextLvExp();									// 次レベルアップEXPの取得		
		gcPP.getPPExp();								// レベルアップEXPの取得		
		setExpGuage();									// 経験値の表示（相対値は以前からのゲージ式描画を継続、絶対値は現在EXPの数値と次レベルアップのEXP数値を表示）		
		setFoodSpec();									// 出現EXP・アイテムの効果の取得		
		fFoodInterval = fFoodAppearTime;				// 出現間隔をセット		
		setItemUseOnMidway();							// オープニングスキップ or ゲーム再開時用（アイテムが効果のある状態の場合用）、仕込み		
		// This treats the game as new when the level is 1, experience is 0 and no type-1 food is
		// stored. It then spawns 10 items, makes sure the player has at least one item and opens
		// Help.
		if (gcPP.iNowlv == 1 && gcPP.iNowExp == 0 && gcPP.getPPFoodAppearNum(1) <= 0) {
			// 前回のセーブしたままゲームが中断された場合の対応の為、エデンLVが１、経験値が０で、かつ、記録されている餌の数が０の場合を判定
	        for (int i = 0; i < 10; i++){
		        setAppearFood(); 						// 初期状態で餌を出現させる処理
	        }
		    if (gcPP.iHaveItem == 0){				// 念の為、所持アイテムが０で処理して来たらアイテムを１つ付与する。
		    	gcPP.setPPHaveItem(1);
		    }
            // openPopUp takes an argument array of the same shape that buttons pass. "Help" picks
            // the help popup.
            string[] strArrArg = { "Help" };
            openPopUp (strArrArg);
		}
	}

	/// <summary>
	/// 前回セーブ終了時点でアイテム使用中だった場合の対応作業
	/// 
	/// OpeningからGameDisplayの流れで必要な処理を仕込みした。
	/// 
	/// </summary>
	public void setItemUseOnMidway(){
		// A positive saved time means an item was still active when the game was last closed.
		fItemUseTimer = gcPP.getPPItemRestTime();
        if (0f < fItemUseTimer) {
            // The argument "0" tells setItemUse that this is a resume. It then neither uses up an
            // item nor closes the item popup.
            string[] strArrArg = { "0"};
            setItemUse (strArrArg);
		}
	}	
		
	public void setExpGuage() {
		// 現在の経験値／次レベルに必要な経験値の割合を、ゲージ式で表示する
        // 次のレベルがリリースされているか判断　2014/8/12修正
        if (gcPP.iNowlv + 1 <= iMaxLv) {
            // Shows "exp/need", for example "30/120".
            S_Header.S_Status.uilExpText.text = gcPP.iNowExp + "/" + iNeedExpNextLv;
            // The cast to float avoids integer division. 30 / 120 gives a fill of 0.25, where int
            // division would give 0.
            float fExpPercent = (float)gcPP.iNowExp / iNeedExpNextLv;
            S_Header.S_Status.uisExp.fillAmount = fExpPercent;
        } else {  // 最大レベルの場合
			// At the top level the label shows need/need and the gauge is full, whatever the
			// stored experience is.
			S_Header.S_Status.uilExpText.text = iNeedExpNextLv.ToString() + "/" + iNeedExpNextLv.ToString();
            S_Header.S_Status.uisExp.fillAmount = 1f;
        }
	}

	/// <summary>
	/// Header(Gallery, Item, Help, Setting)を生成
	/// [use]
	/// 	setHeader(void)
	/// </summary>
	public void setHeader() {
		
		// ヘッダー
		S_Header.goObj                  =   MyMethod.setInstantiate( strGameResPath + "Header" );
		// The header is built on panel 3 at y 395. Its buttons are found by their child names.
		MyMethod.setParrent( ref S_Header.goObj             , ref goPanel3, Vector3.one, new Vector3(0, 395,0) , "Top");

		// ヘッダー：アイテムボタン
		S_Header.S_Item.goObj           =   S_Header.goObj.transform.FindChild( "Item" ).gameObject;

		// ヘッダー：ギャラリーボタン
		S_Header.S_Gallery.goObj        =   S_Header.goObj.transform.FindChild( "Gallery" ).gameObject;

		// ヘッダー：ヘルプボタン
		S_Header.S_Help.goObj           =   S_Header.goObj.transform.FindChild( "Help" ).gameObject;

		// ヘッダー：設定ボタン
		S_Header.S_Setting.goObj        =   S_Header.goObj.transform.FindChild( "Setting" ).gameObject;

		// ヘッダー：ステータスボタン
		S_Header.S_Status.goObj         =   S_Header.goObj.transform.FindChild( "Status" ).gameObject;

		// ヘッダー…ボタンタップアニメ取得
		getHeaderBtnProperty( ref S_Header.S_Item );
		// Each header button's BtnMng and TweenScale are cached. scOpenPopUp plays this tween when
		// the button opens its popup.
		getHeaderBtnProperty( ref S_Header.S_Gallery );
		getHeaderBtnProperty( ref S_Header.S_Help );
		getHeaderBtnProperty( ref S_Header.S_Setting );

		// ヘッダー…ステータスのプロパティ・エデンの画像を取得
		getHeaderStatusProperty( ref S_Header.S_Status );
		// This must come after getHeaderStatusProperty, which sets uisLv.
		setStatusLvImg();

		// After the true ending the item button is kept disabled, so items can no longer be used.
		if(bEndingEnd){
			S_Header.S_Item.goObj.GetComponent<BoxCollider>().enabled = false;
		}
		// ヘッダーコンテンツ…広告ウォールボタン
		if(!AdsManager.instance.bIsPendingMode){
			// The ad-wall button is shown unless AdsManager is in pending mode.
			S_Header.goObj.transform.FindChild( "wallAd" ).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 各ヘッダーボタンのGameObject、BtnMng、TweenScaleを管理する
	/// </summary>
	/// <returns>各ヘッダーボタンのGameObject、BtnMng、TweenScale．</returns>
	public void getHeaderBtnProperty( ref MyDataType.ObjHeaderBtn S_HBtn ) {
		// Takes the holder by ref so that the caller's field receives the cached components.
		S_HBtn.bmObj    =   S_HBtn.goObj.GetComponent<BtnMng>();
		S_HBtn.twsObj   =   S_HBtn.goObj.GetComponent<TweenScale>();
	}

	/// <summary>
	/// ヘッダー:ステータス
	/// </summary>
	/// <returns>ヘッダー：ステータス</returns>
	public void getHeaderStatusProperty( ref MyDataType.ObjHeaderStatus S_HStatus ) {
		// Finds the status children "Exp", "ExpTxt", "Lv" and "MoneyTxt", caches their sprites and
		// labels, and writes the current money in one step.
		S_HStatus.goExp 	= S_HStatus.goObj.transform.FindChild( "Exp" ).gameObject;
		S_HStatus.goExpText = S_HStatus.goObj.transform.FindChild( "ExpTxt" ).gameObject;
		S_HStatus.goLv 		= S_HStatus.goObj.transform.FindChild( "Lv" ).gameObject;
		S_HStatus.goMoneyText= S_HStatus.goObj.transform.FindChild( "MoneyTxt" ).gameObject;
		S_HStatus.uisExp		= S_HStatus.goExp.GetComponent<UISprite>();
		S_HStatus.uilExpText	= S_HStatus.goExpText.GetComponent<UILabel>();
		S_HStatus.uisLv			= S_HStatus.goLv.GetComponent<UISprite>();
		S_HStatus.uilMoneyText	= S_HStatus.goMoneyText.GetComponent<UILabel>();
		// The money label starts with the cached amount. Later changes go through updateMoneytext.
		S_HStatus.uilMoneyText.text	= gcPP.iHaveMoney.ToString();
	}
	/// <summary>
	/// 保存してあるレベル情報をステータスのレベル画像に反映する
	/// </summary>
	public void setStatusLvImg() {
    	// The level is written with two digits, so level 3 selects the sprite "levelnumber03".
    	S_Header.S_Status.uisLv.spriteName = "levelnumber" + gcPP.iNowlv.ToString("00");
	}


	/// <summary>
	/// Saves the new total first, then refreshes the label from the saved value.
	/// </summary>
	public void updateHaveMoney(int iMoney) {
		gcPP.setPPHaveMoney (iMoney);

		updateMoneytext();
	}


	//---------------------------------------------
	// コインを取った時の音用メソッド
	//---------------------------------------------
	public void getCoinSound() {
		// Plays the "coin" sound and refreshes the label. It does not change the amount.
		setOneShot ("coin");

		// The label shows whatever gcPP.iHaveMoney already holds, so the amount must be updated
		// before this call.
		updateMoneytext ();
	}

	//---------------------------------------------
	// ユーザーに保存してある[お金]情報を更新する
	//---------------------------------------------
	public void updateMoneytext() {
		// The header must exist before this is called, because S_Header.S_Status.uilMoneyText is
		// read.
		S_Header.S_Status.uilMoneyText.text	= gcPP.iHaveMoney.ToString();
	}

	/// <summary>
	/// 各エデンの背景を作る
	/// [use]
	/// 	createBg()
	/// </summary>
	public void createBg() {
		// Any old background is destroyed and unloaded first, so a level-up swaps it instead of
		// stacking a second one.
		if (goBg) {
	        Destroy(goBg);
			goBg = null;
			Resources.UnloadUnusedAssets ();
		}
        // The prefab is chosen by level, for example "Bg/Bg4" at level 4.
        goBg = MyMethod.setInstantiate(strGameResPath + "Bg/Bg" + gcPP.iNowlv.ToString());
        MyMethod.setParrent(ref goBg, ref goPanel1, Vector3.one, Vector3.zero, "Under");
    }
    
    /// <summary>
    /// 各エデンの育成キャラを作る
    /// [use]
    /// 	createChara()
    /// </summary>
    public void createChara() {
		// When a character already exists, its holder is replaced with a new empty one and gcChara
		// is cleared before the prefab for the current level is loaded. No stale references
		// survive the swap.
		if (!S_ObjChara.goObj) {
		    S_ObjChara.goObj = MyMethod.setInstantiate(strGameResPath + "Chara/Chara" + gcPP.iNowlv.ToString());
		} else {
	        // The old character's holder fields point into the destroyed object, which is why the
	        // holder is reset on the following lines.
	        Destroy(S_ObjChara.goObj);
			S_ObjChara.goObj = null;
			S_ObjChara = new MyDataType.ObjCharaType();
			gcChara = null;
			Resources.UnloadUnusedAssets ();
		    // Both branches load the same "Chara/Chara{level}" prefab. They differ only in the
		    // cleanup done first.
		    S_ObjChara.goObj = MyMethod.setInstantiate(strGameResPath + "Chara/Chara" + gcPP.iNowlv.ToString());
		    
		}
        // The character sits on panel 2, the same panel as the food and coins.
        MyMethod.setParrent(ref S_ObjChara.goObj, ref goPanel2, Vector3.one, Vector3.zero, "Under");
        // gcChara is fetched again every time, so it always points to the character currently
        // shown.
        gcChara = S_ObjChara.goObj.GetComponent<CharaCtrl>();
    }


    /// <summary>
    /// Destroys the character and resets its holder. Unlike createChara, it does not clear gcChara.
    /// </summary>
    public void testDestroy() {
        Destroy(S_ObjChara.goObj);
		S_ObjChara.goObj = null;
		S_ObjChara = new MyDataType.ObjCharaType();
		Resources.UnloadUnusedAssets ();
    }


    /// <summary>
    /// Charaの各参照を作成する
    /// [use]
    ///     setCharaProperty( ref ObjCharaType S_ObjChara )
    /// </summary>
    public void setCharaProperty ( ref MyDataType.ObjCharaType S_ObjChara ) {
        // Fills a holder from its goObj, which must already be set. It finds the "ImgChara",
        // "ImgEat" and "ImgSerif" children and caches their tween, collider, sprite and animation
        // components.
        S_ObjChara.CharaScript            =   S_ObjChara.goObj.GetComponent<CharaCtrl>();
        S_ObjChara.twpObj                 =   S_ObjChara.goObj.GetComponent<TweenPosition>();
        S_ObjChara.goObjImgChara          =   S_ObjChara.goObj.transform.FindChild( "ImgChara" ).gameObject;
        S_ObjChara.bcObjImgChara          =   S_ObjChara.goObjImgChara.GetComponent<BoxCollider>();
        S_ObjChara.twpObjImgChara         =   S_ObjChara.goObjImgChara.GetComponent<TweenPosition>();
        S_ObjChara.uisObjImgChara         =   S_ObjChara.goObjImgChara.GetComponent<UISprite>();
        S_ObjChara.uisaObjImgChara        =   S_ObjChara.goObjImgChara.GetComponent<UISpriteAnimation>();
        S_ObjChara.goObjImgEat            =   S_ObjChara.goObj.transform.FindChild( "ImgEat" ).gameObject;
        S_ObjChara.goObjImgSerif          =   S_ObjChara.goObj.transform.FindChild( "ImgSerif" ).gameObject;
        S_ObjChara.uisObjImgSerif         =   S_ObjChara.goObjImgSerif.GetComponent<UISprite>();
    }

    /// <summary>
    /// トランプを作成する
    /// [use]
    /// </summary>
    public void createTrump() {
    }

    /// <summary>
    /// ごはんを出現させる
    /// [use]
    /// </summary>
    void setAppearFood() {
        // No food appears during the ending, not even from the time-away catch-up.
        if(bEnding){	// エンディング中は出現させない
            return;
        }

        // While an item is active, the item rates replace the normal ones for all three types.
        int iNRateTmp;
        int iRRateTmp;
        int iSRRateTmp;

        if (bItemUseFlg) {
            iNRateTmp = iFoodNRateItem;
            iRRateTmp = iFoodRRateItem;
            iSRRateTmp = iFoodSRRateItem;
        } else {
            iNRateTmp = iFoodNRate;
            iRRateTmp = iFoodRRate;
            iSRRateTmp = iFoodSRRate;
        }

        // 出現可能値を作る
        int iRateMaxTmp = iNRateTmp + iRRateTmp + iSRRateTmp;
        // A weighted roll from 1 to the rate total. With N 70, R 25 and SR 5, rolls 1–5 give type
        // 3, 6–30 give type 2 and 31–100 give type 1.
        int iRateRdm = UnityEngine.Random.Range(1, iRateMaxTmp + 1);
        
        // The item takes the next serial number, which wraps to 1 after int.MaxValue.
        if (iListFoodNum < int.MaxValue) {
            iListFoodNum++;
        }else{
            iListFoodNum = 1;
        }

		// Each branch adds one item to listFoodAppear and raises the saved count for its type,
		// which Start uses to rebuild the field.
		if (iRateRdm <= iSRRateTmp) {						// 可能値が「iSRRate以下」だった場合		
            MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, 3, strGameResPath + "Food/Food3");
			gcPP.setPPAddFoodAppearNum(3);
        } else {
        	// The upper bounds add up: type 2 covers the band just above the type-3 band.
        	if (iRateRdm <= iSRRateTmp + iRRateTmp) {
                MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, 2, strGameResPath + "Food/Food2");				
				gcPP.setPPAddFoodAppearNum(2);
            } else if (iRateRdm <= iRateMaxTmp) {
                MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, 1, strGameResPath + "Food/Food1");
				gcPP.setPPAddFoodAppearNum(1);
            }
        }

        // Placed at a random X from -248 to 247 and a random Y between the bottom and top walls.
        float x = UnityEngine.Random.Range(-248,248);							// 出現場所：X座標
        float y = UnityEngine.Random.Range(goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y);		// 出現場所：Y座標
         // The new item goes on panel 2 with the character.
         MyMethod.setParrent(ref listFoodAppear, ref goPanel2, Vector3.one, new Vector3(x, y, 0), "Under");

		// The spawn time is saved with every spawn, so time-away counting always starts from the
		// newest item.
		long ticks = System.DateTime.Now.Ticks;		// 現在時刻を保存
		gcPP.setPPLastFoodAppearTime(ticks.ToString()); 			// 餌の出現時点での時間で上書き。
    }
    /// <summary>
    /// エサをEatしたとき連番の指定したリストを接取した場合の処理を行う
    /// [use]
    /// </summary>
    public void setFoodEat(string[] strArrArg) {
        // strArrArg[0] is the food's serial number. getFoodTargetNum turns it into a list index,
        // and the particle appears at that item's position.
        generateParticle(listFoodAppear[MyMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(strArrArg[0]))].goObj);
        listFoodAppear[MyMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(strArrArg[0]))].goObj.SendMessage("setTapStart");
        // The same arguments go on to the character through SendMessage, so the character moves to
        // the food that was tapped.
        S_ObjChara.goObj.SendMessage("setFoodEatMove", strArrArg);
    }

    /// <summary>
    /// Spawns a copy of goTapParticle on panel 2 at the given object's local position.
    /// </summary>
    private void generateParticle(GameObject obj){
        var go = (GameObject)Instantiate(goTapParticle);
        MyMethod.setParrent (ref go, ref goPanel2, new Vector3(1f, 1f, 1f), obj.transform.localPosition, string.Empty);
        go.SetActive(true);
        var ps = go.GetComponent<ParticleSystem>();
        // Only looping particle systems get the auto-stop and auto-destruct components. Ones that
        // do not loop are left as they are.
        if (ps != null && ps.loop)
        {
            ps.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
            ps.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        }
    }

    /// <summary>
    /// お金を生成するよ
    /// [use]
    /// </summary>
    public void createMoney( int iFoodType, Vector3 v3Pos ) {
        // The position is kept in a shared field, which genCoin reads. Coins still pending from an
        // earlier call appear at the newest position.
        v3MoneyPos = v3Pos;
        string[] strArrArg = new string[2] ;
        // Food types 1, 2 and 3 give 1, 3 and 5 coins, spaced 0.1 s apart.
        switch( iFoodType ){
            case 1:
                strArrArg[0] = "1";     // 生成数
                strArrArg[1] = "0.1";   // 生成間隔
            break;
            case 2:
                strArrArg[0] = "3";
                strArrArg[1] = "0.1";
            break;
            case 3:
                strArrArg[0] = "5";
                strArrArg[1] = "0.1";
            break;
        }
        // The arguments travel as strings and are parsed inside the coroutine.
        StartCoroutine("scCreateMoney", strArrArg);
    }

    /// <summary>
    /// お金を生成するコルーチン
    /// [use]
    /// </summary>
    IEnumerator scCreateMoney( string[] strArrArg ) {
        // The first coin appears one frame later. The rest follow at the interval, so 3 coins
        // appear at about 0, 0.1 and 0.2 s.
        yield return new WaitForSeconds( 0f );
        int iMoneyNum = int.Parse(strArrArg[0]);
        float fInterval = float.Parse(strArrArg[1]);
        // One coin is made before the loop, so the loop runs iMoneyNum - 1 times.
        genCoin();
        if( 1 < iMoneyNum ){
            for (int i = 0; i < iMoneyNum - 1; i++) {
                yield return new WaitForSeconds(fInterval);
                genCoin();
            }
        }
    }

    /// <summary>
    /// お金生成
    /// [use]
    /// </summary>
    public void genCoin() {
        // Each coin is placed at half scale on panel 2. The reference is dropped at once, because
        // coins are found later by the "Money" tag.
        goTmp = MyMethod.setInstantiate(strGameResPath + "Money");
        MyMethod.setParrent(ref goTmp, ref goPanel2, new Vector3(0.5f, 0.5f, 0.5f), v3MoneyPos, "Under");
        goTmp = null;
    }
	/// <summary>
	/// 経験値の加算処理
	/// 必要経験値に達した場合はレベルアップの演出を起こす
	/// [use]
	/// public void addExp() 
	/// </summary>
	public void addExp(int iFoodType) {
		// Column 1 of fArrFoodSpec holds the experience for each food type and is truncated to an
		// int.
		gcPP.setPPAddExp ((int)fArrFoodSpec[iFoodType,1]);

		// The gauge is updated before the level-up check, so it shows the total that crosses the
		// threshold.
		setExpGuage();

        // A level-up starts when the stored experience reaches iNeedExpNextLv.
        if (iNeedExpNextLv <= gcPP.iNowExp) {
            // Every popup is closed and the ad icon is hidden, so the level-up animation plays
            // over a clear screen.
            goAllNoneActive.SetActive(true);
            bLvUp = true;
            string[] strPopUpItem = { "Item" };
            closePopUp(strPopUpItem);
            string[] strPopUpHelp = { "Help" };
            closePopUp(strPopUpHelp);
            string[] strPopUpGallery = { "Gallery" };
            closePopUp(strPopUpGallery);
            string[] strPopUpSetting = { "Setting" };
            closePopUp(strPopUpSetting);
			AdsManager.instance.ctrlShowIcon(1, false);
            // Every pending eat target gets "setTapReset" and the pending list is cleared.
            // closeLvUpResult later takes its next target from this list.
            for (int i = 0; i < listFoodEat.Count; i++) {
				listFoodAppear[MyMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(listFoodEat[i]))].goObj.SendMessage("setTapReset");
            }
            listFoodEat = new List<string>();
            // Reaching iMaxLv - 1 before the true ending starts the ending path. The level is not
            // raised, bEnding is set, and the character moves to its level-up position.
            // setLvUpEffect then sees bEnding and starts setEndingStart.
            if (!bEndingEnd && gcPP.iNowlv == iMaxLv - 1) {
                bEnding= true ;
				goLvUpBeforeBg = MyMethod.setInstantiate(strGameResPath + "LvUpBeforeBg");
				MyMethod.setParrent(ref goLvUpBeforeBg, ref goPanel2, Vector3.one, Vector3.zero, "Under");
                S_ObjChara.twpObj.enabled = false;
                S_ObjChara.twpObjImgChara.enabled = false;
                S_ObjChara.uisaObjImgChara.enabled = false;
                S_ObjChara.bcObjImgChara.enabled = false;
				S_ObjChara.goObjImgEat.SetActive(false);
                S_ObjChara.goObjImgSerif.SetActive(false);
				// The character is frozen on frame 0 of its current level's sprite and drawn above
				// other widgets.
				S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString("00") + "_0";
                S_ObjChara.uisObjImgChara.depth = 20002;
				goPanel3.SetActive( false );

				goPanel4.SetActive( false );
				// The tween runs from the character's current spot to the level-up position stored
				// for this level. arrS_CPDT is indexed from 0, so the index is level - 1.
				S_ObjChara.twpObj.from = S_ObjChara.goObj.transform.localPosition;
                if (0f < MyNgui.Scalable.fScalableDiffPos) {
                    S_ObjChara.twpObj.to = new Vector3(arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.x, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.y - MyNgui.Scalable.fScalableDiffPos, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.z);
                } else {
                    S_ObjChara.twpObj.to = arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos;
                }
                // Rotation is cleared so the character stands straight while it moves.
                MyMethod.setLocalRotate(ref S_ObjChara.goObjImgChara, Vector3.zero);
                S_ObjChara.twpObj.duration = 1.0f;

                S_ObjChara.twpObj.ResetToBeginning();
			    S_ObjChara.twpObj.Play();
            } else {
                // A normal level-up keeps the extra experience. With 130 experience and 120
                // needed, the level goes up by one and experience becomes 10.
                gcPP.setPPNowLv(gcPP.iNowlv + 1);
                setStatusLvImg();
                // The gauge is drawn from the new threshold, which getNextLvExp loads for the new
                // level.
                gcPP.setPPExp(gcPP.iNowExp - iNeedExpNextLv);
                // After the true ending, this branch still raises the level but skips the dark
                // background and the character tween, and calls setLvUpEffect directly.
                getNextLvExp();
                setExpGuage();
                //  2014/09/09 修正 いきなりレベルアップさせない 
                if (!bEndingEnd) {    	// エンディング後は不要な為、回避させる
					// LvUpBeforeBg is removed later by scWhiteFade.
					goLvUpBeforeBg = MyMethod.setInstantiate(strGameResPath + "LvUpBeforeBg");
				    MyMethod.setParrent(ref goLvUpBeforeBg, ref goPanel2, Vector3.one, Vector3.zero, "Under");
                }

				// The white fade and the evolved-character image are built before the flashing
				// starts, because setLvUpCharaFlash switches between them.
				goLvUpBeforeWhite = MyMethod.setInstantiate(strGameResPath + "LvUpBeforeWhiteFade");
				MyMethod.setParrent(ref goLvUpBeforeWhite, ref goPanel2, Vector3.one, Vector3.zero, "None");
				// iNowlv already holds the new level here, so LvUpEvoChara shows the evolved form.
				goLvUpEvoChara    = MyMethod.setInstantiate(strGameResPath + "Chara/LvUp/LvUpEvoChara" + gcPP.iNowlv.ToString());
				// The evolved image is placed at the level-up position of the new level.
				MyMethod.setParrent(ref goLvUpEvoChara, ref goPanel2, Vector3.one, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos, "Under");
                 // エンディング後のレベルアップは、キャラクタ演出は必要ない模様
                if (!bEndingEnd) {
					// ベースの画像を切り替える
                    // エデンのレベルアップ演出
                    S_ObjChara.twpObj.enabled = false;
                    // The old character is frozen on its previous level's sprite (iNowlv - 1) and
                    // moved to that level's level-up position (index iNowlv - 2), beneath the
                    // evolved image.
                    S_ObjChara.twpObjImgChara.enabled = false;
                    S_ObjChara.uisaObjImgChara.enabled = false;
                    S_ObjChara.bcObjImgChara.enabled = false;
                    S_ObjChara.goObjImgEat.SetActive(false);
                    S_ObjChara.goObjImgSerif.SetActive(false);
                    // Because the level is already raised, the number here is one less than the
                    // current level.
                    S_ObjChara.uisObjImgChara.spriteName = "chara" + (gcPP.iNowlv - 1).ToString("00") + "_0";
                    S_ObjChara.uisObjImgChara.depth = 20002;
                    goPanel3.SetActive(false);

                    goPanel4.SetActive(false);
                    // The tween moves the character from where it stands to the previous level's
                    // level-up position.
                    S_ObjChara.twpObj.from = S_ObjChara.goObj.transform.localPosition;
                    // Unlike the ending branch above, which subtracts the scaling offset, this
                    // branch adds it to Y.
                    if (0f < MyNgui.Scalable.fScalableDiffPos) {
                        S_ObjChara.twpObj.to = new Vector3(arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.x, arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.y + MyNgui.Scalable.fScalableDiffPos, arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.z);
                    } else {
                        S_ObjChara.twpObj.to = arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos;
                    }
                    MyMethod.setLocalRotate(ref S_ObjChara.goObjImgChara, Vector3.zero);
                    S_ObjChara.twpObj.duration = 1.0f;

                    S_ObjChara.twpObj.ResetToBeginning();
                    S_ObjChara.twpObj.Play();
                } else {
                    // With no character animation to wait for after the true ending, the effect
                    // starts at once.
                    setLvUpEffect();
                }
            }
        }
    }

	//=========================================================================
	//
	// LvUpエフェクト処理
	//
	//=========================================================================
	
	public void setLvUpEffect(){
        
        // The same entry point leads either to the ending or to the evolution effect, depending on
        // bEnding.
        if (bEnding) {      // エンディング中の場合のみこのルートでエンディング発生
            setEndingStart();
        } else {        // LvUp中はこのエフェクトを使用して進化処理を行う。
            // The coroutine is started by name, so scWhiteFade can stop it by name.
            StartCoroutine ("scLvUpEffect");
        }

	}		

	/// <summary>
	/// コルーチン…レベルアップエフェクト
	/// [use]
	/// 	scLvUpEffect()
	/// </summary>
	IEnumerator scLvUpEffect() {
		// Flashing between the old and evolved character: three switches 0.4 s apart, then
		// switches 0.1 s apart.
		yield return new WaitForSeconds (0f);
		// scWhiteFade starts 1.8 s in, after three slow and six fast waits. The last of four more
		// 0.1 s waits ends at 2.2 s, leaving the old character shown.
		float fFlashSlowTime = 0.4f;
		float fFlashFastTime = 0.1f;
		setLvUpCharaFlash (2);
		yield return new WaitForSeconds(fFlashSlowTime);
		setLvUpCharaFlash (1);
		yield return new WaitForSeconds(fFlashSlowTime);
		setLvUpCharaFlash (2);
		yield return new WaitForSeconds(fFlashSlowTime);
		setLvUpCharaFlash (1);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (2);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (1);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (2);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (1);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (2);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (1);
		// Started partway through the flashing, so the white fade overlaps the fast flashes.
		StartCoroutine ("scWhiteFade");
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (2);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (1);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (2);
		yield return new WaitForSeconds(fFlashFastTime);
		setLvUpCharaFlash (1);

	}

	/// <summary>
	/// 表示・非表示の切り替え方法（レベルアップ時の点滅用）
	/// 引数：点滅演出前のキャラクタと点滅演出後のキャラクタの切り替え情報
	/// </summary>
	public void setLvUpCharaFlash (int iType) {
		// Type 1 shows the old character and type 2 shows the evolved image. Any other value also
		// counts as type 2.
		if (iType == 1) {
			S_ObjChara.goObjImgChara.SetActive (true);
			goLvUpEvoChara.SetActive (false);
		} else {
			S_ObjChara.goObjImgChara.SetActive (false);
			goLvUpEvoChara.SetActive (true);
		}
	}

	/// <summary>
	/// 中間演出を加えた最終的なWhiteFadeの処理
	/// [use]
	///		createBg();(コルーチン完結内で使用。)
	/// 		goPanel3.SetActive ( true );(コルーチン完結内で使用。)
	/// 		createChara();(コルーチン完結内で使用。)
	/// 		goLvUpBeforeBg = null;(コルーチン完結内で使用。)
	/// 
	/// 条件：
	/// 引数なし
	/// </summary>
	IEnumerator scWhiteFade() {
		// After 0.5 s the first white overlay's alpha tween is switched on. The rebuild waits
		// another 1.1 s.
		yield return new WaitForSeconds (0.5f);
			// goLvUpBeforeWhite was made in addExp. This coroutine depends on it still existing.
			goLvUpBeforeWhite.GetComponent<TweenAlpha>().enabled = true;
            yield return new WaitForSeconds (1.1f);
		
		// Stops the flashing by name, so no later flash touches the objects destroyed below.
		StopCoroutine ("scLvUpEffect");

		// タイミングを合わせて行うWhite Fade処理
		Destroy( goLvUpBeforeBg );
		// The dark background and the evolved image are removed, then createChara builds the
		// character for the new level.
		goLvUpBeforeBg = null;

		Destroy( goLvUpEvoChara );
		goLvUpEvoChara = null;

		// レベルアップ後のキャラクターを作る
		createChara();

		// A second white overlay on panel 4 starts fully opaque at 1 and fades to 0, covering the
		// swap underneath.
		goLvUpBeforeWhite2 = MyMethod.setInstantiate( strGameResPath + "LvUpBeforeWhiteFade" );			// 最終ホワイトフェード
		MyMethod.setParrent( ref goLvUpBeforeWhite2, ref goPanel4, Vector3.one, Vector3.zero, "None" );  // 表示 ホワイトフェード
		// from and to are set and the tween is rewound but not played yet. It plays only after the
		// new scene is built.
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().from = 1f;
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().to = 0f;
			 goLvUpBeforeWhite2.GetComponent<TweenAlpha>().ResetToBeginning();
		goLvUpBeforeWhite2.GetComponent<UISprite>().color = new Color32( 255, 255, 255, 255 );

		// Panel 4 is switched back on because addExp switched it off, and the overlay lives there.
		goPanel4.SetActive( true );
		yield return new WaitForSeconds (0.2f);
		// The background is swapped while the opaque overlay hides it.
		createBg();					 
		goPanel3.SetActive ( true );
		Destroy( goLvUpBeforeWhite );
		goLvUpBeforeWhite = null;
		// The first overlay is destroyed before the unload, so its assets can be freed.
		Resources.UnloadUnusedAssets ();			//　一回メモリー解放
		// The evolved image is made again on panel 4 to show it on the result screen.
		goLvUpEvoChara	  = MyMethod.setInstantiate(strGameResPath + "Chara/LvUp/LvUpEvoChara" + gcPP.iNowlv.ToString());
		// The top level uses a fixed scale and position. Other levels use the stored level-up
		// position for the current level.
		if( gcPP.iNowlv == iMaxLv) {				// 最大レベルはこちら側の処理で対応。
			MyMethod.setParrent(ref goLvUpEvoChara, ref goPanel4, new Vector3( 0.9f, 0.9f, 0.9f ), new Vector3(7.1f, 8.56f, 0), "Under");
		}else{
			MyMethod.setParrent(ref goLvUpEvoChara, ref goPanel4, Vector3.one, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos, "Under");
		}
	    // A depth of 5 keeps it among the result widgets.
	    goLvUpEvoChara.GetComponent<UISprite> ().depth = 5;
		goLvUpEvoChara.SetActive(true);

		// The result banner's "GrowMongon" sprite is chosen by level, for example "levelup_05" at
		// level 5.
		goLvUpResult	  = MyMethod.setInstantiate(strGameResPath + "LvUpResult");
		MyMethod.setParrent(ref goLvUpResult, ref goPanel4, Vector3.one, Vector3.zero, "Under");
		goLvUpResultGrow  = goLvUpResult.transform.FindChild("GrowMongon").gameObject;
		// The banner's sprite name uses the level in two digits.
		goLvUpResultGrow.GetComponent<UISprite>().spriteName = "levelup_" + gcPP.iNowlv.ToString("00");
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().Play();
		// The overlay starts fading and the level-up sound plays together.
		setOneShot("LevelUp");
		yield return new WaitForSeconds (1.0f);
		// After one more second the goAllNoneActive object switched on in addExp is switched off.
		goAllNoneActive.SetActive(false);

	}

	/// <summary>
	/// レベルアップ完了の表示の画面をOFFする
	/// 条件　：なし
	/// CharaCtrlから呼び出されている処理
	/// </summary>
	public void closeLvUpResult() {

			// Called from CharaCtrl. It destroys every level-up object and clears the references,
			// so the next level-up starts clean.
			Destroy( goLvUpEvoChara );
			goLvUpEvoChara = null;

			Destroy( goLvUpBeforeWhite2 );
			goLvUpBeforeWhite2 = null;

			Destroy( goLvUpResultGrow );
			Destroy( goLvUpResult );		// Level UP 		のオブジェクト削除

			goLvUpResultGrow= null;
			goLvUpResult 	= null;
			Resources.UnloadUnusedAssets ();			//　一回メモリー解放

			// Clearing bLvUp ends the level-up state.
			bLvUp = false;
			// After the true ending, the last level-up leads to the final scene: falling roses,
			// the idle character at a fixed spot, the state saved as "End2", and a Reset button on
			// panel 3.
			if (bEndingEnd) {
				goRoseFall.SetActive( true );
				gcChara.setCharaIdol();
				// The sprite depth comes from the character's Y position against a per-level base,
				// negated. For example, Y 59.51 with a base of 0 gives -60 after rounding.
				S_ObjChara.uisObjImgChara.depth = Mathf.RoundToInt((S_ObjChara.goObj.transform.localPosition.y - arrS_CPDT[gcPP.iNowlv - 1].fYPosDepth) * -1);
				S_ObjChara.uisaObjImgChara.enabled = true;
				S_ObjChara.goObj.transform.localPosition = new Vector3(0f, 59.51f, 0f);
				// "End2" is one of the states that make Start replay the ending.
				gcPP.setPPEndingState("End2");
				goTrueEndReset = MyMethod.setInstantiate(strGameResPath + "Reset");
				MyMethod.setParrent(ref goTrueEndReset, ref goPanel3, Vector3.one, new Vector3(0f, -351.9f, 0f), "Under");
			}
			// If a food target is still queued, the character goes on to eat it. Otherwise it goes
			// back to moving about on its own.
			if (0 < listFoodEat.Count && listFoodEat[0] != string.Empty && listFoodEat[0] != null) {
			    string[] strArrArg = { listFoodEat[0] };
			    S_ObjChara.CharaScript.execFoodEatMove (strArrArg);
			} else {
			    // bEat is cleared before auto-move starts, so the character is not left in the
			    // eating state.
			    S_ObjChara.CharaScript.bEat = false;
			    S_ObjChara.CharaScript.setCharaAutoMove();
			}

			// The ad icon comes back, after being hidden in addExp.
			AdsManager.instance.ctrlShowIcon(1, true);
	}

    /// <summary>
    /// The two ad-wall buttons differ only in the number they pass to AdsManager.ctrlShowWall.
    /// </summary>
    public void wallOpen() {
        AdsManager.instance.ctrlShowWall(1);
    }
    /// <summary>
    /// Same as wallOpen, but passes 2.
    /// </summary>
    public void wallOpen2() {
        AdsManager.instance.ctrlShowWall(2);
    }


	//=========================================================================
	//
	// 設定画面他各種メニュー　※openPopUp、closePopUpは統合した為、統合以外の処理はこの囲いの中へ
	//
	//=========================================================================

    /// <summary>
    /// Opens the pop up.
    /// </summary>
    /// <param name="strArrArg">String arr arg.</param>
    public void openPopUp(string[] strArrArg) {
        // strArrArg[0] names the popup ("Item", "Gallery", "Help" or "Setting").
        StartCoroutine("scOpenPopUp", strArrArg[0]);
        // The falling roses from the true ending are hidden while a popup is open. closePopUp
        // shows them again.
        if (bEndingEnd) {
            goRoseFall.SetActive(false);
        }
    }

    /// <summary>
    /// scOpenPopUp
    /// [use]
    ///     createPopUp(( strPopUp ))
    /// </summary>
    IEnumerator scOpenPopUp( string strPopUp ){
        // One-frame delay before the button animation.
        yield return new WaitForSeconds(0f);
        // The popup name picks which header button plays its tap animation. Only the four header
        // names are handled.
        MyDataType.ObjHeaderBtn S_HBtn = new MyDataType.ObjHeaderBtn();
        switch (strPopUp) {
            case "Item":
                S_HBtn      =   S_Header.S_Item;
            break;
            case "Gallery":
                S_HBtn      =   S_Header.S_Gallery;
                // Range(1, 5) gives 1 to 4, so an interstitial ad is requested on about one
                // gallery opening in four.
                int iTmp = UnityEngine.Random.Range(1, 5);
                if (iTmp % 4 == 0) {
                    AdsManager.instance.ctrlShowIntersU(true);
                }
            break;
            case "Help":
                S_HBtn      =   S_Header.S_Help;
            break;
            case "Setting":
                S_HBtn      =   S_Header.S_Setting;
            break;
        }
        // The button animates while goAllNoneActive is on. After 0.5 s the popup is built and the
        // button is reset to scale 1 with its tween stopped.
        S_HBtn.twsObj.ResetToBeginning();
        S_HBtn.twsObj.Play();
		goAllNoneActive.SetActive(true);
        // The popup appears only after the button's tap animation has had 0.5 s to play.
        yield return new WaitForSeconds(0.5f);
        AdsManager.instance.ctrlShowIcon(1, false);
        // createPopUp adds the black backdrop before the popup itself.
        createPopUp( strPopUp );
		goAllNoneActive.SetActive(false);
        S_HBtn.goObj.transform.localScale = Vector3.one;
        S_HBtn.twsObj.enabled = false;
        S_HBtn.twsObj.ResetToBeginning();
    }

    /// <summary>
    /// ポップアップ生成値との選り分け
    /// </summary>
    public void createPopUp( string strPopUp ) {
		// The backdrop is kept in goPopUpBgBlack. closePopUp destroys it and setGalleryDetailChara
		// changes its depth.
		goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
		MyMethod.setParrent( ref goPopUpBgBlack, ref goPanel4, Vector3.one, Vector3.zero, "None" );

        // An unknown name leaves only the backdrop.
        switch( strPopUp ) {
            case "Item":
                ctrlPopUpItem(true);
            break;
            case "Gallery":
                ctrlPopUpGallery(true);
            break;
            case "Help":
                ctrlPopUpHelp(true);
            break;
            case "Setting":
                ctrlPopUpSetting(true);
            break;
        }    
    }

    /// <summary>
    /// Items...for TieUp
    /// </summary>
    public void ctrlPopUpItem(bool bCreate){
        // Builds the item-and-shop popup on panel 4 and caches its buttons, colliders, widgets and
        // labels in S_ItemAndShop, for the ItemShop component to use.
        if (bCreate) {
            bPopUpFlg = true;
            S_ItemAndShop.goObj          =   MyMethod.setInstantiate( strGameResPath + "Item&Shop" );
            MyMethod.setParrent( ref S_ItemAndShop.goObj         , ref goPanel4, Vector3.one, Vector3.zero            , "Under");

            S_ItemAndShop.goCancel       =   S_ItemAndShop.goObj.transform.FindChild( "Cancel" ).gameObject;
            S_ItemAndShop.bmCancel       =   S_ItemAndShop.goCancel.GetComponent<BtnMng>();

            S_ItemAndShop.goItem         =   S_ItemAndShop.goObj.transform.FindChild( "Item" ).gameObject;
            S_ItemAndShop.bmItem         =   S_ItemAndShop.goItem.GetComponent<BtnMng>();
            S_ItemAndShop.uisItem        =   S_ItemAndShop.goItem.GetComponent<UISprite>();
            S_ItemAndShop.bcItem         =   S_ItemAndShop.goItem.GetComponent<BoxCollider>();

            S_ItemAndShop.goItemBuy      =   S_ItemAndShop.goObj.transform.FindChild( "ItemBuy" ).gameObject;
            // The "ItemBuy" child starts hidden.
            S_ItemAndShop.goItemBuy.SetActive(false);

            S_ItemAndShop.goUse          =   S_ItemAndShop.goObj.transform.FindChild( "Use" ).gameObject;
            S_ItemAndShop.bmUse          =   S_ItemAndShop.goUse.GetComponent<BtnMng>();
            S_ItemAndShop.bcUse          =   S_ItemAndShop.goUse.GetComponent<BoxCollider>();
            S_ItemAndShop.uiwUse         =   S_ItemAndShop.goUse.GetComponent<UIWidget>();
            goTmp                          =   S_ItemAndShop.goUse.transform.FindChild("ItemHave").gameObject;
            S_ItemAndShop.uiwUseItemHave =   goTmp.GetComponent<UIWidget>();
            goTmp                          =   S_ItemAndShop.goUse.transform.FindChild("HaveNumTxt").gameObject;
            S_ItemAndShop.uiwUseHaveNumTxt=  goTmp.GetComponent<UIWidget>();
            S_ItemAndShop.uilUseHaveNumTxt=  goTmp.GetComponent<UILabel>();

            // アイテムボタン：Shop Menu
            S_ItemAndShop.goShop         =   S_ItemAndShop.goObj.transform.FindChild( "Shop" ).gameObject;
            S_ItemAndShop.uiwShop        =   S_ItemAndShop.goShop.GetComponent<UIWidget>();
            S_ItemAndShop.bcShop         =   S_ItemAndShop.goShop.GetComponent<BoxCollider>();
            S_ItemAndShop.bmShop         =   S_ItemAndShop.goShop.GetComponent<BtnMng>();
            
            S_ItemAndShop.goShopDetail   =   S_ItemAndShop.goShop.transform.FindChild( "BtnDetail" ).gameObject;
            S_ItemAndShop.bmShopDetail   =   S_ItemAndShop.goShopDetail.GetComponent<BtnMng>();
            S_ItemAndShop.bcShopDetail   =   S_ItemAndShop.goShopDetail.GetComponent<BoxCollider>();
            S_ItemAndShop.uiwShopDetail  =   S_ItemAndShop.goShopDetail.GetComponent<UIWidget>(); 
            S_ItemAndShop.goShopBuy      =   S_ItemAndShop.goShop.transform.FindChild( "ShopBuy" ).gameObject;

            goTmp                          =   S_ItemAndShop.goShopBuy.transform.FindChild( "Cancel" ).gameObject;
            S_ItemAndShop.bmShopBuyCancel =  goTmp.GetComponent<BtnMng>();

            goTmp                          =   S_ItemAndShop.goShopBuy.transform.FindChild( "Ok" ).gameObject;
            S_ItemAndShop.bmShopBuyOk    =   goTmp.GetComponent<BtnMng>();
            S_ItemAndShop.bcShopBuyOk    =   goTmp.GetComponent<BoxCollider>();
            S_ItemAndShop.uisShopBuyOk   =   goTmp.GetComponent<UISprite>();

            goTmp = S_ItemAndShop.goShopBuy.transform.FindChild( "BuyNumTxt" ).gameObject;
            S_ItemAndShop.uilBuyNumTxt   =   goTmp.GetComponent<UILabel>();
            goTmp = S_ItemAndShop.goShopBuy.transform.FindChild( "HaveMoneyTxt" ).gameObject;
            S_ItemAndShop.uilHaveMoneyTxt=   goTmp.GetComponent<UILabel>();
            goTmp = S_ItemAndShop.goShopBuy.transform.FindChild( "HaveItemTxt" ).gameObject;
            S_ItemAndShop.uilHaveItemTxt=   goTmp.GetComponent<UILabel>();

            goTmp = S_ItemAndShop.goShopBuy.transform.FindChild( "NumUp" ).gameObject;
            S_ItemAndShop.bmShopBuyNumUp =   goTmp.GetComponent<BtnMng>();
            goTmp = S_ItemAndShop.goShopBuy.transform.FindChild( "NumDown" ).gameObject;
            S_ItemAndShop.bmShopBuyNumDown=  goTmp.GetComponent<BtnMng>();
            goTmp = null;

            // ItemShop is added to panel 4 for each opening and removed when the popup closes.
            // gcItem points to the current instance.
            goPanel4.AddComponent(typeof(ItemShop));
            gcItem = goPanel4.GetComponent<ItemShop>();
            // The popup opens on the "Use" tab.
            string[] strArrArg = {"Use"};
            gcItem.ctrlPopUpItemTab( strArrArg );

        } else {
            // Closing releases ItemShop's memory before it is destroyed, then replaces the holder
            // with a new empty one.
            bPopUpFlg = false;
            // Both cleanups check first, so closing a popup that was never opened does nothing.
            if( gcItem ){
                gcItem.releaseMemory();
                Destroy( gcItem );
                gcItem      =   null;
            }
            // The holder is replaced only when its root object exists.
            if( S_ItemAndShop.goObj ){
                Destroy( S_ItemAndShop.goObj );
                S_ItemAndShop = new MyDataType.ObjPopUpItemAndShop();
            }
        }
    }

    /// <summary>
    /// Swaps the shop popup for a purchase-done notice that shows how many were bought.
    /// </summary>
    public void ctrlItemBuyEnd(bool bCreate){
        if( bCreate ){
            // The bought amount is read before ctrlPopUpItem(false) replaces S_ItemAndShop. After
            // that, the label would no longer be reachable.
            string strBuyNum = S_ItemAndShop.uilBuyNumTxt.text;
            // Closing the shop leaves goPopUpBgBlack in place, so the notice reuses the same
            // backdrop.
            ctrlPopUpItem(false);
            // Set again because the close on the line above cleared it.
            bPopUpFlg = true;
            Resources.UnloadUnusedAssets ();
            S_ItemBuyEnd.goObj =   MyMethod.setInstantiate( strGameResPath + "ItemBuyEnd" );
            MyMethod.setParrent( ref S_ItemBuyEnd.goObj, ref goPanel4, Vector3.one, Vector3.zero,"Under");

            goTmp = S_ItemBuyEnd.goObj.transform.FindChild("BuyNumTxt").gameObject;
            S_ItemBuyEnd.uilBuyNumTxt = goTmp.GetComponent<UILabel>();
            S_ItemBuyEnd.uilBuyNumTxt.text = strBuyNum;
            goTmp = null;
        } else {
            // Closed through closePopUp with "ItemBuy". That call then removes the backdrop.
            bPopUpFlg = false;
            if( gcItem ){
                gcItem.releaseMemory();
                Destroy( gcItem );
                gcItem = null;
            }
            if( S_ItemBuyEnd.goObj ){
                Destroy( S_ItemBuyEnd.goObj );
                S_ItemBuyEnd = new MyDataType.ObjPopUpItemBuyEnd();
            }
        }
    }

    /// <summary>
    /// Gallery
    /// </summary>
    public void ctrlPopUpGallery(bool bCreate){

        // Opening always starts at page 1.
        if( bCreate ){
            bPopUpFlg = true;
            S_Gallery.goObj      =   MyMethod.setInstantiate( strGameResPath + "Gallery/Gallery" );
            MyMethod.setParrent( ref S_Gallery.goObj , ref goPanel4, Vector3.one, Vector3.zero            , "Under");
            S_Gallery.goObjLeft  =   S_Gallery.goObj.transform.FindChild ( "Left" ).gameObject;
            S_Gallery.goObjRight =   S_Gallery.goObj.transform.FindChild ( "Right" ).gameObject;
            S_Gallery.goObjPageNum =   S_Gallery.goObj.transform.FindChild ( "PageNum" ).gameObject;
            // The page counter is a field, so setGalleryPageMove moves it from where it is.
            iGalleryPageNum = 1;
            setGalleryPageNum( iGalleryPageNum );

        } else {
            // Both the gallery root and its current page are destroyed. The second check also
            // removes a page left behind after the root is gone.
            if( S_Gallery.goObj ) {
                bPopUpFlg = false;
                Destroy( S_Gallery.goObj );
                S_Gallery = new MyDataType.ObjPopUpGallery();
                // The page is a separate object on panel 4, not a child of the gallery root, so it
                // is destroyed on its own.
                Destroy( S_GalleryPage.goObj );
                S_GalleryPage = new MyDataType.ObjPopUpGalleryPage();
            }
            // Covers a page that still exists when the root has already been removed.
            if( S_GalleryPage.goObj ){
                Destroy( S_GalleryPage.goObj );
                S_GalleryPage = new MyDataType.ObjPopUpGalleryPage();
            }
        }
    }

    /// <summary>
    /// ギャラリーページ用
    /// </summary>
    public void setGalleryPageNum( int iPageNum ) {
        // The total is fixed at 3 pages.
        S_Gallery.goObjPageNum.GetComponent<UILabel>().text = iPageNum.ToString() + " / 3";
        // The left arrow is greyed and disabled on page 1, and the right arrow on page 3. This
        // keeps setGalleryPageMove within pages 1 to 3.
        switch( iPageNum ) {
            case 1:
                S_Gallery.goObjLeft.GetComponent<BoxCollider>().enabled = false;
                S_Gallery.goObjLeft.GetComponent<UISprite>().color = new Color32( 140, 140, 140, 255 );
                S_Gallery.goObjRight.GetComponent<BoxCollider>().enabled = true;
                S_Gallery.goObjRight.GetComponent<UISprite>().color = new Color32( 255, 255, 255, 255 );
            break;
            case 2:
                S_Gallery.goObjLeft.GetComponent<BoxCollider>().enabled = true;
                S_Gallery.goObjLeft.GetComponent<UISprite>().color = new Color32( 255, 255, 255, 255 );
                S_Gallery.goObjRight.GetComponent<BoxCollider>().enabled = true;
                S_Gallery.goObjRight.GetComponent<UISprite>().color = new Color32( 255, 255, 255, 255 );
            break;
            case 3:
                S_Gallery.goObjLeft.GetComponent<BoxCollider>().enabled = true;
                S_Gallery.goObjLeft.GetComponent<UISprite>().color = new Color32( 255, 255, 255, 255 );
                S_Gallery.goObjRight.GetComponent<BoxCollider>().enabled = false;
                S_Gallery.goObjRight.GetComponent<UISprite>().color = new Color32( 140, 140, 140, 255 );
            break;
        }
        // The page contents are rebuilt each time the page changes.
        setGalleryPageContents( iPageNum );
    }

    /// <summary>
    /// "1" moves forward. Any other value moves back.
    /// </summary>
    public void setGalleryPageMove( string[] strArrArg ) {
        if (strArrArg[0] == "1") {
            iGalleryPageNum++;
        } else {
			iGalleryPageNum--;
        }
        // Refreshes the arrows and the contents for the new page.
        setGalleryPageNum(iGalleryPageNum);
    }

    /// <summary>
    /// ページ毎の中身を修正
    /// </summary>
    public void setGalleryPageContents( int iPageNum ) {
        // The old page is destroyed and its assets unloaded before the new "GalleryP{n}" page is
        // loaded.
        if( S_GalleryPage.goObj ) {
            Destroy( S_GalleryPage.goObj );
            S_GalleryPage = new MyDataType.ObjPopUpGalleryPage();
			Resources.UnloadUnusedAssets ();
        }
        // Loads the prefab for the page, for example "Gallery/GalleryP2" for page 2.
        S_GalleryPage.goObj             =   MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryP" + iPageNum.ToString() );
        MyMethod.setParrent( ref S_GalleryPage.goObj , ref goPanel4, Vector3.one, Vector3.zero, "Under");
        // Each page holds 4 entries, so pages 1, 2 and 3 start after entries 0, 4 and 8.
        int iCurnNumTmp=0;
        // Other page numbers keep an offset of 0.
        switch( iPageNum ) {
            case 1:
            break;
            case 2:
            iCurnNumTmp =4;
            break;
            case 3:
            iCurnNumTmp =8;
            break;
        }
        // An entry is unlocked once the current level has reached its number.
        bool bSetLockJudgeTmp = false;
        // On page 2 at level 6, entries 5 and 6 get sprites "diary05_1" and "diary06_1" and active
        // colliders. Entries 7 and 8 keep their locked look.
        for (int i = 1; i <= 4; i++) {
            // The entry number is the offset plus the slot.
            if (iCurnNumTmp + i <= gcPP.iNowlv) {
                bSetLockJudgeTmp = true;
            }
            switch (i) {
                case 1:
                    S_GalleryPage.goObjDetail1 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iCurnNumTmp + i).ToString()).gameObject;
                    if (bSetLockJudgeTmp) {
                        S_GalleryPage.goObjDetail1.GetComponent<UISprite>().spriteName = "diary" + (iCurnNumTmp + i).ToString("00") + "_1";
                        S_GalleryPage.goObjDetail1.GetComponent<BoxCollider>().enabled = true;
                    }
                break;
                case 2:
                    S_GalleryPage.goObjDetail2 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iCurnNumTmp + i).ToString()).gameObject;
                    if (bSetLockJudgeTmp) {
                        S_GalleryPage.goObjDetail2.GetComponent<UISprite>().spriteName = "diary" + (iCurnNumTmp + i).ToString("00") + "_1";
                        S_GalleryPage.goObjDetail2.GetComponent<BoxCollider>().enabled = true;
                    }
                break;
                case 3:
                    S_GalleryPage.goObjDetail3 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iCurnNumTmp + i).ToString()).gameObject;
                    if (bSetLockJudgeTmp) {
                        S_GalleryPage.goObjDetail3.GetComponent<UISprite>().spriteName = "diary" + (iCurnNumTmp + i).ToString("00") + "_1";
                        S_GalleryPage.goObjDetail3.GetComponent<BoxCollider>().enabled = true;
                    }
                break;
                case 4:
                    S_GalleryPage.goObjDetail4 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iCurnNumTmp + i).ToString()).gameObject;
                    if (bSetLockJudgeTmp) {
                        S_GalleryPage.goObjDetail4.GetComponent<UISprite>().spriteName = "diary" + (iCurnNumTmp + i).ToString("00") + "_1";
                        S_GalleryPage.goObjDetail4.GetComponent<BoxCollider>().enabled = true;
                    }
                break;
            }
            // The flag is reset after each slot, so the unlock test for one entry never carries
            // over to the next.
            bSetLockJudgeTmp = false;
        }

    }

    /// <summary>
    /// Gallery
    /// 詳細画面生成
    /// </summary>
    public void setGalleryDetailChara( string[] strArrArg ) {
        // Depth 99 lifts the backdrop over the gallery. closeGalleryDetail puts it back to -1000.
        goPopUpBgBlack.GetComponent<UISprite>().depth = 99;
		S_GalleryDetailBg.goObj                 =   MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryDetailBg" );
		MyMethod.setParrent( ref S_GalleryDetailBg.goObj , ref goPanel4, Vector3.one, Vector3.zero, "Under");
		S_GalleryDetailBg.goClose               =   S_GalleryDetailBg.goObj.transform.FindChild ( "Close" ).gameObject;
		S_GalleryDetailBg.goVoice               =   S_GalleryDetailBg.goObj.transform.FindChild ( "Voice" ).gameObject;
		// The Voice button gets the same arguments, so setGalleryVoice receives the character
		// number in strArrArg[0].
		S_GalleryDetailBg.goVoice.GetComponent<BtnMng>().strArrArg  =   strArrArg;

		// strArrArg[0] picks the detail prefab, for example "Gallery/GalleryDetailChara3".
		S_GalleryDetailChara.goObj            =   MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryDetailChara" + strArrArg[0] );
		MyMethod.setParrent( ref S_GalleryDetailChara.goObj , ref goPanel4, Vector3.one, Vector3.zero, "Under");		
		S_GalleryDetailChara.goChara          =   S_GalleryDetailChara.goObj.transform.FindChild ( "Chara" ).gameObject;
		S_GalleryDetailChara.goSerif               =   S_GalleryDetailChara.goObj.transform.FindChild ( "Serif" ).gameObject;

    }

    /// <summary>
    /// Gallery
    /// </summary>
	public void closeGalleryDetail() {
        // Any voice still playing is stopped first, and the character animation and speech bubble
        // are restored.
        if (asCharaVoice) {
            StopCoroutine("scGalleryVoice");
            Destroy(asCharaVoice);
            asCharaVoice = null;
            Resources.UnloadUnusedAssets();
            S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = true;
            S_GalleryDetailChara.goSerif.SetActive(false);
        }
		// Returns the backdrop to its low depth under the gallery.
		goPopUpBgBlack.GetComponent<UISprite>().depth = -1000;
		Destroy( S_GalleryDetailBg.goObj );
		S_GalleryDetailBg = new MyDataType.ObjPopUpGalleryDetailBg();
		Destroy( S_GalleryDetailChara.goObj );
		S_GalleryDetailChara = new MyDataType.ObjPopUpGalleryDetailChara();
        Resources.UnloadUnusedAssets();
	}
    /// <summary>
    /// ギャラリー
    /// 詳細のエデンの台詞ボタンタップで台詞音声再生
    /// </summary>
	public void setGalleryVoice( string[] strArrArg ) {
        // Works as a toggle. A tap while a voice plays stops it, tidies up and returns without
        // starting another.
        if (asCharaVoice) {
            StopCoroutine("scGalleryVoice");
            Destroy(asCharaVoice);
            asCharaVoice = null;
            Resources.UnloadUnusedAssets();
            S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = true;
            S_GalleryDetailChara.goSerif.SetActive(false);
            // This tap only stops the voice.
            return;
        }
        // A new AudioSource is added to "CharaVoice" for every voice and destroyed when it ends or
        // is stopped.
        if (!asCharaVoice) {
           goTmp = GameObject.Find("CharaVoice");
            goTmp.AddComponent<AudioSource>();
            asCharaVoice = goTmp.GetComponent<AudioSource>();
            goTmp = null;
        }
        // The animation is paused and the first frame shown while the character speaks.
        S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = false;
        S_GalleryDetailChara.goChara.GetComponent<UISprite>().spriteName = "chara" + int.Parse(strArrArg[0]).ToString("00") + "_00";
        // One of 20 lines is picked at random.
        int iVoiceNum = UnityEngine.Random.Range(1, 21);
        // Character "3" with voice 7 loads "Voice/Chara3/Chara03_serif07" and shows the bubble
        // sprite "chara03_serif07".
        asCharaVoice.clip = Resources.Load("Voice/Chara"
            + strArrArg[0]                        // エデンナンバー
            + "/Chara" + int.Parse(strArrArg[0]).ToString("00")   // エデンナンバー(2桁)
            + "_serif" + iVoiceNum.ToString("00")) as AudioClip;
        // Plays the clip and shows the matching bubble.
        asCharaVoice.PlayOneShot(asCharaVoice.clip);
        S_GalleryDetailChara.goSerif.GetComponent<UISprite>().spriteName = "chara" + int.Parse(strArrArg[0]).ToString("00") + "_serif" + iVoiceNum.ToString("00");
        S_GalleryDetailChara.goSerif.SetActive(true);
        // Started by name, so a second tap or closing the detail can stop it.
        StartCoroutine("scGalleryVoice");
    }

    /// <summary>
    /// Cleans up once the clip's full length has passed. asCharaVoice must still be set when this
    /// starts.
    /// </summary>
    IEnumerator scGalleryVoice() {
        // Waits for the whole clip before tidying up.
        yield return new WaitForSeconds(asCharaVoice.clip.length);
        Destroy(asCharaVoice);
        asCharaVoice = null;
        Resources.UnloadUnusedAssets();
        S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = true;
        S_GalleryDetailChara.goSerif.SetActive(false);
        // The voice button's collider and white colour are restored when the clip ends.
        S_GalleryDetailBg.goVoice.GetComponent<BoxCollider>().enabled = true;
        S_GalleryDetailBg.goVoice.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Help...for TieUp
    /// </summary>
    public void ctrlPopUpHelp(bool bCreate){
        // The Help component is added to panel 4 while the popup is open, and its memory is
        // released before it is removed.
        if( bCreate ){
            bPopUpFlg = true;
            S_Help.goObj         =   MyMethod.setInstantiate( strGameResPath + "Help" );
            MyMethod.setParrent( ref S_Help.goObj, ref goPanel4, Vector3.one, Vector3.zero, "Under");
            S_Help.goContents    =   S_Help.goObj.transform.FindChild ( "Contents" ).gameObject;
            S_Help.uisContents   =   S_Help.goContents.GetComponent<UISprite>();
            
            S_Help.goNext        =   S_Help.goObj.transform.FindChild ( "Next" ).gameObject;
            S_Help.bmNext        =   S_Help.goNext.GetComponent<BtnMng>();
            S_Help.twsNext       =   S_Help.goNext.GetComponent<TweenScale>();
            
            // gcHelp points to the Help instance that was just added.
            goPanel4.AddComponent(typeof(Help));
            gcHelp = goPanel4.GetComponent<Help>();
        } else {
            // The close path runs only when gcHelp is set.
            if( gcHelp ){
                bPopUpFlg = false;
                gcHelp.releaseMemory();
                Destroy( gcHelp );
                gcHelp   =   null;
                Destroy( S_Help.goObj );
                S_Help                   =   new MyDataType.ObjPopUpHelp();
            }
        }
    }

    /// <summary>
    /// 設定画面を管理
    /// </summary>
    public void ctrlPopUpSetting( bool bCreate ) {

        // The sound button's sprite follows the saved setting, and the review button is greyed out
        // once a review is recorded.
        if( bCreate ) {
            bPopUpFlg = true;
            S_Setting.goObj             =   MyMethod.setInstantiate( strGameResPath + "Setting" );
            MyMethod.setParrent( ref S_Setting.goObj    , ref goPanel4, Vector3.one, Vector3.zero    , "Under");
            S_Setting.goObjSetting      =   S_Setting.goObj.transform.FindChild ( "SettingContents" ).gameObject;
            S_Setting.goObjSettingStaff =   S_Setting.goObjSetting.transform.FindChild ( "Staff" ).gameObject;
            S_Setting.goObjSettingSound =   S_Setting.goObjSetting.transform.FindChild ( "SoundOnOff" ).gameObject;
            S_Setting.goObjStaff        =   S_Setting.goObj.transform.FindChild ( "StaffContents" ).gameObject;
            S_Setting.goObjStaffBack    =   S_Setting.goObjStaff.transform.FindChild ( "BackBtn" ).gameObject;

            // Only the setting 1 shows "sound_on". Any other value shows "sound_off".
            if( gcPP.iAudioSetting == 1 ) {
                S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_on";
            } else {
                S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_off";
            }

            // レビュー済みの場合はレビューボタンを無効にする
            if( gcPP.iReview == 1 ) {
                // The button sits at the path "Review/Btn" under SettingContents.
                goTmp = S_Setting.goObjSetting.transform.FindChild( "Review" ).gameObject.transform.FindChild( "Btn" ).gameObject;
                goTmp.GetComponent<BoxCollider>().enabled = false;
                goTmp.GetComponent<UISprite>().spriteName = "button_review_2";
                goTmp = null;
            }

        } else {
            // Closing does something only when the settings root exists.
            if( S_Setting.goObj ){
                bPopUpFlg = false;
                Destroy( S_Setting.goObj );
                S_Setting = new MyDataType.ObjPopUpSetting();
            }
        }
    }

	/// <summary>
	/// Switches sound between 1 (on, volume 1) and 2 (off, volume 0), saves the choice and updates
	/// the button sprite.
	/// </summary>
	public void setAudio(){
        // Only 1 counts as on, so any other saved value switches sound on.
        if( gcPP.iAudioSetting == 1 ) {
            gcPP.setPPAudioSetting( 2 );
            UnityEngine.AudioListener.volume = 0f;
            S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_off";
        } else {
            gcPP.setPPAudioSetting( 1 );
            UnityEngine.AudioListener.volume = 1f;
            S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_on";
        }
	}

	/// <summary>
	/// スタッフロールの表示。
	/// </summary>
    public void openGameStaff(){
		// The Staff button tweens for 0.5 s, then the settings contents are hidden and the staff
		// credits shown.
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().ResetToBeginning();
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().Play();
		// The panel swap happens in the coroutine after the tween.
		StartCoroutine("scOpenGameStaff");
    }

	/// <summary>
	/// Stops and rewinds the tween so the button can play it again later.
	/// </summary>
	IEnumerator scOpenGameStaff() {
		yield return new WaitForSeconds(0.5f);
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().enabled = false;
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().ResetToBeginning();
		// Hides the settings and shows the credits.
		S_Setting.goObjSetting.SetActive(false);
		S_Setting.goObjStaff.SetActive(true);
	}
 
	/// <summary>
	/// The reverse of openGameStaff, using the staff screen's Back button.
	/// </summary>
	public void closeGameStaff(){
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().ResetToBeginning();
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().Play();
		StartCoroutine("scCloseGameStaff");
	}

	/// <summary>
	/// Stops the tween, then swaps the screens back.
	/// </summary>
	IEnumerator scCloseGameStaff() {
		yield return new WaitForSeconds(0.5f);
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().enabled = false;
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().ResetToBeginning();
		// Hides the credits and shows the settings again.
		S_Setting.goObjStaff.SetActive(false);
		S_Setting.goObjSetting.SetActive(true);
	}

    /// <summary>
    /// Closes the pop up.
    /// </summary>
    /// <param name="strArrArg">String arr arg.</param>
    public void closePopUp( string[] strArrArg ) {

        // "ItemBuy" closes the purchase-done notice. The other four names close their own popups.
        switch( strArrArg[0] ) {
            case "Item":
                ctrlPopUpItem(false);
            break;
            case "Gallery":
                ctrlPopUpGallery(false);
            break;
            case "Help":
                ctrlPopUpHelp(false);
            break;
            case "Setting":
                ctrlPopUpSetting(false);
            break;
            // This name has no header button, so it is handled only on close.
            case "ItemBuy":
                ctrlItemBuyEnd(false);
            break;
        }
        // The backdrop is removed whatever the name, including after an unknown name.
        Destroy( goPopUpBgBlack );
        goPopUpBgBlack= null;
		Resources.UnloadUnusedAssets ();
        // Shows the ad icon again, which scOpenPopUp hid.
        AdsManager.instance.ctrlShowIcon(1, true);

        // Brings back the falling roses that openPopUp hid.
        if (bEndingEnd) {
            goRoseFall.SetActive(true);
        }
    }

	/// <summary>
	/// アイテム使用処理
	/// </summary>
	public void setItemUse( string[] strArrArg ) {
	
		// While bItemUseFlg is set, Update counts the timer, food appears at fFoodAppearTimeItem,
		// and setAppearFood uses the item rates.
		bItemUseFlg = true;
		// The item button is disabled and tinted until setItemUseEnd restores it.
		S_Header.S_Item.goObj.GetComponent<BoxCollider>().enabled = false;
		S_Header.S_Item.goObj.GetComponent<UISprite>().color = new Color32(100, 100, 150, 255);
		// The "fever" track plays while the item lasts.
		setBgm("fever");
		goItemUseBg = MyMethod.setInstantiate(strGameResPath + "ItemUseBg");
		MyMethod.setParrent(ref goItemUseBg, ref goPanel1, Vector3.one, Vector3.zero, "Under");

        // Any value but "0" comes from a real use: one item is taken and the item popup is closed.
        // "0" comes from setItemUseOnMidway resuming a saved effect.
        if (strArrArg[0] != "0") {
            gcPP.setPPHaveItem (gcPP.iHaveItem - 1 );
            string[] strArrArgTmp = { "Item" };
            closePopUp(strArrArgTmp);
        }
	}

	/// <summary>
	/// Item us end.
	/// </summary>
	public void setItemUseEnd() {
		// Clearing the saved time to 0 stops setItemUseOnMidway from resuming the effect after a
		// restart.
		bItemUseFlg = false; 
		// Saves 0 as the time used.
		gcPP.setPPItemRestTime(0f);
		setBgm("BGM1");
		fItemUseTimer = 0;
		fFoodInterval = fFoodAppearTime;
       Destroy( goItemUseBg );
	   goItemUseBg = null;
	   Resources.UnloadUnusedAssets ();
       S_Header.S_Item.goObj.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
       S_Header.S_Item.goObj.GetComponent<BoxCollider> ().enabled = true;
	}

    //=========================================================================
    // End処理
    //=========================================================================
    // エンディングフロー
    // エンディング第一形態
    public void setEndingStart() {
        // Bgm音声が被って確認し辛いので最初から鳴らない用に処理
        asUIRoot.volume = 0f;
        // The fade covers the 1.1 s before scEndingStart clears the game screen.
        startFadeInOut();

        // The clear-out and the ending screen are built in the coroutine.
        StartCoroutine("scEndingStart");
    }
    /// <summary>
    /// Removes the character, background, level-up background, header, every "Food" and "Money"
    /// object, and the saved food counts. It then builds the ending question screen.
    /// </summary>
    IEnumerator scEndingStart() {
        // Waits under the fade.
        yield return new WaitForSeconds(1.1f);
        // The character holder is replaced with a new empty one after its object is destroyed.
        Destroy( S_ObjChara.goObj );
        S_ObjChara = new MyDataType.ObjCharaType();
        Destroy( goBg );
        goBg = null;
        Destroy( goLvUpBeforeBg );
        goLvUpBeforeBg = null;
        goPanel3.SetActive( true );
        Destroy( S_Header.goObj );
        S_Header = new MyDataType.ObjHeaderType();
        goPanel3.SetActive( false );
        // obj 生成閉じ
        GameObject[] goArr = GameObject.FindGameObjectsWithTag("Food");
        // Food and coins are found by tag, so items not tracked in listFoodAppear are removed as
        // well.
        foreach (GameObject goFoodTmp in goArr) {
            Destroy(goFoodTmp);
        }
        goArr = null;
        // The list is emptied along with the objects, so no serial lookup can reach a destroyed
        // item.
        listFoodAppear = new List<MyDataType.ObjFoodType>();

        // 餌の情報を初期化する
        gcPP.setPPInitFoodAppearNum(1);
        // The saved counts go back to their initial value, so Start does not rebuild this food.
        gcPP.setPPInitFoodAppearNum(2);
        gcPP.setPPInitFoodAppearNum(3);
        // Coins are found by tag as well.
        goArr = GameObject.FindGameObjectsWithTag("Money");
        foreach (GameObject goMoneyTmp in goArr) {
            Destroy(goMoneyTmp);
        }
        goArr = null;
        Resources.UnloadUnusedAssets();
        // The question screen has Yes, No, Next and Reset children. Next and Reset are turned on
        // later by scEnding and setEpilogue.
        S_Ending.goObj = MyMethod.setInstantiate(strGameResPath + "Ending/EndStart");
        MyMethod.setParrent(ref S_Ending.goObj, ref goPanel5, Vector3.one, Vector3.zero, "Under");
        S_Ending.goObjYes = S_Ending.goObj.transform.FindChild("Yes").gameObject;
        S_Ending.goObjNo = S_Ending.goObj.transform.FindChild("No").gameObject;
        S_Ending.goObjNext = S_Ending.goObj.transform.FindChild("Next").gameObject;
        S_Ending.goObjReset = S_Ending.goObj.transform.FindChild("Reset").gameObject;
        S_Ending.goEndStartText = MyMethod.setInstantiate(strGameResPath + "Ending/EndStartText1");
        MyMethod.setParrent(ref S_Ending.goEndStartText, ref goPanel5, Vector3.one, Vector3.zero, "Under");
        // An empty name only stops the current music, leaving the ending question silent.
        setBgm(string.Empty);
        // Waits before switching goAllNoneActive off.
        yield return new WaitForSeconds(1.3f);
        goAllNoneActive.SetActive(false);
    }

    /// <summary>
    /// strArrArg holds the answer and the stage. At stage 1, "Yes" picks ending 1 and "No" asks a
    /// second question. At stage 2, the buttons carry swapped answers.
    /// </summary>
    public void ctrlEndingYesNoBtn(string[] strArrArg) {
        // The answer in strArrArg[0] picks the branch.
        switch (strArrArg[0]) {
            case "Yes":
                #region True
                // The stage only decides which button plays its tap animation.
                switch (strArrArg[1]) {
                    case "1":
                        S_Ending.goObjYes.GetComponent<TweenScale>().ResetToBeginning();
                        S_Ending.goObjYes.GetComponent<TweenScale>().Play();
                    break;
                    case "2":
                        S_Ending.goObjNo.GetComponent<TweenScale>().ResetToBeginning();
                        S_Ending.goObjNo.GetComponent<TweenScale>().Play();
                    break;
                }   // switch (strArrArg[1]) End
                // Saves "Start1", so a restart now replays ending 1.
                iEndingType = 1;
                gcPP.setPPEndingState("Start1");
                goAllNoneActive.SetActive(true);
                startFadeInOut();
                AdsManager.instance.ctrlShowIcon(1, false);
                StartCoroutine("scEnding");
                #endregion
            break;
            // The "No" branch either moves to the second question or picks ending 2.
            case "No":
                // Stage 1 "No" leads to the second question. Stage 2 "No", which the Yes button
                // sends, picks ending 2.
                switch (strArrArg[1]) {
                    case "1":
                        goAllNoneActive.SetActive(true);
                        S_Ending.goObjNo.GetComponent<TweenScale>().ResetToBeginning();
                        S_Ending.goObjNo.GetComponent<TweenScale>().Play();
                        // After this swap, pressing Yes sends {"No","2"} and leads to ending 2,
                        // while pressing No sends {"Yes","2"} and leads to ending 1. Ending 2 is
                        // reached only by No followed by Yes.
                        S_Ending.goObjYes.GetComponent<BtnMng>().strArrArg = new string[] { "No", "2" };
                        S_Ending.goObjNo.GetComponent<BtnMng>().strArrArg = new string[] { "Yes", "2" };
                        startFadeInOut();
                        StartCoroutine("scTextNext");
                    break;
                    // Reached from the Yes button after the swap.
                    case "2":
                        goAllNoneActive.SetActive(true);
                        // Saves "Start2", so a restart now replays ending 2.
                        iEndingType = 2;
                        gcPP.setPPEndingState("Start2");
                        S_Ending.goObjYes.GetComponent<TweenScale>().ResetToBeginning();
                        S_Ending.goObjYes.GetComponent<TweenScale>().Play();
                        startFadeInOut();
                        AdsManager.instance.ctrlShowIcon(1, false);
                        StartCoroutine("scEnding");
                    break;
                }   // switch (strArrArg[1]) End
            break;
        }   // switch (strArrArg[0]) End
    }

    /// <summary>
    /// Under the fade, the question text is replaced with "EndStartText2" and the No button is
    /// reset to scale 1.
    /// </summary>
    IEnumerator scTextNext() {
        yield return new WaitForSeconds(1.1f);
        S_Ending.goObjNo.GetComponent<TweenScale>().enabled = false;
        S_Ending.goObjNo.GetComponent<TweenScale>().ResetToBeginning();
        S_Ending.goObjNo.transform.localScale = Vector3.one;
        // The first question text is removed before the second one is loaded.
        Destroy( S_Ending.goEndStartText);
        S_Ending.goEndStartText = null;
        Resources.UnloadUnusedAssets();
        S_Ending.goEndStartText = MyMethod.setInstantiate(strGameResPath + "Ending/EndStartText2");
        MyMethod.setParrent(ref S_Ending.goEndStartText, ref goPanel5, Vector3.one, Vector3.zero, "Under");
        yield return new WaitForSeconds(1.3f);
        goAllNoneActive.SetActive(false);
    }


    /// <summary>
    /// Runs under the fade. It picks the music, removes the question buttons and text, and shows
    /// Next with epilogue page 1.
    /// </summary>
    IEnumerator scEnding() {
        yield return new WaitForSeconds(1.1f);
        #region True
        // Ending 1 plays BGM3 and ending 2 plays BGM2.
        if (iEndingType == 1) {
            setBgm("BGM3");
            S_Ending.goObjNo.GetComponent<TweenScale>().enabled = false;
        } else {
            setBgm("BGM2");
            S_Ending.goObjYes.GetComponent<TweenScale>().enabled = false;
        }
        // Both buttons are removed whatever the answer.
        if (S_Ending.goObjNo) {
            Destroy(S_Ending.goObjNo);
            S_Ending.goObjNo = null;
        }
        if (S_Ending.goObjYes) {
            Destroy(S_Ending.goObjYes);
            S_Ending.goObjYes = null;
        }
        if (S_Ending.goEndStartText) {
            Destroy(S_Ending.goEndStartText);
            S_Ending.goEndStartText = null;
        }
        Resources.UnloadUnusedAssets();
        // Next is turned on here and starts the paging through epilogues.
        S_Ending.goObjNext.SetActive(true);
        setEpilogue(1);

        yield return new WaitForSeconds(1.3f);
        goAllNoneActive.SetActive(false);
        #endregion
    }
    /// <summary>
    /// strArrArg[0] is the page to show, carried on the Next button. In ending 2, the page after
    /// the last one (iTrueEndNo + 1) starts the last level-up instead of showing a page.
    /// </summary>
    public void nextEpilogue(string[] strArrArg) {
        // Only ending 2 checks for the last-level-up page.
        if (iEndingType == 2) {
            // If iTrueEndNo is 3, the button sends "4" after page 3 and setLastLvUp runs.
            if (strArrArg[0] == (iTrueEndNo + 1).ToString()) {
                setLastLvUp();
            } else {
                S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
                S_Ending.goObjNext.GetComponent<TweenScale>().Play();
                goAllNoneActive.SetActive(true);
                // The button's argument is raised by one, so a button that sent "2" sends "3" on
                // the next tap.
                S_Ending.goObjNext.GetComponent<BtnMng>().strArrArg = new string[] { (int.Parse(strArrArg[0]) + 1).ToString() };
                startFadeInOut();
                // The page number is parsed here and passed to the coroutine as an int.
                StartCoroutine("scNextEpilogue", int.Parse(strArrArg[0]));
            }
        } else {
            // Ending 1 always shows the requested page. setEpilogue itself handles the page after
            // its last one.
            S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
            S_Ending.goObjNext.GetComponent<TweenScale>().Play();
            goAllNoneActive.SetActive(true);
            S_Ending.goObjNext.GetComponent<BtnMng>().strArrArg = new string[] { (int.Parse(strArrArg[0]) + 1).ToString() };
            startFadeInOut();
            StartCoroutine("scNextEpilogue", int.Parse(strArrArg[0]));
        }
    }
    /// <summary>
    /// The page changes under the fade, and the Next button is reset if it still exists.
    /// setEpilogue may already have destroyed it on the last ending-1 page.
    /// </summary>
    IEnumerator scNextEpilogue(int iNum) {
        yield return new WaitForSeconds(1.1f);
        // setEpilogue may destroy goObjNext, which is why the next line checks it.
        setEpilogue(iNum);
        if (S_Ending.goObjNext) {
            S_Ending.goObjNext.GetComponent<TweenScale>().enabled = false;
            S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
            S_Ending.goObjNext.transform.localScale = Vector3.one;
        }
        yield return new WaitForSeconds(1.3f);
        goAllNoneActive.SetActive(false);
    }
    /// <summary>
    /// Starts the final true-ending scene.
    /// </summary>
    public void setLastLvUp() {
        #region True
        // Marks the ending as finished.
        bEndNowFlg = true;
        goAllNoneActive.SetActive(true);
        // Once bEndingEnd is set, addExp, setHeader, openPopUp, closePopUp and closeLvUpResult all
        // take their after-ending paths.
        bEndingEnd = true;
        S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
        S_Ending.goObjNext.GetComponent<TweenScale>().Play();
        // The scene itself is built in scLastLvUp.
        StartCoroutine("scLastLvUp");
        #endregion
    }
    /// <summary>
    /// Under the fade, it clears the ending screens, rebuilds the background, character, title and
    /// header, and prepares the character for one more level-up, which the addExp call at the end
    /// starts.
    /// </summary>
    IEnumerator scLastLvUp() {
        yield return new WaitForSeconds(0.5f);
        S_Ending.goObjNext.GetComponent<TweenScale>().enabled = false;
        S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
        S_Ending.goObjNext.transform.localScale = Vector3.one;
        startFadeInOut();
        yield return new WaitForSeconds(1.1f);
        goAllNoneActive.SetActive(false);
        // The ending screen and the current epilogue page are both destroyed.
        Destroy(S_Ending.goObj);
        S_Ending.goObj = null;
        Destroy(S_Ending.goEpilogue);
        S_Ending.goEpilogue = null;
        S_Ending = new MyDataType.ObjEnding();
        Resources.UnloadUnusedAssets();

        // The background and character are built for the saved level.
        createBg();
        createChara();
        goTrueEndTitle = MyMethod.setInstantiate(strGameResPath + "TrueEndTitle");
        MyMethod.setParrent(ref goTrueEndTitle, ref goPanel2, Vector3.one, new Vector3(0, -435.7f, 0), "Under");
        // The header is built again, with the item button disabled because bEndingEnd is now set.
        setHeader();
        // bEnding is cleared, so setLvUpEffect runs the evolution effect and no longer the ending.
        bEnding = false;
        // bLastSceneFlg stops Update from spawning timed food from now on.
        bLastSceneFlg = true;

        // A fully opaque dark background, with its tween turned off, sits behind the character.
        goLvUpBeforeBg = MyMethod.setInstantiate(strGameResPath + "LvUpBeforeBg");
        MyMethod.setParrent(ref goLvUpBeforeBg, ref goPanel2, Vector3.one, Vector3.zero, "Under");
        goLvUpBeforeBg.GetComponent<TweenAlpha>().enabled = false;
        goLvUpBeforeBg.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        yield return new WaitForSeconds(0.5f);
        // The same freeze as in addExp's level-up setup, except the character is moved straight to
        // the level-up spot and not tweened there.
        S_ObjChara.twpObj.enabled = false;
        S_ObjChara.twpObjImgChara.enabled = false;
        S_ObjChara.uisaObjImgChara.enabled = false;
        S_ObjChara.bcObjImgChara.enabled = false;
        S_ObjChara.goObjImgEat.SetActive(false);
        S_ObjChara.goObjImgSerif.SetActive(false);
        S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString("00") + "_0";
        S_ObjChara.uisObjImgChara.depth = 20002;
        goPanel3.SetActive(false);

        goPanel4.SetActive(false);
        S_ObjChara.twpObj.from = S_ObjChara.goObj.transform.localPosition;
        // The level-up spot comes from the current level's entry.
        S_ObjChara.twpObj.to = arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos;
        MyMethod.setLocalRotate(ref S_ObjChara.goObjImgChara, Vector3.zero);
        // The character is placed there directly.
        S_ObjChara.goObj.transform.localPosition = arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos;
        yield return new WaitForSeconds(0.8f);
        // addExp(3) adds type-3 experience. With bEndingEnd set, a level-up takes the branch that
        // raises the level and calls setLvUpEffect at once.
        addExp(3);
    }
    /// <summary>
    /// iNum is the page number, starting at 1. For ending 1, the page after the last (iBadEndNo +
    /// 1) turns the current page into the title screen instead of loading a new one.
    /// </summary>
    public void setEpilogue(int iNum) {
        // iEndingType 1 takes the first branch. Every other value is treated as ending 2.
        switch (iEndingType) {
            case 1:     // Badエンディングの場合
                // The old page is kept only on the ending-1 title step, because that step reuses
                // it.
                if (S_Ending.goEpilogue && iNum != iBadEndNo + 1) {
                    Destroy(S_Ending.goEpilogue);
                    S_Ending.goEpilogue = null;
                    Resources.UnloadUnusedAssets();
                }
                // Other ending-1 pages load "BadEpilogue{n}".
                if (iNum != iBadEndNo + 1) {
                    S_Ending.goEpilogue = MyMethod.setInstantiate(strGameResPath + "Ending/BadEpilogue" + iNum.ToString());
                } else {
                    // bad end
                    gcPP.setPPEndingState("End1");
                    // On the title step, the state is saved as "End1", the page text is hidden and
                    // the title shown, Next is removed, Reset appears, and input stays blocked for
                    // 1 s.
                    goAllNoneActive.SetActive(true);
                    // Both sprites sit on the same page object.
                    S_Ending.goEpilogue.transform.FindChild("ImgText").GetComponent<UISprite>().enabled = false;
                    S_Ending.goEpilogue.transform.FindChild("BadEndTitle").GetComponent<UISprite>().enabled = true;
                    // Next is destroyed, so no more pages can be requested.
                    Destroy(S_Ending.goObjNext);
                    S_Ending.goObjNext = null;
                    Resources.UnloadUnusedAssets();
                    // Reset is turned on here.
                    S_Ending.goObjReset.SetActive(true);
                    // scBadEndTitle switches goAllNoneActive off after one second.
                    StartCoroutine("scBadEndTitle");
                }
                break;
            default:		// Trueエンディングの場合
                // Ending-2 pages are always loaded fresh as "TrueEpilogue{n}".
                if (S_Ending.goEpilogue && iNum != iTrueEndNo + 1) {
                    Destroy(S_Ending.goEpilogue);
                    S_Ending.goEpilogue = null;
                    Resources.UnloadUnusedAssets();
                }
                // The page is built from the number, for example "Ending/TrueEpilogue2".
                S_Ending.goEpilogue = MyMethod.setInstantiate(strGameResPath + "Ending/TrueEpilogue" + iNum.ToString());
                break;
        }       // switch End
        // Parenting to panel 5 is skipped when iNum equals iTrueEndNo + 1.
        if (iNum != iTrueEndNo + 1) {
            MyMethod.setParrent(ref S_Ending.goEpilogue, ref goPanel5, Vector3.one, Vector3.zero, "Under");
        }
    }
    /// <summary>
    /// Waits one second after the title appears before switching goAllNoneActive off.
    /// </summary>
    IEnumerator scBadEndTitle() {
        yield return new WaitForSeconds(1f);
        goAllNoneActive.SetActive(false);
    }

    /// <summary>
    /// Animates the right Reset button: the one made in closeLvUpResult when the state is "End2",
    /// otherwise the one on the ending screen. It then opens the confirm window.
    /// </summary>
    public void resetGameData() {
        goAllNoneActive.SetActive(true);
        // "End2" uses the Reset button built in closeLvUpResult.
        if (gcPP.strEndingState == "End2") {
            goTrueEndReset.GetComponent<TweenScale>().ResetToBeginning();
            goTrueEndReset.GetComponent<TweenScale>().Play();
        } else {
            S_Ending.goObjReset.GetComponent<TweenScale>().ResetToBeginning();
            S_Ending.goObjReset.GetComponent<TweenScale>().Play();
        }
        // The confirm window is built in the coroutine.
        StartCoroutine("scResetGameData");
    }
    /// <summary>
    /// After the 0.5 s tween, the same button is stopped and reset to scale 1, and "ResetWindow" is
    /// built with its Yes and No buttons.
    /// </summary>
    IEnumerator scResetGameData() {
        yield return new WaitForSeconds(0.5f);
        if (gcPP.strEndingState == "End2") {
            goTrueEndReset.GetComponent<TweenScale>().enabled = false;
            goTrueEndReset.GetComponent<TweenScale>().ResetToBeginning();
            goTrueEndReset.transform.localScale = Vector3.one;
        } else {
            S_Ending.goObjReset.GetComponent<TweenScale>().enabled = false;
            S_Ending.goObjReset.GetComponent<TweenScale>().ResetToBeginning();
            S_Ending.goObjReset.transform.localScale = Vector3.one;
        }
        // The window goes on panel 5.
        S_Reset.goObj = MyMethod.setInstantiate(strGameResPath + "ResetWindow");
        MyMethod.setParrent(ref S_Reset.goObj, ref goPanel5, Vector3.one, Vector3.zero, "Under");
        S_Reset.goObjNo = S_Reset.goObj.transform.FindChild("No").gameObject;
        S_Reset.goObjYes = S_Reset.goObj.transform.FindChild("Yes").gameObject;
        goAllNoneActive.SetActive(false);
    }

    /// <summary>
    /// The No button closes the window after its 0.5 s tween.
    /// </summary>
    public void closeResetGameData() {
        goAllNoneActive.SetActive(true);
        S_Reset.goObjNo.GetComponent<TweenScale>().ResetToBeginning();
        S_Reset.goObjNo.GetComponent<TweenScale>().Play();
        StartCoroutine("scCloseResetGameData");
    }

    /// <summary>
    /// Closes the window, then switches goAllNoneActive off.
    /// </summary>
    IEnumerator scCloseResetGameData() {
        yield return new WaitForSeconds(0.5f);
        execCloseResetGameWindow();
        goAllNoneActive.SetActive(false);
    }

    /// <summary>
    /// Destroys the window, resets its holder and unloads assets. scExecResetGameData uses this
    /// too.
    /// </summary>
    public void execCloseResetGameWindow() {
        Destroy(S_Reset.goObj);
        S_Reset.goObj = null;
        S_Reset = new MyDataType.ObjReset();
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// The Yes button wipes all progress and restarts from the opening.
    /// </summary>
    public void execResetGameData() {
        goAllNoneActive.SetActive(true);
        S_Reset.goObjYes.GetComponent<TweenScale>().ResetToBeginning();
        S_Reset.goObjYes.GetComponent<TweenScale>().Play();
        StartCoroutine("scExecResetGameData");
    }
    /// <summary>
    /// Fade, then a full teardown and restart.
    /// </summary>
    IEnumerator scExecResetGameData() {
        yield return new WaitForSeconds(0.5f);
        startFadeInOut();
        yield return new WaitForSeconds(1.1f);
        // Every ending flag and holder is cleared before the saved data is reset.
        bEndNowFlg = false;
        goRoseFall.SetActive(false);
        goAllNoneActive.SetActive(false);
        execCloseResetGameWindow();
        Destroy(S_Ending.goObj);
        S_Ending.goObj = null;
        Destroy(S_Ending.goEpilogue);
        S_Ending.goEpilogue = null;
        S_Ending = new MyDataType.ObjEnding();
        // setPPResetGameData resets the saved data, and the cached values are loaded again further
        // down.
        gcPP.setPPResetGameData();
        // Clears the ending flags.
        bEnding = false;
        bEndingEnd = false;
        bLastSceneFlg = false;
        if (goBg) {
            Destroy(goBg);
            goBg = null;
        }
        if (S_Header.goObj) {
            Destroy(S_Header.goObj);
            S_Header = new MyDataType.ObjHeaderType();
        }
        if (S_ObjChara.goObj) {
            Destroy(S_ObjChara.goObj);
            S_ObjChara = new MyDataType.ObjCharaType();
        }
        if (goTrueEndReset) {
            Destroy(goTrueEndReset);
            goTrueEndReset = null;
        }
        if (goTrueEndTitle) {
            Destroy(goTrueEndTitle);
            goTrueEndTitle = null;
        }
        // The food list and the saved food counts are reset, as in scEndingStart.
        listFoodAppear = new List<MyDataType.ObjFoodType>();
        // 餌の情報を初期化する
        gcPP.setPPInitFoodAppearNum(1);
        gcPP.setPPInitFoodAppearNum(2);
        gcPP.setPPInitFoodAppearNum(3);
        Resources.UnloadUnusedAssets();
        bEnding = false;
        bLvUp = false;

        // The level, opening state, money and items are loaded again, so setOpeningDisplay and the
        // later setGameDisplay see the reset values.
        gcPP.getPPNowLv();
        gcPP.getPPOpeningState();
        gcPP.getPPHaveMoney();
        gcPP.getPPHaveItem();
        // Only the cached ending state is cleared here.
        gcPP.strEndingState = string.Empty;
        // The game starts over from the opening.
        setOpeningDisplay();
    }

    /// <summary>
    /// Each fade is a new "FadeInOut" object on panel 5. When its alpha tween ends, endFadeInOut
    /// destroys it.
    /// </summary>
    public void startFadeInOut() {
        goFadeInOut = MyMethod.setInstantiate(strCommonResPath + "FadeInOut");
        // フェードは最前面のパネル配下に置く
        MyMethod.setParrent(ref goFadeInOut, ref goPanel5, Vector3.one, Vector3.zero, "None");
        // The object's TweenAlpha drives the fade.
        twaFadeInOut = goFadeInOut.GetComponent<TweenAlpha>();
        // EventDelegate.Set replaces any earlier handlers on onFinished, so endFadeInOut is the
        // only callback.
        EventDelegate.Set(twaFadeInOut.onFinished, new EventDelegate.Callback(endFadeInOut));
    }

    /// <summary>
    /// Destroys the fade object and clears both references.
    /// </summary>
    public void endFadeInOut() {
        Destroy(goFadeInOut);
        goFadeInOut = null;
        twaFadeInOut = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 初回レビュー時の報酬付与とレビューページ表示
    /// </summary>
    public void callReview() {
        // The reward is given only on the first review: one item is added, the review is recorded,
        // and gcApp.AndroidReviewUrl is opened. Later calls do nothing, and the settings popup
        // disables the button once iReview is 1.
        if (gcPP.iReview == 0) {
            gcPP.setPPHaveItem(gcPP.iHaveItem + 1);
            gcPP.setPPReview();
            // The page opens only after the reward is saved.
            Application.OpenURL (gcApp.AndroidReviewUrl);
        }
    }

    //----[MSG]----------------------------//
    /// <summary>
    /// Releases the memory.
    /// </summary>
    public void releaseMemory() {
        // Destroys the background and all five panels, with everything placed under them, then
        // unloads the assets they used.
        Destroy(goBg);
		goBg = null;

        // 実体
        Destroy(goPanel1);
        // Each panel is destroyed with all its children.
        Destroy(goPanel2);
        Destroy(goPanel3);
        Destroy(goPanel4);
        Destroy(goPanel5);

        // 参照先
        goPanel1 = null;
        // The panel references are cleared.
        goPanel2 = null;
        goPanel3 = null;
        goPanel4 = null;
        goPanel5 = null;

		// Frees assets once nothing refers to them.
		Resources.UnloadUnusedAssets ();

	}

}
