// Stand-in for NGUI's tweens and EventDelegate (NGUI is outside code that no registry serves): a
// tween interpolates from "from" to "to" over duration in game time while enabled, then disables
// itself and calls onFinished. TweenScale, TweenPosition and TweenAlpha act on the transform and
// the widget.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();

	private readonly Callback mCallback;

	public EventDelegate( Callback call ) {
		mCallback = call;
	}

	internal void Execute() {
		if( mCallback != null ) {
			mCallback();
		}
	}

	public static EventDelegate Set( List<EventDelegate> list, Callback callback ) {
		list.Clear();
		return Add( list, callback );
	}
	public static EventDelegate Add( List<EventDelegate> list, Callback callback ) {
		EventDelegate del = new EventDelegate( callback );
		list.Add( del );
		return del;
	}
	internal static void Execute( List<EventDelegate> list ) {
		foreach( EventDelegate del in list.ToArray() ) {
			del.Execute();
		}
	}
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[System.NonSerialized] private float mFactor;

	void Update() {
		mFactor += 0f < duration ? Time.deltaTime / duration : 1f;
		if( 1f <= mFactor ) {
			mFactor = 1f;
			OnUpdate( 1f );
			enabled = false;
			EventDelegate.Execute( onFinished );
		} else {
			OnUpdate( mFactor );
		}
	}

	public void Play() {
		enabled = true;
	}

	public void ResetToBeginning() {
		mFactor = 0f;
		OnUpdate( 0f );
	}

	protected abstract void OnUpdate( float factor );
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate( float factor ) {
		transform.localScale = Vector3.Lerp( from, to, factor );
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate( float factor ) {
		transform.localPosition = Vector3.Lerp( from, to, factor );
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate( float factor ) {
		UIWidget uiw = GetComponent<UIWidget>();
		if( uiw != null ) {
			uiw.alpha = Mathf.Lerp( from, to, factor );
		}
	}
}
