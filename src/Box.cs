/// <summary>
/// One UI element: its rect, depth, input callbacks, gamepad neighbour hints and hover state, which
/// decide whether it can take focus and play hover sounds.
/// </summary>
public class Box
{
    public UIKey? key;

    public Rect rect;
    public Rect? rectForReticle;

    public int depth;

    public OnMouseDown? onMouseDown;
    public OnMouseDownRight? onMouseDownRight;
    public OnInputPhase? onInputPhase;
    public OnAfterUI? onAfterUI;

    public bool autoFocus;
    public bool gamepadUntargetable;
    public bool noHoverSound;
    public ReticleMode reticleMode;

    public UIKey? rightHint;
    public UIKey? leftHint;
    public UIKey? upHint;
    public UIKey? downHint;

    public bool noInput;

    public bool _isHover_listen;
    public bool _isHover;

    public bool IsHover()
    {
        // Calling IsHover marks the box as listening, so from then on IsFocusable is true even
        // with no click handlers, unless noInput is set.
        _isHover_listen = true;
        return _isHover;
    }

    public bool IsFocusable() => !noInput && (onMouseDown != null || onMouseDownRight != null || _isHover_listen);

    public bool HasGamepadHoverSound() => true;

    /// <summary>
    /// Unlike focusability, the mouse hover sound needs a click handler; hover listening alone is
    /// not enough.
    /// </summary>
    public bool HasMouseHoverSound() => !noInput && !noHoverSound && (onMouseDown != null || onMouseDownRight != null);
}
