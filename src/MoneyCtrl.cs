/*
 * When money plus PPMng.iAddMoney stays within GameMng's cap, setPPAddMoney is called; otherwise
 * money is set to the cap (cap 999, 990 held, iAddMoney 20 gives 999). The coin sound then plays
 * and the coin destroys itself.
 */
using UnityEngine;

/// <summary>
/// File Name : MoneyCtrl.cs
/// Content	  : 桜味ジャム(コイン)。タップで所持金に加算して消える
/// </summary>
public class MoneyCtrl : MonoBehaviour {

	#region===Variable===
	private GameMng gcGame;		//GameMngのコンポ
	private PPMng gcPP;			//PPMngのコンポ
	#endregion

	void Awake() {
		GameObject goGameMng = GameObject.Find( "GameMng" );
		gcGame = goGameMng.GetComponent<GameMng>();
		gcPP = goGameMng.GetComponent<PPMng>();
	}

	/// <summary>
	/// タップで取得(BtnMngから)。所持上限を超える分は切り捨てる
	/// </summary>
	public void getMoney() {
		if( gcPP.iHaveMoney + gcPP.iAddMoney <= gcGame.iHaveMaxMoney ) {
			gcPP.setPPAddMoney();
		} else {
			gcPP.setPPHaveMoney( gcGame.iHaveMaxMoney );
		}
		gcGame.getCoinSound();
		Destroy( gameObject );
	}
}
