/*
 * Keeps the game's save data in PlayerPrefs under fixed string keys, and mirrors several values in
 * public fields. Each get method loads a stored value into its field or returns it, using a
 * default when the key is missing. Each set method writes the key, calls PlayerPrefs.Save and then
 * updates the field. The add methods compute from the cached field, so the matching get method has
 * to run first or the stored value is overwritten with a sum based on the field's initial value.
 */
using UnityEngine;

/// <summary>
/// File Name : PPMng.cs
/// Content	  : PlayerPrefsを管理。PlayerPrefsにデータを保存
/// </summary>
public class PPMng : MonoBehaviour {
	#region===Variable===
	private AppMng gcApp;			//AppMngのコンポーネント格納用
	[HideInInspector]
	public int iOpeningState;		//オープニングを見たか見てないか
	[HideInInspector]
	public int iHaveItem;			//桃味ジャムの所持個数
	[HideInInspector]
	public int iHaveMoney;			//桜味ジャムの所持個数
	/// <summary>
	/// Fixed increment used by setPPAddMoney; it is not saved to PlayerPrefs.
	/// </summary>
	[HideInInspector]
	public int iAddMoney = 2;		//桜味ジャムの加算個数
	[HideInInspector]
	public int iNowExp;				//育成の今の経験値
	[HideInInspector]
	public int iNowlv = 1;			//今のレベル
	public int iAudioSetting;		//音設定
	[HideInInspector]
	public string strEndingState = string.Empty;//エンディングの種類
	public int iReview;				//レビュー済か否か

	#endregion

	void Start() {

	}

	/// <summary>
	/// 全部の.dataを削除する
	/// </summary>
	public void deleteAllPP() {
		// DeleteAll removes every PlayerPrefs key for the app, not only the keys used here, and it
		// leaves the fields in this class holding their old values until the get methods run
		// again.
		Debug.Log( "All Clear!!!!!!!" );
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// データを取得(Top画面でしか使用されない)
	/// </summary>
	public void getPPNowLv() {
		// A missing key yields 1, and the check below raises a stored 0 or negative value to 1, so
		// iNowlv is at least 1 after this call.
		iNowlv = PlayerPrefs.GetInt( "NowLv", 1 );
		if( iNowlv <= 0 ) {
			iNowlv = 1;
		}
	}

	/// <summary>
	/// データを設定(iLvは、PropertyMngのiMaxLv)
	/// </summary>
	public void setPPNowLv( int iLv ) {
		// Only a higher level is saved. For example, with iNowlv at 3, setPPNowLv(2) does nothing
		// and setPPNowLv(5) stores 5.
		if( iNowlv < iLv ) { //Lvがアップした時のみデータ保存
			iNowlv = iLv;
			PlayerPrefs.SetInt( "NowLv",iLv );
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// データを取得
	/// </summary>
	public void getPPOpeningState() {
		iOpeningState = PlayerPrefs.GetInt( "Opening", 0 );
	}
	/// <summary>
	/// データを設定(オープニングを終わらせるタイミング)
	/// </summary>
	public void setPPOpeningState() {
		PlayerPrefs.SetInt( "Opening",1 );
		iOpeningState = 1;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 桃味ジャムの所持アイテム数を取得
	/// </summary>
	public void getPPHaveItem() {
		iHaveItem = PlayerPrefs.GetInt( "Item", 0 );
	}
	/// <summary>
	/// 桃味ジャムの所持アイテム数を設定(iItemはPropertyMngのiHaveMaxItem)
	/// </summary>
	public void setPPHaveItem( int iItem ) {
		PlayerPrefs.SetInt( "Item", iItem );
		iHaveItem = iItem;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 所持金の取得
	/// </summary>
	public void getPPHaveMoney() {
		iHaveMoney = PlayerPrefs.GetInt( "Money", 0 );
	}
	/// <summary>
	/// 所持金の設定
	/// </summary>
	public void setPPHaveMoney( int iMoney ) {
		PlayerPrefs.SetInt( "Money", iMoney );
		iHaveMoney = iMoney;
		PlayerPrefs.Save();
	}
	/// <summary>
	/// お金を加算(キャラ遷移での報酬とか)
	/// </summary>
	public void setPPAddMoney() {
		// Based on cached iHaveMoney: if getPPHaveMoney has not run, a stored balance is replaced
		// by 0 + 2 = 2.
		PlayerPrefs.SetInt( "Money", iHaveMoney + iAddMoney );
		iHaveMoney += iAddMoney;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// お金を指定加算()
	/// </summary>
	public void setPPAddMoneyPlus( int iPlus ) {
		PlayerPrefs.SetInt( "Money", iHaveMoney + iPlus );
		iHaveMoney += iPlus;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// どの段階かを確かめる
	/// </summary>
	public int getTwitterLv() {
		// Returns the stored value directly without caching it in a field; a missing key reads as
		// 0.
		return PlayerPrefs.GetInt( "TwitterLv",0 );
	}
	/// <summary>
	/// 段階を設定する
	/// </summary>
	public void setTwitterLv( int iLv ) {
		PlayerPrefs.SetInt( "TwitterLv",iLv );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// どの段階かを確かめる
	/// </summary>
	public int getLineLv() {
		return PlayerPrefs.GetInt( "LineLv", 0 );
	}
	/// <summary>
	/// 段階を設定する
	/// </summary>
	public void setLineLv( int iLv ) {
		PlayerPrefs.SetInt( "LineLv", iLv );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 育成の経験値を設定。本当はここはCalcMngのやるべき事だが、
	/// DataBaseみたいな感じで書いてるから、ここ通す見た目にしておく
	/// </summary>
	public void getPPExp() {
		iNowExp = PlayerPrefs.GetInt( "Exp",0 );
	}
	public void setPPExp( int iExp ) {
		PlayerPrefs.SetInt( "Exp",iExp );
		PlayerPrefs.Save();
		// Rereading after saving keeps iNowExp equal to what was written.
		getPPExp();
	}
	public void setPPAddExp(int iExp) {
		// Adds to cached iNowExp, so getPPExp must have run. For example, with iNowExp at 40 and
		// iExp at 5, 45 is stored.
		PlayerPrefs.SetInt( "Exp", iNowExp + iExp );
		PlayerPrefs.Save();
		getPPExp();
	}

	/// <summary>
	/// ごはんの最終出現時間を取得する
	/// </summary>
	public string getPPLastFoodAppearTime() {
		// The key must keep this exact spelling to read existing saves. A missing key returns
		// null, so callers must handle null.
		return PlayerPrefs.GetString( "LastFoorAppearTime", null );
	}
	/// <summary>
	/// ごはんの最終出現時間を設定する
	/// </summary>
	/// <param name="strTick"></param>
	public void setPPLastFoodAppearTime( string strTick ) {
		PlayerPrefs.SetString( "LastFoorAppearTime",strTick );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// ごはん(iFoodType)の未食べ回数を取得
	/// </summary>
	public int getPPFoodAppearNum( int iFoodType ) {
		// The key is built by concatenation, so food type 2 uses "Food2"; setPPResetGameData
		// clears only Food1 to Food3.
		return PlayerPrefs.GetInt( "Food" + iFoodType, 0 );
	}
	/// <summary>
	/// ごはん(iFoodType)の未食べ回数を加算
	/// </summary>
	public void setPPAddFoodAppearNum( int iFoodType ) {
		PlayerPrefs.SetInt( "Food" + iFoodType, getPPFoodAppearNum( iFoodType ) + 1 );
		PlayerPrefs.Save();
	}
	/// <summary>
	/// ごはん(iFoodType)の未食べ回数を減算
	/// </summary>
	public void setPPDelFoodAppearNum( int iFoodType ) {
		// There is no lower bound, so calling this when the count is 0 stores -1.
		PlayerPrefs.SetInt( "Food" + iFoodType, getPPFoodAppearNum( iFoodType ) - 1 );
		PlayerPrefs.Save();
	}
	/// <summary>
	/// ごはん(iFoodType)の未食べを0初期化
	/// </summary>
	public void setPPInitFoodAppearNum( int iFoodType ) {
		PlayerPrefs.SetInt( "Food" + iFoodType, 0 );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 桃味ジャムで使用可能時間を取得
	/// </summary>
	public float getPPItemRestTime() {
		return PlayerPrefs.GetFloat( "ItemRestTime", 0 );
	}
	/// <summary>
	/// 桃味ジャムで使用可能時間を設定
	/// </summary>
	public void setPPItemRestTime( float fItemRestTime ) {
		PlayerPrefs.SetFloat( "ItemRestTime", fItemRestTime );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// オーディオの設定を取得(初期値は1で開始する。他のモノから0にしたときは反映するタイプで)
	/// </summary>
	public void getPPAudioSetting() {
		// A missing key reads as 1, so audio starts at 1 until a 0 is saved.
		iAudioSetting = PlayerPrefs.GetInt( "Audio", 1 );
	}
	/// <summary>
	/// オーディオの設定を設定
	/// </summary>
	public void setPPAudioSetting( int iSetting ) {
		PlayerPrefs.SetInt( "Audio", iSetting );
		iAudioSetting = iSetting;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// エンディングの状態を取得
	/// </summary>
	public void getPPEndingState() {
		// With no default given, a missing key returns an empty string, which is also the value
		// that setPPResetGameData stores.
		strEndingState = PlayerPrefs.GetString( "EndingState" );
	}
	/// <summary>
	/// エンディングの状態を設定
	/// </summary>
	public void setPPEndingState( string strState ) {
		PlayerPrefs.SetString( "EndingState" , strState);
		strEndingState = strState;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// オープニングの状態、Lv、経験値を初期化
	/// </summary>
	public void setPPResetGameData() {
		// Money, Item, Audio, Review and the last food time are not reset, so the currency, items
		// and settings survive a game reset.
		PlayerPrefs.SetInt( "NowLv", 1 );
		PlayerPrefs.SetInt( "Opening", 0 );
		PlayerPrefs.SetInt( "Exp", 0 );
		PlayerPrefs.SetFloat( "ItemRestTime", 0 );
		PlayerPrefs.SetInt( "Food1", 0 );
		PlayerPrefs.SetInt( "Food2", 0 );
		PlayerPrefs.SetInt( "Food3", 0 );
		PlayerPrefs.SetString( "EndingState", string.Empty );
		PlayerPrefs.SetInt( "TwitterLv", 0 );
		PlayerPrefs.SetInt( "LineLv", 0 );
		PlayerPrefs.Save();

		// Only four fields are refreshed. iHaveItem, iHaveMoney and iAudioSetting keep their
		// values, which still match storage because those keys were not touched.
		iNowlv = 1;
		iOpeningState = 0;
		iNowExp = 0;
		strEndingState = string.Empty;
	}

	/// <summary>
	/// レビュー済か取得
	/// </summary>
	public void getPPReview() {
		iReview = PlayerPrefs.GetInt( "Review",0 );
	}
	/// <summary>
	/// レビュー済か設定
	/// </summary>
	public void setPPReview() {
		// The review flag only ever moves to 1; nothing here sets it back to 0 except deleteAllPP.
		PlayerPrefs.SetInt( "Review",1 );
		iReview = 1;
		PlayerPrefs.Save();
	}
}
