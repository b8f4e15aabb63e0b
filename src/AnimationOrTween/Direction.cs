namespace AnimationOrTween
{
	/// <summary>
	/// Signed values: -1 plays backward, 1 plays forward, and 0 toggles the direction.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// When to disable an object that was animated by an Animation-Or-Tween component.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction, and the object is disabled after playing in that direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// When to enable an object that was animated by an Animation-Or-Tween component.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// When the animation should play.
	/// </summary>

	public enum Trigger 
	{
		/// <summary>
		/// Events that can start an animation. The True and False variants fire only on that state.
		/// </summary>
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
