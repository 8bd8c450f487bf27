using UnityEngine;

public class AdsManagerWall : MonoBehaviour {
	public AdsDataClass.AdsDataWall C_AdsDataWall = new AdsDataClass.AdsDataWall();
	public void AwakeWall() { }
	public void ImPrepara() { }
	public void setShow( string strAdn ) { }
}
