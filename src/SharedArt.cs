/// <summary>
/// Art and widgets that several screens share.
/// </summary>
public static class SharedArt
{
	/// <summary>
	/// The backdrop of the out-of-run screens.
	/// </summary>
	public static void DrawEngineering(G g)
	{
		Draw.Fill(Colors.menuBg);
		for (int i = 0; i < 8; i++)
		{
			Draw.Rect(0.0, 30 + i * 30, G.screenSize.x, 1.0, Colors.statusBorderColor.fadeAlpha(0.3));
		}
	}

	/// <summary>
	/// A clickable text button with its top-left at v; the click goes to onMouseDown, and so does
	/// the gamepad button named, if any.
	/// </summary>
	public static Box ButtonText(G g, Vec v, UIKey key, string text, Color? textColor = null, Color? boxColor = null, bool inactive = false, OnMouseDown? onMouseDown = null, UIKey? rightHint = null, UIKey? leftHint = null, UIKey? upHint = null, UIKey? downHint = null, bool autoFocus = false, bool noHoverSound = false, bool showAsPressed = false, bool gamepadUntargetable = false, Btn? gamepadButton = null, Spr? icon = null, Color? iconColor = null, string? tooltip = null, int depth = 0, double width = 50.0, double textOffsetY = 0.0, double alpha = 1.0)
	{
		Box box = g.Push(key, new Rect(v.x, v.y, width, 17.0), null, autoFocus, noHoverSound, gamepadUntargetable, ReticleMode.Quad, inactive ? null : onMouseDown, null, null, null, depth, rightHint, leftHint, upHint, downHint);
		bool highlighted = !inactive && (box.IsHover() || showAsPressed);
		Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, (boxColor ?? (highlighted ? Colors.buttonBoxHover : Colors.buttonBoxNormal)).fadeAlpha(alpha));
		Draw.Text(text, box.rect.x + box.rect.w / 2.0, box.rect.y + 6.0 + textOffsetY, null, (textColor ?? (inactive ? Colors.textFaint : (highlighted ? Colors.textBold : Colors.textMain))).fadeAlpha(alpha), null, null, null, TAlign.Center);
		if (tooltip != null && box.IsHover())
		{
			g.tooltips.Add(box.rect.xy + new Vec(0.0, box.rect.h + 2.0), new TTText(tooltip));
		}
		if (!inactive && onMouseDown != null && gamepadButton.HasValue && Input.GetGpDown(gamepadButton.Value))
		{
			onMouseDown.OnMouseDown(g, box);
		}
		g.Pop();
		return box;
	}
}
