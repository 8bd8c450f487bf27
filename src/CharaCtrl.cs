using UnityEngine;

public class CharaCtrl : MonoBehaviour {
	public bool bEat;
	public void setCharaAutoMove() { }
	public void setCharaIdol() { }
	public void execFoodEatMove( string[] strArrArg ) { }
}
