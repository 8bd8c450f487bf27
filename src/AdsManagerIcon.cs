using UnityEngine;

public class AdsManagerIcon : MonoBehaviour {
	public AdsDataClass.AdsDataIcon C_AdsDataIcon = new AdsDataClass.AdsDataIcon();
	public void AwakeIcon() { }
	public void ImPrepara() { AdsManager.instance.ImPreparaMng( "Icon" ); }
	public void setDispersion() { }
	public void setHide() { }
	public void setShow( string strAdn, bool bShow ) { }
}
