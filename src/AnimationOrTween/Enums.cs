namespace AnimationOrTween
{
    /// <summary>
    /// Abstraction of the animation playback trigger.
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
        OnSelectFalse
    }

    /// <summary>
    /// Abstraction of the animation playback direction.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Reverse is -1 and Forward is 1, matching a playback sign, with 0 meaning toggle.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    /// <summary>
    /// What is the target state when dealing with enable and disable computation
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// Follows Direction's signs: -1 pairs with reverse, 1 with forward, 0 disables nothing.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// What to do when this animation starts
    /// </summary>
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
