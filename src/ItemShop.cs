using UnityEngine;

public class ItemShop : MonoBehaviour {
	public void releaseMemory() { }
	public void ctrlPopUpItemTab( string[] strArrArg ) { }
}
