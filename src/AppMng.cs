using UnityEngine;

/// <summary>
/// File Name : AppMng.cs
/// Content	  : アプリ全体の設定(レビューURL)とデバッグ用の処理
/// </summary>
public class AppMng : MonoBehaviour {
	#region===Variable===
	public string AndroidReviewUrl;		//Androidのレビューページ
	#endregion

	/// <summary>
	/// デバッグ用：保存データを全部消す
	/// </summary>
	public void DebugSet() {
		GetComponent<PPMng>().deleteAllPP();
	}
}
