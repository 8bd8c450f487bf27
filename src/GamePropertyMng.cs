/*
 * Holds the game's tunable settings, shared object references and lookup tables, and fills three
 * of those tables on request. getNextLvExp reads the current level from the PPMng in gcPP and
 * writes the threshold for the next level into iNeedExpNextLv. setFoodSpec allocates and fills
 * fArrFoodSpec. setCharaPosData fills the twelve per-image position records in arrS_CPDT and
 * copies the vertical bounds from the ceiling and floor objects. All three write into public or
 * protected fields that other code reads afterwards, so each must run before the field it fills is
 * used.
 */
using MyLibrary;
using MyLibrary.MyDataType;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// File Name : GamePropertyMng.cs
/// Content	  : データを取得し、保持する
/// Detail	  : データ保持しないが、ロジック的にPropertyの役割も担うクラスは、Propertyと命名しない
/// </summary>
public class GamePropertyMng : MonoBehaviour {

	#region===Variable===

	/// <summary>
	/// HideInInspector only keeps this public field out of the Inspector; other scripts can still
	/// read and assign it.
	/// </summary>
	[HideInInspector]
	public GameObject goUIRoot;			//BgとMain

	/// <summary>
	/// getNextLvExp dereferences gcPP, so it must hold a PPMng before that method is called.
	/// </summary>
	protected AppMng gcApp;				//AppMngのコンポ
	protected PPMng gcPP;				//PPMngのコンポ
	protected AdsManager gcAds;			//AdsManagerのコンポ
	protected CharaCtrl gcChara;        //CharaCtrlのコンポ
	protected NGUIUtilScalableUIRoot gcNGUIScalable;    //NGUIUtilScalableUIRootのコンポ

	/// <summary>
	/// Public fields without HideInInspector are shown in the Inspector, so their values come from
	/// there rather than from code in this class.
	/// </summary>
	public int iMaxLv;					//育成最大レベル
	public int iOpeningNum;				//Opening数
	public int iHaveMaxMoney;			//桜味ジャムの所持上限
	public int iHaveMaxItem;			//桃味ジャムの所持上限
	public int iItemPrice;				//桃味ジャムの価格
	public int iMaxItemBuyNum;			//桃味ジャム一気に買える最大個数
	public int iMaxHelpNum;				//HELPを見れるMAXページ数
	public string strCommonResPath;		//共通で使うResフォルダ内パス
	public string strOpeningResPath;	//オープニング用のResフォルダ内パス
	public string strGameResPath;		//取得するリソースのフォルダパス

	[HideInInspector]
	public bool bItemUseFlg;			//桃味ジャムのUse中はTrue
	public float fItemUseTime;			//桃味ジャムの使用可能時間
	[HideInInspector]
	public float fItemUseTimer;			//桃味ジャムの使用タイマー
	public GameObject goPanel1;			//ゲーム時のstage1
	public GameObject goPanel2;			//ゲーム時のstage2
	public GameObject goPanel3;			//ゲーム時のstage3
	public GameObject goPanel4;			//ゲーム時のstage4
	public GameObject goPanel5;			//ゲーム時のstage5
	protected GameObject goBg;			//背景オブジェ
	protected GameObject goStage7Ef;	//ごちそうさま仙くん背景用
	protected GameObject goStage12Ef;	//祝子背景用
	protected GameObject goStageMoyaEf;	//ごちそうさま仙くん窓用
	[HideInInspector]
	public GameObject goWallTop;		//天井オブジェ
	[HideInInspector]
	public GameObject goWallDown;		//床オブジェ
	public GameObject goWallRight;		//右壁オブジェ
	protected GameObject goWallLeft;	//左壁オブジェ
	public GameObject goCoinParticle;	//桜ジャム生成のParticle
	public GameObject goTapParticle;	//タップの時のParticle
	public GameObject goAttackParticle;	//卵からResultに変化する時のParticle
	public GameObject goRoseFall;		//桜ジャム生成時の花びら
	[HideInInspector]
	public bool bPopUpFlg;				//ポップアップ表示中はTrue
	protected float fFoodAppearTimer;	//ごはんが来るまでの時間を取る用のタイマー
	/// <summary>
	/// fFoodAppearTimeItem has the same role for the peach jam boost, so there are two intervals to
	/// keep consistent.
	/// </summary>
	public float fFoodAppearTime;		//ごはんが来るまでの時間
	public float fFoodAppearTimeItem;	//桃味ジャム使用時のごはんが来るまでの時間
	[HideInInspector]
	public float fFoodInterval;			//ごはんの間隔

	[HideInInspector]
	public AudioSource asBgm;			//BGM音声
	[HideInInspector]
	public AudioSource asOneShot;		//OneShot音声を再生する用
	[HideInInspector]
	public EnumCharaState E_CharaState;	//キャラクターの状態
	[HideInInspector]
	public ObjCharaType S_ObjChara;		//猫自体はこの名前のオブジェクトにセットされる
	[HideInInspector]
	public int iNeedExpNextLv;			//次のレベルになるまでに必要なExp
	[HideInInspector]
	public AudioSource asCharaVoice;	//キャラクターの声を出す用
	[HideInInspector]
	public bool bLvUp;					//レベルアップ演出中はTrue
	[HideInInspector]
	public GameObject goLvUpBeforeBg;	//レベルアップするときの背景
	[HideInInspector]
	public GameObject goLvUpBeforeWhite;	//レベルアップ演出の時の背景の光1
	[HideInInspector]
	public GameObject goLvUpBeforeWhite2;	//レベルアップ演出の時の背景の光2
	[HideInInspector]
	public GameObject goLvUpEvoChara;		//レベルアップ演出の時の猫のたまご
	[HideInInspector]
	public GameObject goLvUpResult;		//レベルアップ演出結果の猫
	[HideInInspector]
	public GameObject goLvUpResultGrow;    //レベルアップ演出結果の猫-育成ポップアップ用

	public int iFoodMaxNum;				//生成できるごはんの最大個数
	[HideInInspector]
	public int iListFoodNum;			//Listの中にあるごはんの個数
	/// <summary>
	/// Null until setFoodSpec runs. Row 0 and any food type outside 1–3 carry no data, and the flag
	/// column is stored as a float because the whole table is float.
	/// </summary>
	protected float[,] fArrFoodSpec;	//ごはんの特性の事。行はObjFoodTypeの値、列は下記で。
										//[,0](iRank、ごはんの質。倍率になるらしい)
										//[,1](fExp、食ったら貰える育成経験値)[]
										//[,2](fSpawnToFinishTime、存在有効時間)
										//[,3](bExceedFlag、貧食フラグ。1でオンのよう)
	public int iFoodNRate;				//ごはん(N)の出現率
	/// <summary>
	/// The normal and item variants form two separate rate sets; nothing here ties them to a fixed
	/// total.
	/// </summary>
	public int iFoodRRate;				//ごはん(R)の出現率
	public int iFoodSRRate;				//ごはん(SR)の出現率
	public int iFoodNRateItem;			//桃味ジャムでのごはん(N)の出現率
	public int iFoodRRateItem;			//桃味ジャムでのごはん(R)の出現率
	public int iFoodSRRateItem;			//桃味ジャムでのごはん(SR)の出現率
	[HideInInspector]
	public List<string> listFoodEat = new List<string>();			//食べてる最中のごはんのオブジェ名が入ってる。食べ終わった時に消したい
																	//食べられ中に別のごはんを食う事が出来ないので、追加は1つ。不都合あるなら変える
	[HideInInspector]
	public List<ObjFoodType> listFoodAppear = new List<ObjFoodType>();		//ゲーム中に出現したごはんの配列
	[HideInInspector]
	public CharaPosDataType[] arrS_CPDT = new CharaPosDataType[12];		// 0-11 -> img1-12 : キャラクターの位置情報配列
	[HideInInspector]
	public Vector3 v3MoneyPos;			//お金とるタイミングでのキャラクターの位置情報

	protected GameObject goOPEDBg;		//オープニングとEDの背景となる黒いオブジェクト
	protected GameObject goOpening;		//オープニングのNGUIオブジェ
	protected GameObject goOPTap;		//オープニングのタップ可能エリア
	protected BtnMng bmOPTap;			//goOPTapのコンポ
	protected TweenScale twsOPTap;		//goOPTapのコンポ
	protected ObjHeaderType S_Header;	//ヘッダーの情報
	[HideInInspector]
	public ObjPopUpHelp S_Help;			//ヘルプ用の構造体
	[HideInInspector]
	public ObjPopUpGallery S_Gallery;	//ギャラリー用の構造体
	/// <summary>
	/// Starts at 1, so page numbers are 1-based.
	/// </summary>
	[HideInInspector]
	public int iGalleryPageNum = 1;		//ギャラリーのページ数
	[HideInInspector]
	public ObjPopUpGalleryPage S_GalleryPage;	//ギャラリーのPage用
	[HideInInspector]
	public ObjPopUpGalleryDetailBg S_GalleryDetailBg;		//ギャラリーの背景詳細用ポップアップの変数
	[HideInInspector]
	public ObjPopUpGalleryDetailChara S_GalleryDetailChara;	//ギャラリーの猫詳細用ポップアップの変数
	[HideInInspector]
	public ObjPopUpItemAndShop S_ItemAndShop;				//お宝とアイテムショップポップアップの変数
	[HideInInspector]
	public ObjPopUpItemBuyEnd S_ItemBuyEnd;					//お宝とアイテムショップで買ったとき用のポップアップの変数
	[HideInInspector]
	public ObjPopUpSetting S_Setting;						//設定用ポップアップの変数
	[HideInInspector]
	public GameObject goItemUseBg;		//桃味ジャム使用中背景
	protected Help gcHelp;				//Helpコンポ
	protected ItemShop gcItem;			//ItemShopコンポ
	private float fCYPosDiff = -25.0f;	//Setting用の定数

	[HideInInspector]
	public bool bEndingEnd;				//Endingが終わるのを保証する用
	[HideInInspector]
	public ObjEnding S_Ending;			//Endingに使うGameObject用。Endingで色々使うが、使わないのもある。
	[HideInInspector]
	public ObjReset S_Reset;			//Reset上がりの煽りに使うGameObject用。エンディング関数で設定してるよ

	[HideInInspector]
	public bool bEnding;				//Endingになるときに使う
	[HideInInspector]
	public int iEndingType;				//Endingの種類
	/// <summary>
	/// Both ending numbers are fields rather than constants, so a subclass or scene code can see
	/// them but they are not compile-time values.
	/// </summary>
	protected int iTrueEndNo = 6;		//Trueエンディングの番号
	protected int iBadEndNo = 5;		//Badエンディングの番号

	[HideInInspector]
	public GameObject goTrueEndTitle;	//Trueエンディング用の労いポップアップのオブジェ
	[HideInInspector]
	public GameObject goTrueEndReset;	//Trueエンディング用の煽りポップアップのオブジェ
	public GameObject goAllNoneActive;	//全部Active解除したいときにここに入れてる親オブジェ用
	protected GameObject goFadeInOut;   //フェード用のオブジェ
	protected GameObject goPopUpBgBlack;//白背景だからもっと黒くしたい時
	protected TweenAlpha twaFadeInOut;  //フェード用のコンポ

	protected GameObject goTmp;         //いろんな時用の一時的に値を入れるためのオブジェ

	#endregion

	/// <summary>
	/// Maps the level the player is about to reach to the experience it requires. For example, with
	/// gcPP.iNowlv at 4, the switch value is 5 and iNeedExpNextLv becomes 430; at level 1 it
	/// becomes 70.
	/// </summary>
	public void getNextLvExp() {

		// Switching on the next level rather than the current one means case 2 holds the
		// requirement for leaving level 1.
		switch (gcPP.iNowlv + 1) {
		case 2:
			iNeedExpNextLv = 70;
			break;
		case 3:
			iNeedExpNextLv = 160;
			break;
		case 4:
			iNeedExpNextLv = 280;
			break;
		case 5:
			iNeedExpNextLv = 430;
			break;
		case 6:
			iNeedExpNextLv = 610;
			break;
		case 7:
			iNeedExpNextLv = 820;
			break;
		case 8:
			iNeedExpNextLv = 1070;
			break;
		case 9:
			iNeedExpNextLv = 1340;
			break;
		case 10:
			iNeedExpNextLv = 1650;
			break;
		case 11:
			iNeedExpNextLv = 2010;
			break;
		case 12:
			iNeedExpNextLv = 2430;
			break;
		// Level 12 and above, and any value below 2 (a current level of 0 or less), fall back to
		// 2430, the same value as reaching level 12.
		default:
			iNeedExpNextLv = 2430;
			break;
		}
	}

	/// <summary>
	/// エサごとの特性をセット
	/// </summary>
	protected void setFoodSpec() {
		// A 4×4 array lets food types 1–3 index rows directly. Row 0 is left at zeros, and calling
		// this again replaces the whole table.
		fArrFoodSpec = new float[4, 4];
		//1
		fArrFoodSpec[1, 0] = 1;
		fArrFoodSpec[1, 1] = 3;
		// 60 * 3 gives 180, the same lifetime for all three food types.
		fArrFoodSpec[1, 2] = 60 * 3;
		// The flag is stored as 1.0f because the table is float; readers have to compare it
		// numerically.
		fArrFoodSpec[1, 3] = 1;
		//2
		fArrFoodSpec[2, 0] = 2;
		fArrFoodSpec[2, 1] = 5;
		fArrFoodSpec[2, 2] = 60 * 3;
		fArrFoodSpec[2, 3] = 1;
		//3
		fArrFoodSpec[3, 0] = 3;
		fArrFoodSpec[3, 1] = 10;
		fArrFoodSpec[3, 2] = 60 * 3;
		fArrFoodSpec[3, 3] = 1;
	}

	/// <summary>
	/// 猫の画像位置データをセットする. arrS_CPDTに入る
	/// </summary>
	public void setCharaPosData() {
		// Iterates by the array's length, so each index from 0 to 11 is handled once.
		for( int j = 0; j < arrS_CPDT.Length; j++ ) {
			//これ. データ増減無いから、直||
			switch( j + 1 ) {
			case 1://卵
				arrS_CPDT[j].fXposMin = -234.0f;
				arrS_CPDT[j].fXposMax = 234.0f;
				arrS_CPDT[j].fXPosEatDiff = 59.6f;
				arrS_CPDT[j].fYPosEatDiff = 84.9f;
				arrS_CPDT[j].fXPosParticleDiff = -5.0f;
				arrS_CPDT[j].fYPosParticleDiff = 65.0f;
				arrS_CPDT[j].fYPosPivotDiff = -151.0f;
				arrS_CPDT[j].fYPosDepth = 100.0f;
				// The level-up offset is zero for every image except 12, which is the only one
				// shifted upward.
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 2://あかいけ
				arrS_CPDT[j].fXposMin = -230.0f;
				arrS_CPDT[j].fXposMax = 230.0f;
				arrS_CPDT[j].fXPosEatDiff = 85.12f;
				arrS_CPDT[j].fYPosEatDiff = 74.0f;
				arrS_CPDT[j].fXPosParticleDiff = -8.0f;
				arrS_CPDT[j].fYPosParticleDiff = 55.0f;
				arrS_CPDT[j].fYPosPivotDiff = -146.1f;
				arrS_CPDT[j].fYPosDepth = 100.0f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 3://ドロリッチ
				arrS_CPDT[j].fXposMin = -230.0f;
				arrS_CPDT[j].fXposMax = 230.0f;
				arrS_CPDT[j].fXPosEatDiff = 142.39f;
				arrS_CPDT[j].fYPosEatDiff = 92.0f;
				arrS_CPDT[j].fXPosParticleDiff = -8.0f;
				arrS_CPDT[j].fYPosParticleDiff = 42.0f;
				arrS_CPDT[j].fYPosPivotDiff = -143.0f;
				arrS_CPDT[j].fYPosDepth = 100.0f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 4://ガダマダ
				arrS_CPDT[j].fXposMin = -200.0f;
				arrS_CPDT[j].fXposMax = 200.0f;
				arrS_CPDT[j].fXPosEatDiff = 88.3f;
				arrS_CPDT[j].fYPosEatDiff = 75.1f;
				arrS_CPDT[j].fXPosParticleDiff = -3.7f;
				arrS_CPDT[j].fYPosParticleDiff = 75.1f;
				arrS_CPDT[j].fYPosPivotDiff = -121.4f;
				arrS_CPDT[j].fYPosDepth = 115.0f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 5://オレンジマダ
				arrS_CPDT[j].fXposMin = -200.0f;
				arrS_CPDT[j].fXposMax = 200.0f;
				arrS_CPDT[j].fXPosEatDiff = 86.56f;
				arrS_CPDT[j].fYPosEatDiff = 84.1f;
				arrS_CPDT[j].fXPosParticleDiff = -3.7f;
				arrS_CPDT[j].fYPosParticleDiff = 48.7f;
				arrS_CPDT[j].fYPosPivotDiff = -190.0f;
				arrS_CPDT[j].fYPosDepth = 122.0f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 6://シロビット
				arrS_CPDT[j].fXposMin = -212.0f;
				arrS_CPDT[j].fXposMax = 212.0f;
				arrS_CPDT[j].fXPosEatDiff = 147.54f;
				arrS_CPDT[j].fYPosEatDiff = 69.3f;
				arrS_CPDT[j].fXPosParticleDiff = -17.96f;
				arrS_CPDT[j].fYPosParticleDiff = 69.3f;
				arrS_CPDT[j].fYPosPivotDiff = -127.0f;
				arrS_CPDT[j].fYPosDepth = 126.0f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 7://オオネコエリート
				arrS_CPDT[j].fXposMin = -200.0f;
				arrS_CPDT[j].fXposMax = 200.0f;
				arrS_CPDT[j].fXPosEatDiff = 72.1f;
				arrS_CPDT[j].fYPosEatDiff = 95.84f;
				arrS_CPDT[j].fXPosParticleDiff = -3.7f;
				arrS_CPDT[j].fYPosParticleDiff = 48.7f;
				arrS_CPDT[j].fYPosPivotDiff = -127.6f;
				arrS_CPDT[j].fYPosDepth = 118.8f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 8://塔猫
				arrS_CPDT[j].fXposMin = -200.0f;
				arrS_CPDT[j].fXposMax = 200.0f;
				arrS_CPDT[j].fXPosEatDiff = 48.7f;
				arrS_CPDT[j].fYPosEatDiff = 76.2f;
				arrS_CPDT[j].fXPosParticleDiff = -56.0f;
				// Image 8 is one of the cases with a negative particle Y offset, so its particle
				// sits below the reference point instead of above it.
				arrS_CPDT[j].fYPosParticleDiff = -77.0f;
				arrS_CPDT[j].fYPosPivotDiff = -81.5f;
				arrS_CPDT[j].fYPosDepth = 93.54f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 9://ライダー仮面
				arrS_CPDT[j].fXposMin = -200.0f;
				arrS_CPDT[j].fXposMax = 200.0f;
				arrS_CPDT[j].fXPosEatDiff = 129.4f;
				arrS_CPDT[j].fYPosEatDiff = 101.8f;
				arrS_CPDT[j].fXPosParticleDiff = -15.0f;
				arrS_CPDT[j].fYPosParticleDiff = 21.6f;
				arrS_CPDT[j].fYPosPivotDiff = -191.0f;
				arrS_CPDT[j].fYPosDepth = 185.4f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 10://NuNuNuN型
				arrS_CPDT[j].fXposMin = -197.0f;
				arrS_CPDT[j].fXposMax = 197.0f;
				arrS_CPDT[j].fXPosEatDiff = 5.4f;
				arrS_CPDT[j].fYPosEatDiff = 76.54f;
				arrS_CPDT[j].fXPosParticleDiff = -5.0f;
				arrS_CPDT[j].fYPosParticleDiff = -14.0f;
				arrS_CPDT[j].fYPosPivotDiff = -191.0f;
				arrS_CPDT[j].fYPosDepth = 181.0f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 11://Zシャア
				arrS_CPDT[j].fXposMin = -219.0f;
				arrS_CPDT[j].fXposMax = 219.0f;
				arrS_CPDT[j].fXPosEatDiff = 28.13f;
				arrS_CPDT[j].fYPosEatDiff = 59.48f;
				arrS_CPDT[j].fXPosParticleDiff = -5.0f;
				arrS_CPDT[j].fYPosParticleDiff = -14.0f;
				arrS_CPDT[j].fYPosPivotDiff = -232.6f;
				arrS_CPDT[j].fYPosDepth = 248.7f;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 0.0f, 0.0f );
				break;
			case 12://祝子
				arrS_CPDT[j].fXposMin = -206.0f;
				arrS_CPDT[j].fXposMax = 206.0f;
				arrS_CPDT[j].fXPosEatDiff = 100.0f;
				// Image 12 has zero eat and particle Y offsets, unlike the other images.
				arrS_CPDT[j].fYPosEatDiff = 0;
				arrS_CPDT[j].fXPosParticleDiff = -3.7f;
				arrS_CPDT[j].fYPosParticleDiff = 0;
				arrS_CPDT[j].fYPosPivotDiff = -232.6f;
				arrS_CPDT[j].fYPosDepth = 169;
				arrS_CPDT[j].v3LvUpPos = new Vector3( 0.0f, 59.51f, 0.0f );
				break;
			}
			// The Y bounds are written for every entry after the switch, whichever case ran. They
			// are read once from the floor and ceiling local positions, so moving those walls
			// later does not update arrS_CPDT until this method runs again.
			arrS_CPDT[j].fYposMin = goWallDown.transform.localPosition.y;
			arrS_CPDT[j].fYposMax = goWallTop.transform.localPosition.y;
		}
	}
}
