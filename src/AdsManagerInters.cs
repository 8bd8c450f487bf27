using UnityEngine;

public class AdsManagerInters : MonoBehaviour {
	public AdsDataClass.AdsDataInters C_AdsDataInters = new AdsDataClass.AdsDataInters();
	public void AwakeInters() { }
	public void ImPrepara() { AdsManager.instance.ImPreparaMng( "Wall" ); }
	public void setDispersion( bool bFrequency, float fInterval ) { }
	public void setTimeLag() { }
}
