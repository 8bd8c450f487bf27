/*
 * Runs the item popup's two tabs and its buy dialog, reading and writing the widgets in
 * GameMng.S_ItemAndShop and the counts kept by PPMng. openShopBuy resets the count to 1, and the
 * up and down buttons keep it between 1 and getBuyMaxNum. Every change redraws through
 * setShopBuyDisp, the only method that enables Ok. execShopBuy then pays, adds the items and hands
 * closing to GameMng.ctrlItemBuyEnd.
 */
using UnityEngine;

/// <summary>
/// File Name : ItemShop.cs
/// Content	  : お宝(桃味ジャムを使う)とアイテムショップ(桃味ジャムを買う)のポップアップ
/// Detail	  : GameMng.ctrlPopUpItemでPanel4に付けられる。参照はGameMngのS_ItemAndShop
/// </summary>
public class ItemShop : MonoBehaviour {

	#region===Variable===
	private GameMng gcGame;		//GameMngのコンポ
	private PPMng gcPP;			//PPMngのコンポ
	private int iBuyNum;		//買う個数
	#endregion

	void Awake() {
		GameObject goGameMng = GameObject.Find( "GameMng" );
		gcGame = goGameMng.GetComponent<GameMng>();
		gcPP = goGameMng.GetComponent<PPMng>();
	}

	/// <summary>
	/// タブの切り替え(strArrArg[0]："Use" か "Shop")
	/// </summary>
	public void ctrlPopUpItemTab( string[] strArrArg ) {
		// Any value other than "Use", "Shop" included, selects the shop tab; an empty array
		// throws.
		bool bUseTab = strArrArg[0] == "Use";
		// 選択中のタブは押せなくする
		gcGame.S_ItemAndShop.bcItem.enabled = !bUseTab;
		gcGame.S_ItemAndShop.bcShop.enabled = bUseTab;
		gcGame.S_ItemAndShop.uisItem.color = getBtnColor( bUseTab );
		gcGame.S_ItemAndShop.uiwShop.color = getBtnColor( !bUseTab );

		gcGame.S_ItemAndShop.goUse.SetActive( bUseTab );
		gcGame.S_ItemAndShop.goItemBuy.SetActive( !bUseTab );
		gcGame.S_ItemAndShop.goShopDetail.SetActive( !bUseTab );
		gcGame.S_ItemAndShop.goShopBuy.SetActive( false );
		if( bUseTab ) {
			// 持っていて、使用中でない時だけ使える
			bool bUse = 0 < gcPP.iHaveItem && !gcGame.bItemUseFlg;
			gcGame.S_ItemAndShop.uilUseHaveNumTxt.text = gcPP.iHaveItem.ToString();
			gcGame.S_ItemAndShop.bcUse.enabled = bUse;
			gcGame.S_ItemAndShop.uiwUse.color = getBtnColor( bUse );
			gcGame.S_ItemAndShop.uiwUseItemHave.color = getBtnColor( bUse );
			gcGame.S_ItemAndShop.uiwUseHaveNumTxt.color = getBtnColor( bUse );
		}
	}

	/// <summary>
	/// 購入画面を開く(BtnDetailから)
	/// </summary>
	public void openShopBuy() {
		iBuyNum = 1;
		gcGame.S_ItemAndShop.goShopBuy.SetActive( true );
		setShopBuyDisp();
	}

	/// <summary>
	/// 購入画面を閉じる(ShopBuyのCancelから)
	/// </summary>
	public void closeShopBuy() {
		gcGame.S_ItemAndShop.goShopBuy.SetActive( false );
	}

	/// <summary>
	/// 買う個数を1つ増やす(NumUpから)
	/// </summary>
	public void setBuyNumUp() {
		if( iBuyNum < getBuyMaxNum() ) {
			iBuyNum++;
		}
		setShopBuyDisp();
	}

	/// <summary>
	/// 買う個数を1つ減らす(NumDownから)
	/// </summary>
	public void setBuyNumDown() {
		if( 1 < iBuyNum ) {
			iBuyNum--;
		}
		setShopBuyDisp();
	}

	/// <summary>
	/// 一度に買える最大個数(一気に買える数と、所持上限までの残り数の小さい方)
	/// </summary>
	private int getBuyMaxNum() {
		// With a per-purchase cap of 10, a holding cap of 99 and 95 held, this gives min(10, 4) =
		// 4. At the holding cap it gives 0, so the count stays at 1 and Ok stays off.
		return Mathf.Min( gcGame.iMaxItemBuyNum, gcGame.iHaveMaxItem - gcPP.iHaveItem );
	}

	/// <summary>
	/// 個数・所持金・所持数を表示し、買える時だけOkを押せるようにする
	/// </summary>
	private void setShopBuyDisp() {
		gcGame.S_ItemAndShop.uilBuyNumTxt.text = iBuyNum.ToString();
		gcGame.S_ItemAndShop.uilHaveMoneyTxt.text = gcPP.iHaveMoney.ToString();
		gcGame.S_ItemAndShop.uilHaveItemTxt.text = gcPP.iHaveItem.ToString();
		// Both checks are needed because openShopBuy sets the count to 1 without testing the cap.
		// Three items at a price of 50 need at least 150 money.
		bool bBuy = iBuyNum * gcGame.iItemPrice <= gcPP.iHaveMoney && iBuyNum <= getBuyMaxNum();
		gcGame.S_ItemAndShop.bcShopBuyOk.enabled = bBuy;
		gcGame.S_ItemAndShop.uisShopBuyOk.color = getBtnColor( bBuy );
	}

	/// <summary>
	/// 購入する(Okから)
	/// </summary>
	public void execShopBuy() {
		// Nothing is rechecked here; this relies on setShopBuyDisp having enabled Ok for this same
		// count.
		gcGame.updateHaveMoney( gcPP.iHaveMoney - iBuyNum * gcGame.iItemPrice );
		gcPP.setPPHaveItem( gcPP.iHaveItem + iBuyNum );
		gcGame.ctrlItemBuyEnd( true );
	}

	/// <summary>
	/// ボタンの色(押せる時は白、押せない時は灰色)
	/// </summary>
	private Color getBtnColor( bool bEnable ) {
		if( bEnable ) {
			return new Color32( 255, 255, 255, 255 );
		}
		return new Color32( 140, 140, 140, 255 );
	}

	/// <summary>
	/// 閉じる時(GameMng.ctrlPopUpItem、ctrlItemBuyEndから)
	/// </summary>
	public void releaseMemory() {
		gcGame = null;
		gcPP = null;
		Resources.UnloadUnusedAssets();
	}
}
