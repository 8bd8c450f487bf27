// Stand-in for UnityEngine.Transform (Unity cannot run here): parent and children, local position,
// scale and rotation, and the search among direct children.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		[NonSerialized] internal Transform tfParent;
		[NonSerialized] internal List<Transform> listChildren = new List<Transform>();
		[NonSerialized] private Vector3 v3LocalPosition = Vector3.zero;
		[NonSerialized] private Vector3 v3LocalScale = Vector3.one;
		[NonSerialized] private Vector3 v3LocalEulerAngles = Vector3.zero;

		public Vector3 localPosition { get { return v3LocalPosition; } set { v3LocalPosition = value; } }
		public Vector3 localScale { get { return v3LocalScale; } set { v3LocalScale = value; } }
		public Vector3 localEulerAngles { get { return v3LocalEulerAngles; } set { v3LocalEulerAngles = value; } }

		public Transform parent { get { return tfParent; } set { SetParent( value ); } }
		public Transform root { get { return tfParent == null ? this : tfParent.root; } }
		public int childCount { get { return listChildren.Count; } }

		/// <summary>
		/// Local position, scale and rotation stay unchanged here, unlike Unity's parent setter,
		/// which keeps the world position by adjusting the local values.
		/// </summary>
		internal void SetParent( Transform newParent ) {
			if( tfParent != null ) {
				tfParent.listChildren.Remove( this );
			}
			tfParent = newParent;
			if( newParent != null ) {
				newParent.listChildren.Add( this );
				gameObject.bKeepOnLoad = false;
			}
			if( gameObject.bInScene ) {
				EngineHost.awakeTree( gameObject );
			}
		}

		public Transform GetChild( int index ) {
			return listChildren[index];
		}

		/// <summary>
		/// 直下の子を名前で探す("a/b" のパスも可、非アクティブも見つかる)
		/// </summary>
		public Transform Find( string name ) {
			Transform tf = this;
			foreach( string strPart in name.Split( '/' ) ) {
				tf = tf.listChildren.Find( c => c.gameObject.strName == strPart );
				if( tf == null ) {
					return null;
				}
			}
			return tf;
		}
		public Transform FindChild( string name ) {
			return Find( name );
		}
	}
}
