using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Whether the animation's game object will be disabled after the animation finished playing in forward or reverse.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// After reverse playback completes, disable the game object this animation has been attached to. This is useful for implementing transitions.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Do not disable the object after playback completes.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// After forward playback completes, disable the game object this animation has been attached to. This is useful for implementing transitions.
		/// </summary>

		DisableAfterForward = 1,
	}
}
