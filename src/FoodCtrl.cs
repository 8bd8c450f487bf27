using UnityEngine;

/// <summary>
/// File Name : FoodCtrl.cs
/// Content	  : ごはん。タップされたら食べ終わるまで(または解放されるまで)再タップできなくする
/// </summary>
public class FoodCtrl : MonoBehaviour {

	/// <summary>
	/// タップされた(GameMng.setFoodEatから)。再タップできなくする
	/// </summary>
	public void setTapStart() {
		GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// 食べに行かなかった(CharaCtrl、GameMng.addExpから)。再タップできるようにする
	/// </summary>
	public void setTapReset() {
		GetComponent<BoxCollider>().enabled = true;
	}
}
