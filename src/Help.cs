/*
 * Pages through the help popup. Each Next press turns on GameMng.goAllNoneActive and restarts the
 * Next button's scale tween. Half a second later the coroutine returns that button to full scale,
 * raises the page number and shows the sprite for that page. goNext is hidden once the page
 * reaches GameMng.iMaxHelpNum, and goAllNoneActive is turned off again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// File Name : Help.cs
/// Content	  : ヘルプのポップアップ。Nextでページ(help01, help02…)を送る
/// Detail	  : GameMng.ctrlPopUpHelpでPanel4に付けられる。参照はGameMngのS_Help
/// </summary>
public class Help : MonoBehaviour {

	#region===Variable===
	private GameMng gcGame;		//GameMngのコンポ
	private int iHelpNum = 1;	//表示中のページ
	#endregion

	void Awake() {
		gcGame = GameObject.Find( "GameMng" ).GetComponent<GameMng>();
	}

	/// <summary>
	/// Nextボタン(BtnMngから)
	/// </summary>
	public void setHelpNext() {
		gcGame.goAllNoneActive.SetActive( true );
		gcGame.S_Help.twsNext.ResetToBeginning();
		gcGame.S_Help.twsNext.Play();
		StartCoroutine( "scHelpNext" );
	}

	/// <summary>
	/// ボタンのアニメの後で次のページにする。最後のページではNextを消す
	/// </summary>
	IEnumerator scHelpNext() {
		yield return new WaitForSeconds( 0.5f );
		gcGame.S_Help.twsNext.enabled = false;
		gcGame.S_Help.twsNext.ResetToBeginning();
		gcGame.S_Help.goNext.transform.localScale = Vector3.one;
		iHelpNum++;
		// The "00" format pads to two digits: page 2 gives "help02" and page 10 gives "help10".
		gcGame.S_Help.uisContents.spriteName = "help" + iHelpNum.ToString( "00" );
		if( gcGame.iMaxHelpNum <= iHelpNum ) {
			gcGame.S_Help.goNext.SetActive( false );
		}
		gcGame.goAllNoneActive.SetActive( false );
	}

	/// <summary>
	/// 閉じる時(GameMng.ctrlPopUpHelpから)
	/// </summary>
	public void releaseMemory() {
		gcGame = null;
		Resources.UnloadUnusedAssets();
	}
}
