using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween Animation direction
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// The numeric values are used as a sign: 1 for forward, -1 for reverse, and 0 for toggling
		/// from the current direction.
		/// </summary>
		Reverse =-1,	// Play the tween in reverse
		Toggle  = 0,	// Animation will toggle between forward and reverse based on which way it's currently going
		Forward = 1,	// Play the animation forward
	}
	
	/// <summary>
	/// Trigger condition used to determine whether the tween plays forward, in reverse, or is disabled
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Decides what happens to the target when the tween is triggered.
		/// </summary>
		DoNothing = 0,			// Do nothing when the object gets enabled
		EnableThenPlay = 1,		// Enable the target object and play the tween forward
	}
	
	/// <summary>
	/// Disable condition determines what to do when the tween finishes
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Values follow Direction's sign, so a finished direction can be compared with this
		/// setting.
		/// </summary>
		DoNotDisable = 0,			// Do not disable the object after the tween finishes
		DisableAfterForward = 1,	// Disable the object if the tween finished playing in the forward direction
		DisableAfterReverse = -1,	// Disable the object if the tween finished playing in reverse
	}
	
	/// <summary>
	/// Conditions that will cause the tween to play
	/// </summary>

	public enum Trigger
	{
		OnClick,			// On user click (press & release) plays the animation forward
		OnHover,			// On mouse hover plays the animation forward, reverse on HoverOut
		OnPress,			// On mouse/touch down plays the animation forward, reverse on release
		OnHoverTrue,		// On hover over plays the animation forward
		OnHoverFalse,		// On hover out plays the animation forward
		/// <summary>
		/// OnPressTrue plays only forward on press; unlike OnPress, it does nothing on release.
		/// </summary>
		OnPressTrue,		// Same as OnPress
		OnPressFalse,		// On mouse/touch up plays the animation forward
		OnActivate,			// Plays forward when activated, reverse when deactivated
		OnActivateTrue,		// Plays forward when activated
		OnActivateFalse,	// Plays forward when deactivated
		OnDoubleClick,		// On double-click plays the animation forward
		OnSelect,			// On selection (left-mouse click, tab-selection) plays the animation forward
		OnSelectTrue,		// On selection (left-mouse click, tab-selection) plays the animation forward
		/// <summary>
		/// This is the only Select trigger that plays in reverse.
		/// </summary>
		OnSelectFalse,		// On deselect from having been selected animation plays in reverse
	}
}
