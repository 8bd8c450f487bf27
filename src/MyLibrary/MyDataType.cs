/*
 * Declares the character state enum and plain structs that bundle a scene object with the
 * components and child objects the game code reaches through it, so that a header or popup can be
 * passed around as one value. The structs hold no logic. Being value types, a copy read out of a
 * list or field is separate, so assigning to its fields does not change the stored one.
 */
using UnityEngine;

/// <summary>
/// File Name : MyDataType.cs
/// Content	  : GameMngとGamePropertyMngで使う、オブジェクトとその参照をまとめた構造体
/// </summary>
namespace MyLibrary.MyDataType {

	/// <summary>
	/// キャラクターの状態(CharaCtrlが管理)
	/// </summary>
	public enum EnumCharaState {
		/// <summary>
		/// Being first, Idol is the value 0, which a default or unassigned state takes.
		/// </summary>
		Idol,		//待機
		Move,		//うろうろ移動中
		EatMove,	//ごはんへ移動中
		Eat,		//食事中
		LvUpMove	//レベルアップ演出の位置へ移動中
	}

	/// <summary>
	/// ヘッダーのボタン
	/// </summary>
	public struct ObjHeaderBtn {
		/// <summary>
		/// ObjHeaderType uses this same set of fields for each of its four buttons: item, gallery,
		/// help and setting.
		/// </summary>
		public GameObject goObj;
		public BtnMng bmObj;
		public TweenScale twsObj;
	}

	/// <summary>
	/// ヘッダーのステータス(経験値、レベル、お金)
	/// </summary>
	public struct ObjHeaderStatus {
		public GameObject goObj;
		public GameObject goExp;
		public GameObject goExpText;
		public GameObject goLv;
		public GameObject goMoneyText;
		public UISprite uisExp;
		public UILabel uilExpText;
		public UISprite uisLv;
		public UILabel uilMoneyText;
	}

	/// <summary>
	/// ヘッダー
	/// </summary>
	public struct ObjHeaderType {
		public GameObject goObj;
		public ObjHeaderBtn S_Item;
		public ObjHeaderBtn S_Gallery;
		public ObjHeaderBtn S_Help;
		public ObjHeaderBtn S_Setting;
		public ObjHeaderStatus S_Status;
	}

	/// <summary>
	/// 育成キャラ
	/// </summary>
	public struct ObjCharaType {
		public GameObject goObj;
		public CharaCtrl CharaScript;
		public TweenPosition twpObj;
		public GameObject goObjImgChara;
		public BoxCollider bcObjImgChara;
		public TweenPosition twpObjImgChara;
		public UISprite uisObjImgChara;
		public UISpriteAnimation uisaObjImgChara;
		public GameObject goObjImgEat;
		public GameObject goObjImgSerif;
		public UISprite uisObjImgSerif;
	}

	/// <summary>
	/// 出現中のごはん
	/// </summary>
	public struct ObjFoodType {
		/// <summary>
		/// One entry per food on screen; MyMethod.addListLastFood appends new entries at the end of
		/// the list.
		/// </summary>
		public GameObject goObj;
		/// <summary>
		/// Also used as the object's name and the button argument, all three set together by
		/// MyMethod.addListLastFood and matched by MyMethod.getFoodTargetNum.
		/// </summary>
		public int iNumber;		//ごはんの番号(オブジェ名)
		public int iFoodType;	//ごはんの種類(1:N 2:R 3:SR)
	}

	/// <summary>
	/// キャラクターのレベル毎の位置情報
	/// </summary>
	public struct CharaPosDataType {
		public float fXposMin;
		public float fXposMax;
		public float fYposMin;
		public float fYposMax;
		public float fXPosEatDiff;
		public float fYPosEatDiff;
		public float fXPosParticleDiff;
		public float fYPosParticleDiff;
		public float fYPosPivotDiff;
		public float fYPosDepth;
		public Vector3 v3LvUpPos;
	}

	/// <summary>
	/// ヘルプのポップアップ
	/// </summary>
	public struct ObjPopUpHelp {
		public GameObject goObj;
		/// <summary>
		/// Help.scHelpNext sets uisContents.spriteName to help01, help02 and so on, and hides
		/// goNext on the last page; Help.setHelpNext plays twsNext.
		/// </summary>
		public GameObject goContents;
		public UISprite uisContents;
		public GameObject goNext;
		public BtnMng bmNext;
		public TweenScale twsNext;
	}

	/// <summary>
	/// ギャラリーのポップアップ
	/// </summary>
	public struct ObjPopUpGallery {
		public GameObject goObj;
		public GameObject goObjLeft;
		public GameObject goObjRight;
		public GameObject goObjPageNum;
	}

	/// <summary>
	/// ギャラリーのページ
	/// </summary>
	public struct ObjPopUpGalleryPage {
		public GameObject goObj;
		public GameObject goObjDetail1;
		public GameObject goObjDetail2;
		public GameObject goObjDetail3;
		public GameObject goObjDetail4;
	}

	/// <summary>
	/// ギャラリー詳細の背景
	/// </summary>
	public struct ObjPopUpGalleryDetailBg {
		public GameObject goObj;
		public GameObject goClose;
		public GameObject goVoice;
	}

	/// <summary>
	/// ギャラリー詳細のキャラ
	/// </summary>
	public struct ObjPopUpGalleryDetailChara {
		public GameObject goObj;
		public GameObject goChara;
		public GameObject goSerif;
	}

	/// <summary>
	/// お宝とアイテムショップのポップアップ
	/// </summary>
	public struct ObjPopUpItemAndShop {
		/// <summary>
		/// ItemShop.ctrlPopUpItemTab enables bcItem and bcShop opposite to the tab shown. It shows
		/// goUse, or goItemBuy together with goShopDetail, and always hides goShopBuy, the dialog
		/// that openShopBuy opens.
		/// </summary>
		public GameObject goObj;
		public GameObject goCancel;
		public BtnMng bmCancel;
		public GameObject goItem;
		public BtnMng bmItem;
		public UISprite uisItem;
		public BoxCollider bcItem;
		public GameObject goItemBuy;
		public GameObject goUse;
		public BtnMng bmUse;
		public BoxCollider bcUse;
		/// <summary>
		/// These three widgets are tinted together with the enabling of bcUse when the use tab
		/// opens.
		/// </summary>
		public UIWidget uiwUse;
		public UIWidget uiwUseItemHave;
		public UIWidget uiwUseHaveNumTxt;
		public UILabel uilUseHaveNumTxt;
		public GameObject goShop;
		public UIWidget uiwShop;
		public BoxCollider bcShop;
		public BtnMng bmShop;
		public GameObject goShopDetail;
		public BtnMng bmShopDetail;
		public BoxCollider bcShopDetail;
		public UIWidget uiwShopDetail;
		public GameObject goShopBuy;
		public BtnMng bmShopBuyCancel;
		public BtnMng bmShopBuyOk;
		/// <summary>
		/// ItemShop.setShopBuyDisp sets bcShopBuyOk and uisShopBuyOk together: collider on and
		/// white when the purchase is allowed, off and grey otherwise.
		/// </summary>
		public BoxCollider bcShopBuyOk;
		public UISprite uisShopBuyOk;
		public UILabel uilBuyNumTxt;
		public UILabel uilHaveMoneyTxt;
		public UILabel uilHaveItemTxt;
		public BtnMng bmShopBuyNumUp;
		public BtnMng bmShopBuyNumDown;
	}

	/// <summary>
	/// アイテム購入完了のポップアップ
	/// </summary>
	public struct ObjPopUpItemBuyEnd {
		public GameObject goObj;
		public UILabel uilBuyNumTxt;
	}

	/// <summary>
	/// 設定のポップアップ
	/// </summary>
	public struct ObjPopUpSetting {
		public GameObject goObj;
		public GameObject goObjSetting;
		public GameObject goObjSettingStaff;
		public GameObject goObjSettingSound;
		public GameObject goObjStaff;
		public GameObject goObjStaffBack;
	}

	/// <summary>
	/// エンディング
	/// </summary>
	public struct ObjEnding {
		public GameObject goObj;
		public GameObject goObjYes;
		public GameObject goObjNo;
		public GameObject goObjNext;
		public GameObject goObjReset;
		public GameObject goEndStartText;
		public GameObject goEpilogue;
	}

	/// <summary>
	/// リセット確認ウィンドウ
	/// </summary>
	public struct ObjReset {
		public GameObject goObj;
		public GameObject goObjNo;
		public GameObject goObjYes;
	}
}
