/*
 * Draws a green text overlay of ad debugging state using Unity's immediate-mode GUI, in play mode
 * and, because of ExecuteInEditMode, optionally in the editor. Start builds the label style and
 * sizes its font from the screen width. OnGUI decides whether to draw, and drawStats reads
 * AdsManager.instance to collect the sections chosen by the public toggles into one string.
 * drawStats then sizes a background box from that string's newline count. drawStats uses
 * guiLabelStyle, so Start must have run before it.
 */
using UnityEngine ;
using System.Linq ;
using System.Text ;

/// <summary>
/// UnityEditor上でデータ表示.
/// </summary>
[ExecuteInEditMode]
public class AdsLook : MonoBehaviour
{
	/// <summary>
	/// Master switch: when false, OnGUI draws nothing in any mode, whatever the other toggles say.
	/// </summary>
	public bool m_IsShow = true ;			// 表示ON/OFF

	/// <summary>
	/// Font size as a fraction of screen width; a 1000 px wide screen gives 37, and 720 px gives
	/// 26.64, which Start truncates to 26.
	/// </summary>
	private float fPxFontSize = 0.037f;			// 1画素のフォントサイズ ex) 37/1000 でフォントサイズ37となる

	/// <summary>
	/// Created in Start and read by drawStats for both the label font and the box height.
	/// </summary>
	private GUIStyle guiLabelStyle ;

	/// <summary>
	/// Only consulted when m_IsShow is true and the application is not playing; it lets the overlay
	/// draw in the editor.
	/// </summary>
	public bool m_IsShowEditor ;
	
	public bool m_IsDeviceInfo ;
		/// <summary>
		/// Overwritten on every pass that builds the device section, so it only holds the label
		/// from the last draw.
		/// </summary>
		private string strDeviceLanguage ;
	
	public bool m_IsAdWWW ;
	
	public bool m_IsAdBanner ;
		/// <summary>
		/// Detail toggles 0 to 3 select the element with the same index in CArr_AdsDebugBanner;
		/// drawStats switches a toggle off when its index is past the array's end.
		/// </summary>
		public bool m_IsAdBannerDetail0 ;
		public bool m_IsAdBannerDetail1 ;
		public bool m_IsAdBannerDetail2 ;
		public bool m_IsAdBannerDetail3 ;

	public bool m_IsAdIcon ;
		/// <summary>
		/// Same index rule as the banner detail toggles, applied to CArr_AdsDebugIcon.
		/// </summary>
		public bool m_IsAdIconDetail0 ;
		public bool m_IsAdIconDetail1 ;
		public bool m_IsAdIconDetail2 ;
		public bool m_IsAdIconDetail3 ;

	public bool m_IsAdInters ;
	public bool m_IsAdWall ;
		
	/// <summary>
	/// Computed once in Start, so later changes to the screen width do not change the font size.
	/// </summary>
	private float fFontSize ;
	
	// Use this for initialization
	void Start ()
	{
		// Example: Screen.width 1080 gives 39.96, which becomes a font size of 39 when cast to int
		// below.
		fFontSize = fPxFontSize * Screen.width;
		// Skips Unity's layout pass for this component's OnGUI, because every control below is
		// placed with an explicit Rect.
		useGUILayout = false;
		
		guiLabelStyle = new GUIStyle() ;
		guiLabelStyle.normal.textColor = Color.green ;
		guiLabelStyle.fontSize = (int)fFontSize;
	}

	/// <summary>
	/// Unity can call this several times per frame, once per GUI event, and each call rebuilds the
	/// whole text.
	/// </summary>
	void OnGUI()
	{
		if( m_IsShow )
		{
			// In play mode m_IsShowEditor is ignored, and outside play mode it must also be true.
			if(Application.isPlaying)
			{
				drawStats() ;
			}
			else if(m_IsShowEditor)
			{
				drawStats() ;
			}
		}
	}
	
	private void drawStats()
	{
		// A fresh builder on each call, so the text always reflects AdsManager's state at that
		// moment.
		StringBuilder C_StringBuilder = new StringBuilder () ;
		
		// デバイス情報
		if( m_IsDeviceInfo )
		{
			C_StringBuilder.Append ( "■■■■■■端末情報■■■■■■" ).AppendLine ();
			
			// Any language value other than Japanese falls into the second label.
			if(AdsManager.instance.C_AdsDeviceInfo.E_Language == AdsDataClass.enumLanguage.Japanese)
			{
				strDeviceLanguage = "日本" ;
			}
			else
			{
				strDeviceLanguage = "海外" ;
			}
			
			C_StringBuilder.Append ( "端末言語 : " + strDeviceLanguage ).AppendLine ();
			C_StringBuilder.Append ( "Screen Width : " + Screen.width ).AppendLine ();
			C_StringBuilder.Append ( "Screen Height : " + Screen.height ).AppendLine ();
			C_StringBuilder.Append ( "Width DIP : " + AdsManager.instance.C_AdsDeviceInfo.fWDIP ).AppendLine ();
			C_StringBuilder.Append ( "Height DIP : " + AdsManager.instance.C_AdsDeviceInfo.fHDIP ).AppendLine ();
			C_StringBuilder.Append ( "Width Density : " + AdsManager.instance.C_AdsDeviceInfo.iWDensity ).AppendLine ();
			C_StringBuilder.Append ( "Height Density : " + AdsManager.instance.C_AdsDeviceInfo.iHDensity ).AppendLine ();
			C_StringBuilder.Append ( "Ratio Calc : " + AdsManager.instance.C_AdsDeviceInfo.fRatioCalc ).AppendLine ();
		}
		// WWW接続データ
		if( m_IsAdWWW )
		{
			C_StringBuilder.Append ( "■■■■■■WWW接続情報■■■■■■" ).AppendLine ();
			// The debug string is appended as-is with no trailing AppendLine, so any line breaks
			// come from the string itself, and they still count toward the box height.
			C_StringBuilder.Append ( AdsManager.instance.C_AdsDebugWWW.strEtc );
		}
		// 個別情報
		if( m_IsAdBanner )
		{
			C_StringBuilder.Append ( "■■■■■■バナー情報■■■■■■" ).AppendLine ();
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugCommonBanner.strEtc) ;
			C_StringBuilder.Append("■imobile").AppendLine() ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugCommonBanner.strImState) ;
		}
		if( m_IsAdBannerDetail0 )
		{
			// Checking the length first avoids an index error. When the array is too short, the
			// toggle is cleared so it stays off until it is enabled again.
			if( 0 < AdsManager.instance.CArr_AdsDebugBanner.Length )
			{
				// The leading newline adds a blank separator line, which the newline count at the
				// end includes.
				C_StringBuilder.Append ( "\n●●●バナー０詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[0].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[0].strEtc) ;
				C_StringBuilder.Append("■Adfuri").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[0].strAdfuri) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[0].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[0].strImState) ;
				C_StringBuilder.Append("■Nend").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[0].strNend) ;
			}
			else
			{
				m_IsAdBannerDetail0 = false ;
			}
		}
		// Same pattern as detail 0: index 1 needs a length of at least 2.
		if( m_IsAdBannerDetail1 )
		{
			if( 1 < AdsManager.instance.CArr_AdsDebugBanner.Length )
			{
				C_StringBuilder.Append ( "\n●●●バナー１詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[1].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[1].strEtc) ;
				C_StringBuilder.Append("■Adfuri").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[1].strAdfuri) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[1].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[1].strImState) ;
				C_StringBuilder.Append("■Nend").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[1].strNend) ;
			}
			else
			{
				m_IsAdBannerDetail1 = false ;
			}
		}
		// Index 2 needs a length of at least 3.
		if( m_IsAdBannerDetail2 )
		{
			if( 2 < AdsManager.instance.CArr_AdsDebugBanner.Length )
			{
				C_StringBuilder.Append ( "\n●●●バナー２詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[2].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[2].strEtc) ;
				C_StringBuilder.Append("■Adfuri").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[2].strAdfuri) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[2].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[2].strImState) ;
				C_StringBuilder.Append("■Nend").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[2].strNend) ;
			}
			else
			{
				m_IsAdBannerDetail2 = false ;
			}
		}
		// Index 3 needs a length of at least 4; a fifth element, if any, is never shown.
		if( m_IsAdBannerDetail3 )
		{
			if( 3 < AdsManager.instance.CArr_AdsDebugBanner.Length )
			{
				C_StringBuilder.Append ( "\n●●●バナー３詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[3].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[3].strEtc) ;
				C_StringBuilder.Append("■Adfuri").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[3].strAdfuri) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[3].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[3].strImState) ;
				C_StringBuilder.Append("■Nend").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugBanner[3].strNend) ;
			}
			else
			{
				m_IsAdBannerDetail3 = false ;
			}
		}
		// 個別情報
		if( m_IsAdIcon )
		{
			C_StringBuilder.Append ( "■■■■■■アイコン情報■■■■■■" ).AppendLine ();
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugCommonIcon.strEtc) ;
			C_StringBuilder.Append("■imobile").AppendLine() ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugCommonIcon.strImState) ;
		}
		// Icon details follow the banner pattern but print only one per-network section instead of
		// three.
		if( m_IsAdIconDetail0 )
		{
			if( 0 < AdsManager.instance.CArr_AdsDebugIcon.Length )
			{
				C_StringBuilder.Append ( "\n●●●アイコン０詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[0].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[0].strEtc) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[0].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[0].strImState) ;
			}
			else
			{
				m_IsAdIconDetail0 = false ;
			}
		}
		if( m_IsAdIconDetail1 )
		{
			if( 1 < AdsManager.instance.CArr_AdsDebugIcon.Length )
			{
				C_StringBuilder.Append ( "\n●●●アイコン１詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[1].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[1].strEtc) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[1].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[1].strImState) ;
			}
			else
			{
				m_IsAdIconDetail1 = false ;
			}
		}
		// Index 2 of the icon array needs a length of at least 3.
		if( m_IsAdIconDetail2 )
		{
			if( 2 < AdsManager.instance.CArr_AdsDebugIcon.Length )
			{
				C_StringBuilder.Append ( "\n●●●アイコン２詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[2].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[2].strEtc) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[2].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[2].strImState) ;
			}
			else
			{
				m_IsAdIconDetail2 = false ;
			}
		}
		// Index 3 of the icon array needs a length of at least 4.
		if( m_IsAdIconDetail3 )
		{
			if( 3 < AdsManager.instance.CArr_AdsDebugIcon.Length )
			{
				C_StringBuilder.Append ( "\n●●●アイコン３詳細情報●●●" ).AppendLine ();
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[3].strNowAdn) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[3].strEtc) ;
				C_StringBuilder.Append("■imobile").AppendLine() ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[3].strImIdData) ;
				C_StringBuilder.Append(AdsManager.instance.CArr_AdsDebugIcon[3].strImState) ;
			}
			else
			{
				m_IsAdIconDetail3 = false ;
			}
		}
		// 全面広告情報
		if( m_IsAdInters )
		{
			C_StringBuilder.Append ( "■■■■■■全面情報■■■■■■" ).AppendLine ();
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugInters.strNowAdn) ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugInters.strEtc) ;
			C_StringBuilder.Append("■imobile").AppendLine() ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugInters.strImIdData) ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugInters.strImState) ;
		}
		// ウォール広告情報
		if( m_IsAdWall )
		{
			C_StringBuilder.Append ( "■■■■■■ウォール情報■■■■■■" ).AppendLine ();
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugWall.strNowAdn) ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugWall.strEtc) ;
			C_StringBuilder.Append("■imobile").AppendLine() ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugWall.strImIdData) ;
			C_StringBuilder.Append(AdsManager.instance.C_AdsDebugWall.strImState) ;
		}

		// 改行の数を調べて表示サイズ調整
		int iCount = C_StringBuilder.ToString().Where(c => c.Equals('\n')).Count() ;
		
		// Height is the font size times the line count times 1.2, plus 5. Example: fontSize 39
		// with 10 newlines gives 39 × 12 = 468, plus 5, for a 473 px box. Width leaves a 5 px
		// margin on each side, and the empty text draws only the background.
		GUI.Box(new Rect(5,5,Screen.width - 10,((int)((guiLabelStyle.fontSize*(iCount*1.2))+5.0f))),string.Empty);
		// The label rect is the full screen size offset by 10 px, so very long text is clipped at
		// the bottom and right edges.
		GUI.Label(new Rect( 10, 5, Screen.width, Screen.height ), C_StringBuilder.ToString(), guiLabelStyle);
	}
}
