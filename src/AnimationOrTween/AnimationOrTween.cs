namespace AnimationOrTween
{
	/// <summary>
	/// Animation play direction.
	/// </summary>

	public enum Direction
	{
        /// <summary>
        /// Values are -1, 0 and 1 so they can be used as signs or multipliers.
        /// </summary>
        Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// Condition needed in order for something to happen.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// State the object needs to be left in when the animation completes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Matches the Direction sign: the disable happens after playback finishes in that
		/// direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Type of event that will trigger the animation.
	/// Note: If adding options, make sure to update the UI serialization as well.
	/// </summary>

	public enum Trigger
	{
		OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
		OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
	}
}
