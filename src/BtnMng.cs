using UnityEngine;

/// <summary>
/// File Name : BtnMng.cs
/// Content	  : ボタン共通。NGUIのOnClickで、指定オブジェクトのメソッドにstrArrArgを渡して呼ぶ
/// Detail	  : strTargetNameが空なら、ボタン自身から親へ向かってメッセージを送る
/// </summary>
public class BtnMng : MonoBehaviour {
	#region===Variable===
	public string strTargetName;				//メッセージを送るオブジェクト名(空なら親方向へ)
	public string strMethodName;				//呼ぶメソッド名
	public string[] strArrArg = new string[0];	//メソッドに渡す引数
	#endregion

	/// <summary>
	/// NGUIからタップ時に呼ばれる
	/// </summary>
	void OnClick() {
		if( string.IsNullOrEmpty( strTargetName ) ) {
			gameObject.SendMessageUpwards( strMethodName, strArrArg );
		} else {
			GameObject.Find( strTargetName ).SendMessage( strMethodName, strArrArg );
		}
	}
}
