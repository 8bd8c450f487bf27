// Stand-in for NGUI's widgets (NGUI is outside code that no registry serves): UIWidget with color,
// alpha and depth, UISprite (spriteName, fillAmount), UILabel (text) and UISpriteAnimation.
// Nothing is drawn; the host's "show" prints sprite names and label texts.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	[SerializeField] private Color mColor = Color.white;
	[SerializeField] private int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	/// <summary>
	/// Internal here; NGUI's UIWidget.alpha is public.
	/// </summary>
	internal float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
}

public class UISprite : UIWidget {
	[SerializeField] private string mSpriteName = string.Empty;
	[SerializeField] private float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01( value ); } }
}

public class UILabel : UIWidget {
	[SerializeField] private string mText = string.Empty;

	public string text { get { return mText; } set { mText = value; } }
}

/// <summary>
/// スプライトのコマ送りアニメ(描画しないので有効・無効だけ)
/// </summary>
public class UISpriteAnimation : MonoBehaviour {
}

/// <summary>
/// UI Root の画面サイズ合わせ(GameMng が参照を取るだけ)
/// </summary>
public class NGUIUtilScalableUIRoot : MonoBehaviour {
}
