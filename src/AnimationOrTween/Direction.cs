using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction tells the Play() function which direction the animation should play, and provides the selected value to be toggled if the direction is initially OnlyToggle.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Play the animation backwards. If already playing backwards, it will stay that way.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle the animation direction. If playing forward, it will now play in reverse, and vice versa.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Play the animation forward. If already playing forward, it will stay that way.
		/// </summary>

		Forward = 1,
	}
}
