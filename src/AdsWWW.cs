using UnityEngine;

public class AdsWWW : MonoBehaviour {
	public void WWWConnectStart() { GetComponent<AdsManager>().AdAwake(); }
}
