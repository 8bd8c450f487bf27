/*
 * Static helpers that spawn prefabs from Resources, parent them under NGUI objects and keep the
 * food list. addListLastFood builds on setInstantiate to append a numbered food. The list overload
 * of setParrent then parents that last entry, so it must run after the add. setDepthTop lifts the
 * new object's widget depths above the parent's other widgets when "Top" is asked for.
 */
using MyLibrary.MyDataType;
using System.Collections.Generic;
using UnityEngine;

namespace MyLibrary {
	/// <summary>
	/// File Name : MyMethod.cs
	/// Content	  : 生成・親子付け・ごはんリストなど、よく使う処理をまとめたもの
	/// </summary>
	public static class MyMethod {

		/// <summary>
		/// Resourcesのプレハブを生成する。名前に(Clone)を付けない
		/// </summary>
		public static GameObject setInstantiate( string strPath ) {
			// If the path has no prefab, or the resource is not a GameObject, goPrefab is null and
			// the calls below fail.
			GameObject goPrefab = Resources.Load( strPath ) as GameObject;
			GameObject goObj = Object.Instantiate( goPrefab ) as GameObject;
			goObj.name = goPrefab.name;
			return goObj;
		}

		/// <summary>
		/// goObjをgoParentの子にして、スケールと位置を設定する
		/// strDepthが"Top"なら、goObjのWidgetをgoParent配下の他のWidgetより手前にする(それ以外はプレハブのdepthのまま)
		/// </summary>
		public static void setParrent( ref GameObject goObj, ref GameObject goParent, Vector3 v3Scale, Vector3 v3Pos, string strDepth ) {
			goObj.transform.parent = goParent.transform;
			goObj.transform.localScale = v3Scale;
			goObj.transform.localPosition = v3Pos;
			if( strDepth == "Top" ) {
				setDepthTop( goObj, goParent );
			}
		}

		/// <summary>
		/// ごはんリストの最後のごはんに対してsetParrentする
		/// </summary>
		public static void setParrent( ref List<ObjFoodType> listFood, ref GameObject goParent, Vector3 v3Scale, Vector3 v3Pos, string strDepth ) {
			GameObject goTmp = listFood[listFood.Count - 1].goObj;
			setParrent( ref goTmp, ref goParent, v3Scale, v3Pos, strDepth );
		}

		/// <summary>
		/// goObjのWidgetのdepthを、goParent配下の他のWidgetの最大depthより大きくする
		/// </summary>
		private static void setDepthTop( GameObject goObj, GameObject goParent ) {
			UIWidget[] uiwArrObj = goObj.GetComponentsInChildren<UIWidget>( true );
			if( uiwArrObj.Length == 0 ) {
				return;
			}
			List<UIWidget> listObj = new List<UIWidget>( uiwArrObj );
			int iMaxDepth = int.MinValue;
			foreach( UIWidget uiw in goParent.GetComponentsInChildren<UIWidget>( true ) ) {
				// The object's own widgets are skipped, because once it is a child, the parent's
				// search finds them too.
				if( !listObj.Contains( uiw ) && iMaxDepth < uiw.depth ) {
					iMaxDepth = uiw.depth;
				}
			}
			// With no other widget under the parent, there is nothing to rise above.
			if( iMaxDepth == int.MinValue ) {
				return;
			}
			int iMinDepth = int.MaxValue;
			foreach( UIWidget uiw in listObj ) {
				iMinDepth = Mathf.Min( iMinDepth, uiw.depth );
			}
			// If the other widgets reach depth 7 and the new ones run 3 to 5, then 3 <= 7, so each
			// gains 7-3+1 = 5 and they become 8 to 10 in the same order. If the lowest is already
			// above 7, nothing changes.
			if( iMinDepth <= iMaxDepth ) {
				foreach( UIWidget uiw in listObj ) {
					uiw.depth += iMaxDepth - iMinDepth + 1;
				}
			}
		}

		/// <summary>
		/// ごはんを生成してリストの最後に追加する。名前とボタンの引数はごはんの番号
		/// </summary>
		public static void addListLastFood( ref List<ObjFoodType> listFood, int iNumber, int iFoodType, string strPath ) {
			ObjFoodType S_Food = new ObjFoodType();
			S_Food.goObj = setInstantiate( strPath );
			S_Food.goObj.name = iNumber.ToString();
			S_Food.goObj.GetComponent<BtnMng>().strArrArg = new string[] { iNumber.ToString() };
			S_Food.iNumber = iNumber;
			S_Food.iFoodType = iFoodType;
			listFood.Add( S_Food );
		}

		/// <summary>
		/// 番号iNumberのごはんがリストの何番目かを返す(無ければ-1)
		/// </summary>
		public static int getFoodTargetNum( ref List<ObjFoodType> listFood, int iNumber ) {
			// Matches by food number, not by position; removing an entry shifts later indexes, so
			// a returned index holds only until the list changes.
			return listFood.FindIndex( S_Food => S_Food.iNumber == iNumber );
		}

		/// <summary>
		/// ローカルスケールを設定
		/// </summary>
		public static void setLocalScale( ref GameObject goObj, Vector3 v3Scale ) {
			goObj.transform.localScale = v3Scale;
		}

		/// <summary>
		/// ローカル回転(オイラー角)を設定
		/// </summary>
		public static void setLocalRotate( ref GameObject goObj, Vector3 v3Euler ) {
			goObj.transform.localEulerAngles = v3Euler;
		}
	}
}
