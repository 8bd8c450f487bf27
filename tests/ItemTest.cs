/*
 * Checks the item shop and item use through taps on the item window: buying against the money
 * held, the bounds of the count and the Ok button, and the item's effect on food over time and
 * across a restart. Results are read from labels, colliders and the saved Money, Item and
 * ItemRestTime values.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// お宝とアイテムショップ: 購入、個数と決定ボタンの条件、使用と終了、再開
/// </summary>
public class ItemTest : GameTest {
	private const string strShop = "UI Root/Panel4/Item&Shop/";

	private void openShopBuy() {
		run( "tap UI Root/Panel3/Header/Item", "wait 0.6", "tap " + strShop + "Shop", "tap " + strShop + "Shop/BtnDetail" );
	}

	/// <summary>
	/// Two items for 100 of the 120 leave 20, so one costs 50; Item goes from 1 to 3.
	/// </summary>
	[Fact]
	public void BuyingItemsPaysAndAddsThem() {
		startGame( "Money", 120, "Item", 1 );
		openShopBuy();
		run( "tap " + strShop + "Shop/ShopBuy/NumUp" );
		Assert.Equal( "2", label( strShop + "Shop/ShopBuy/BuyNumTxt" ) );
		Assert.Equal( string.Empty, run( "tap " + strShop + "Shop/ShopBuy/Ok" ) );
		Assert.Equal( 20, PlayerPrefs.GetInt( "Money" ) );
		Assert.Equal( 3, PlayerPrefs.GetInt( "Item" ) );
		Assert.Equal( "20", label( "UI Root/Panel3/Header/Status/MoneyTxt" ) );
		Assert.Equal( "2", label( "UI Root/Panel4/ItemBuyEnd/BuyNumTxt" ) );
		run( "tap UI Root/Panel4/ItemBuyEnd/Close" );
		Assert.Null( find( "UI Root/Panel4/ItemBuyEnd" ) );
		Assert.Null( find( "UI Root/Panel4/PopUpBgBlack" ) );
		noErrors();
	}

	/// <summary>
	/// With 6 held the count stays between 1 and 3. Three items cost 150, more than 120, so Ok's
	/// collider turns off and the tapped button reports it; back at 2 items, 100, it turns on
	/// again.
	/// </summary>
	[Fact]
	public void TheCountStaysWithinTheBoundsAndOkNeedsTheMoney() {
		startGame( "Money", 120, "Item", 6 );
		openShopBuy();
		BoxCollider bcOk = find( strShop + "Shop/ShopBuy/Ok" ).GetComponent<BoxCollider>();
		Assert.True( bcOk.enabled );
		run( "tap " + strShop + "Shop/ShopBuy/NumDown" );
		Assert.Equal( "1", label( strShop + "Shop/ShopBuy/BuyNumTxt" ) );
		for( int i = 0; i < 4; i++ ) {
			run( "tap " + strShop + "Shop/ShopBuy/NumUp" );
		}
		Assert.Equal( "3", label( strShop + "Shop/ShopBuy/BuyNumTxt" ) );
		Assert.False( bcOk.enabled );
		Assert.NotEqual( Color.white, find( strShop + "Shop/ShopBuy/Ok" ).GetComponent<UISprite>().color );
		Assert.Contains( "collider is off", run( "tap " + strShop + "Shop/ShopBuy/Ok" ) );
		run( "tap " + strShop + "Shop/ShopBuy/NumDown" );
		Assert.True( bcOk.enabled );
		run( "tap " + strShop + "Shop/ShopBuy/Cancel" );
		Assert.Null( find( strShop + "Shop/ShopBuy" ) );
		Assert.Equal( 120, PlayerPrefs.GetInt( "Money" ) );
	}

	/// <summary>
	/// The second startGame restarts with 2 items held; after one use the header's item button is
	/// off while the item is in use.
	/// </summary>
	[Fact]
	public void AnItemCanBeUsedOnlyWhenOneIsHeldAndNoneIsInUse() {
		startGame( "Item", 0 );
		run( "tap UI Root/Panel3/Header/Item", "wait 0.6" );
		Assert.Contains( "collider is off", run( "tap " + strShop + "Use" ) );
		startGame( "Item", 2 );
		run( "tap UI Root/Panel3/Header/Item", "wait 0.6" );
		Assert.Equal( "2", label( strShop + "Use/HaveNumTxt" ) );
		Assert.Equal( string.Empty, run( "tap " + strShop + "Use" ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "Item" ) );
		Assert.Contains( "collider is off", run( "tap UI Root/Panel3/Header/Item" ) );
	}

	/// <summary>
	/// In use a food comes within 10.1 s instead of about 60; the use survives a restart and ends
	/// within the next 125 s, zeroing ItemRestTime.
	/// </summary>
	[Fact]
	public void AnItemSpeedsTheFoodUpUntilItsTimeEndsAlsoAcrossARestart() {
		startGame( "Item", 1 );
		run( "tap UI Root/Panel3/Header/Item", "wait 0.6", "tap " + strShop + "Use" );
		Assert.True( gcGame.bItemUseFlg );
		Assert.Equal( 0, PlayerPrefs.GetInt( "Item" ) );
		Assert.Null( find( strShop.TrimEnd( '/' ) ) );
		Assert.NotNull( find( "UI Root/Panel1/ItemUseBg" ) );
		run( "wait 10.1" );
		Assert.Equal( 1, countTag( "Food" ) );
		run( "wait 50" );
		GameHost.start( strPrefs );
		Assert.True( gcGame.bItemUseFlg );
		Assert.NotNull( find( "UI Root/Panel1/ItemUseBg" ) );
		run( "wait 125" );
		Assert.False( gcGame.bItemUseFlg );
		Assert.Null( find( "UI Root/Panel1/ItemUseBg" ) );
		Assert.Equal( 0f, PlayerPrefs.GetFloat( "ItemRestTime" ) );
		Assert.True( find( "UI Root/Panel3/Header/Item" ).GetComponent<BoxCollider>().enabled );
		noErrors();
	}
}
