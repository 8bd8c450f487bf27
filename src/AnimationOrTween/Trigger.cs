using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What conditions will trigger the animation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// OnClick.
		/// </summary>

		OnClick = 0,

		/// <summary>
		/// On hover (mouse only).
		/// </summary>

		OnHover = 1,

		/// <summary>
		/// On press (works with both mouse and touch events).
		/// </summary>

		OnPress = 2,

		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,

		/// <summary>
		/// On activation (a checkbox was activated).
		/// </summary>

		OnActivate = 7,

		/// <summary>
		/// OnActivate where the checkbox state is needed.
		/// </summary>

		OnActivateTrue = 8,

		/// <summary>
		/// OnActivate where the checkbox state is needed (but negative).
		/// </summary>

		OnActivateFalse = 9,

		/// <summary>
		/// OnDoubleClick.
		/// </summary>

		OnDoubleClick = 10,

		/// <summary>
		/// When selected, but only if the object has a collider.
		/// </summary>

		OnSelect = 11,

		/// <summary>
		/// When selected, but only if the object has a collider.
		/// </summary>

		OnSelectTrue = 12,

		/// <summary>
		/// When deselected, but only if the object has a collider (but negative).
		/// </summary>

		OnSelectFalse = 13,
	}
}
