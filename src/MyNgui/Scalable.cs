namespace MyNgui {
	/// <summary>
	/// File Name : Scalable.cs
	/// Content	  : UI Rootのスケーリングで生じた縦位置のずれ(レベルアップ演出の位置補正に使う)
	/// </summary>
	public static class Scalable {
		public static float fScalableDiffPos;	//スケーリングによる縦位置のずれ
	}
}
