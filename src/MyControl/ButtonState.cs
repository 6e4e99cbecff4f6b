namespace Setup1.MyControl
{
    /// <summary>
    /// MyButton's state: MouseOver while the mouse is on the button.
    /// </summary>
    public enum MyButtonState
    {
        MouseLeave,
        MouseOver
    }

    /// <summary>
    /// HeaderButtonBar's state: which of its three segments the mouse is on.
    /// </summary>
    public enum ButtonState
    {
        MouseLeave,
        MouseMinOver,
        MouseMaxOver,
        MouseCloseOver
    }
}
