/*
 * Moves the character through a single tween, twpObj. When the tween finishes, setCharaMoveEnd
 * picks the next step from gcGame.E_CharaState: Move wanders again, EatMove starts eating and
 * LvUpMove goes idle and plays the level-up effect. Start must hook that callback before any move
 * begins. Food taps go through setFoodEatMove and execFoodEatMove. scFoodEat removes the food,
 * creates money, adds experience, then either hands over to level-up or resumes wandering.
 * Position ranges and offsets come from gcGame.arrS_CPDT at index gcPP.iNowlv - 1.
 */
using MyLibrary;
using MyLibrary.MyDataType;
using System.Collections;
using UnityEngine;

/// <summary>
/// File Name : CharaCtrl.cs
/// Content	  : 育成キャラ(エデン)の動き。うろうろ移動、ごはんを食べに行く、レベルアップ位置への移動の完了
/// Detail	  : 状態はGameMngのE_CharaStateに持つ。移動はすべてS_ObjChara.twpObjで行う
/// </summary>
public class CharaCtrl : MonoBehaviour {

	#region===Variable===
	/// <summary>
	/// While true, further food taps are rejected and their food is reset.
	/// </summary>
	[HideInInspector]
	public bool bEat;					//ごはんを食べに行っている間(食べ終わるまで)はTrue

	public float fMoveSpeed = 120f;		//移動の速さ(1秒に進む距離)
	public float fMoveWaitTime = 1.5f;	//うろうろ移動の間の待ち時間
	public float fEatTime = 1.5f;		//ごはんを食べている時間

	private GameMng gcGame;				//GameMngのコンポ
	private PPMng gcPP;					//PPMngのコンポ
	/// <summary>
	/// A food number, not a list index. It is looked up in listFoodAppear each time it is needed.
	/// </summary>
	private int iEatFoodNum;			//食べに行っているごはんの番号
	#endregion

	void Start() {
		GameObject goGameMng = GameObject.Find( "GameMng" );
		gcGame = goGameMng.GetComponent<GameMng>();
		gcPP = goGameMng.GetComponent<PPMng>();
		gcGame.setCharaProperty( ref gcGame.S_ObjChara );
		// Set replaces any earlier listeners, so every finish of twpObj goes to setCharaMoveEnd.
		EventDelegate.Set( gcGame.S_ObjChara.twpObj.onFinished, new EventDelegate.Callback( setCharaMoveEnd ) );

		// レベルアップ演出中・エンディング中は、closeLvUpResult等から動かされるまで待機
		if( gcGame.bLvUp || gcGame.bEnding ) {
			setCharaIdol();
		} else {
			setCharaAutoMove();
		}
	}

	void Update() {
		// 移動中は、y座標から描画順を決める(closeLvUpResultと同じ計算)
		if( gcGame.E_CharaState == EnumCharaState.Move || gcGame.E_CharaState == EnumCharaState.EatMove ) {
			// Example: y -100 and fYPosDepth 50 give (-100 - 50) * -1 = 150. A lower position gets
			// a higher depth.
			gcGame.S_ObjChara.uisObjImgChara.depth = Mathf.RoundToInt( ( gcGame.S_ObjChara.goObj.transform.localPosition.y - gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosDepth ) * -1 );
		}
	}

	/// <summary>
	/// 待機にする(うろうろ移動を止める)
	/// </summary>
	public void setCharaIdol() {
		// Stopped by the same string name used in StartCoroutine.
		StopCoroutine( "scCharaAutoMove" );
		// Disabling the tween halts any move in progress.
		gcGame.S_ObjChara.twpObj.enabled = false;
		gcGame.E_CharaState = EnumCharaState.Idol;
	}

	/// <summary>
	/// うろうろ移動を始める。Trueエンディング後は待機のまま
	/// </summary>
	public void setCharaAutoMove() {
		// Going idle first ensures at most one wander coroutine runs.
		setCharaIdol();
		// After bEndingEnd is set, the character stays idle.
		if( !gcGame.bEndingEnd ) {
			StartCoroutine( "scCharaAutoMove" );
		}
	}

	/// <summary>
	/// 少し待ってから、移動範囲内のランダムな位置へ移動する
	/// </summary>
	IEnumerator scCharaAutoMove() {
		yield return new WaitForSeconds( fMoveWaitTime );
		CharaPosDataType S_CPDT = gcGame.arrS_CPDT[gcPP.iNowlv - 1];
		// A random target inside the current level's box.
		Vector3 v3To = new Vector3( Random.Range( S_CPDT.fXposMin, S_CPDT.fXposMax ), Random.Range( S_CPDT.fYposMin, S_CPDT.fYposMax ), 0f );
		setCharaMove( v3To, transform.localPosition.x < v3To.x );
		// The state is set after the tween starts, and it is read later when the tween finishes.
		gcGame.E_CharaState = EnumCharaState.Move;
	}

	/// <summary>
	/// v3Toへ移動する。bRightがTrueなら右向き(画像は左向きなので反転する)
	/// </summary>
	private void setCharaMove( Vector3 v3To, bool bRight ) {
		if( bRight ) {
			MyMethod.setLocalRotate( ref gcGame.S_ObjChara.goObjImgChara, new Vector3( 0f, 180f, 0f ) );
		} else {
			MyMethod.setLocalRotate( ref gcGame.S_ObjChara.goObjImgChara, Vector3.zero );
		}
		gcGame.S_ObjChara.twpObj.from = transform.localPosition;
		gcGame.S_ObjChara.twpObj.to = v3To;
		// Constant speed: a distance of 240 at fMoveSpeed 120 takes 2 seconds.
		gcGame.S_ObjChara.twpObj.duration = Vector3.Distance( transform.localPosition, v3To ) / fMoveSpeed;
		// The tween is reset so it starts from the new from position.
		gcGame.S_ObjChara.twpObj.ResetToBeginning();
		gcGame.S_ObjChara.twpObj.Play();
	}

	/// <summary>
	/// twpObjの移動完了(onFinished)
	/// </summary>
	private void setCharaMoveEnd() {
		switch( gcGame.E_CharaState ) {
		case EnumCharaState.Move:
			setCharaAutoMove();
			break;
		case EnumCharaState.EatMove:
			StartCoroutine( "scFoodEat" );
			break;
		case EnumCharaState.LvUpMove:
			// addExpで始まったレベルアップ(エンディング)位置への移動が終わった
			gcGame.E_CharaState = EnumCharaState.Idol;
			gcGame.setLvUpEffect();
			break;
		}
	}

	/// <summary>
	/// ごはんがタップされた(GameMng.setFoodEatからSendMessage)
	/// 食べに行っている最中なら、そのごはんはタップ前に戻す
	/// </summary>
	public void setFoodEatMove( string[] strArrArg ) {
		if( bEat ) {
			// A second tap during eating resets that food's tap instead of queuing it.
			gcGame.listFoodAppear[MyMethod.getFoodTargetNum( ref gcGame.listFoodAppear, int.Parse( strArrArg[0] ) )].goObj.SendMessage( "setTapReset" );
			return;
		}
		bEat = true;
		// The number is kept as a string and removed by the same string in scFoodEat.
		gcGame.listFoodEat.Add( strArrArg[0] );
		// レベルアップ結果の表示中は、closeLvUpResultから食べに行く
		if( !gcGame.bLvUp ) {
			execFoodEatMove( strArrArg );
		}
	}

	/// <summary>
	/// ごはんの所へ移動する(ごはんが横に並ぶ位置へ)
	/// </summary>
	public void execFoodEatMove( string[] strArrArg ) {
		setCharaIdol();
		iEatFoodNum = int.Parse( strArrArg[0] );
		CharaPosDataType S_CPDT = gcGame.arrS_CPDT[gcPP.iNowlv - 1];
		Vector3 v3Food = gcGame.listFoodAppear[MyMethod.getFoodTargetNum( ref gcGame.listFoodAppear, iEatFoodNum )].goObj.transform.localPosition;
		if( transform.localPosition.x < v3Food.x ) {
			// The character stops beside the food, facing it. Food at x 200 with a diff of 60
			// gives 140 when approaching from the left, or 260 from the right.
			setCharaMove( new Vector3( v3Food.x - S_CPDT.fXPosEatDiff, v3Food.y - S_CPDT.fYPosEatDiff, 0f ), true );
		} else {
			setCharaMove( new Vector3( v3Food.x + S_CPDT.fXPosEatDiff, v3Food.y - S_CPDT.fYPosEatDiff, 0f ), false );
		}
		gcGame.E_CharaState = EnumCharaState.EatMove;
	}

	/// <summary>
	/// ごはんを食べて消し、お金と経験値にする
	/// </summary>
	IEnumerator scFoodEat() {
		gcGame.E_CharaState = EnumCharaState.Eat;
		gcGame.S_ObjChara.goObjImgEat.SetActive( true );
		yield return new WaitForSeconds( fEatTime );
		gcGame.S_ObjChara.goObjImgEat.SetActive( false );

		// The index is looked up again after the wait, because the list may have changed during
		// fEatTime.
		int iTarget = MyMethod.getFoodTargetNum( ref gcGame.listFoodAppear, iEatFoodNum );
		int iFoodType = gcGame.listFoodAppear[iTarget].iFoodType;
		Destroy( gcGame.listFoodAppear[iTarget].goObj );
		gcGame.listFoodAppear.RemoveAt( iTarget );
		gcPP.setPPDelFoodAppearNum( iFoodType );
		gcGame.listFoodEat.Remove( iEatFoodNum.ToString() );	// addExpがlistFoodEatのごはんを探すので、先に消す
		bEat = false;

		CharaPosDataType S_CPDT = gcGame.arrS_CPDT[gcPP.iNowlv - 1];
		// Money appears at the character's position plus the level's particle offset.
		gcGame.createMoney( iFoodType, transform.localPosition + new Vector3( S_CPDT.fXPosParticleDiff, S_CPDT.fYPosParticleDiff, 0f ) );
		gcGame.addExp( iFoodType );
		// bLvUp is checked after addExp, which may have set it.
		if( gcGame.bLvUp ) {
			// addExpがtwpObjでレベルアップ位置への移動を始めた
			gcGame.E_CharaState = EnumCharaState.LvUpMove;
		} else {
			setCharaAutoMove();
		}
	}

	/// <summary>
	/// キャラがタップされた(ImgCharaのBtnMngから)。レベルアップ結果の表示中なら閉じる
	/// </summary>
	public void setCharaTap() {
		// A Unity object converts to false when it is null or destroyed.
		if( gcGame.goLvUpResult ) {
			gcGame.closeLvUpResult();
		}
	}
}
