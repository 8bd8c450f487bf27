using UnityEngine;

public class Help : MonoBehaviour {
	public void releaseMemory() { }
}
