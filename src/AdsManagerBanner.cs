using UnityEngine;

public class AdsManagerBanner : MonoBehaviour {
	public AdsDataClass.AdsDataBanner C_AdsDataBanner = new AdsDataClass.AdsDataBanner();
	public void AwakeBanner() { }
	public void ImPrepara() { AdsManager.instance.ImPreparaMng( "Banner" ); }
	public void setDispersion() { }
	public void setHide() { }
	public void setShow( string strAdn, bool bShow ) { }
}
