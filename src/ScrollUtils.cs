using Microsoft.Xna.Framework.Input;

/// <summary>
/// Scrolling a screen's content with the mouse wheel and the arrow keys.
/// </summary>
public static class ScrollUtils
{
	/// <summary>
	/// scroll runs from 0 (top) down to -maxScroll; input moves scrollTarget, and scroll eases
	/// toward it.
	/// </summary>
	public static void ReadScrollInputAndUpdate(double dt, int maxScroll, ref double scroll, ref double scrollTarget)
	{
		// A wheel notch is 120 units: it moves the content 24 pixels.
		scrollTarget += Input.scrollY / 5.0;
		if (Input.GetKeyHeld(Keys.Down))
		{
			scrollTarget -= dt * 200.0;
		}
		if (Input.GetKeyHeld(Keys.Up))
		{
			scrollTarget += dt * 200.0;
		}
		scrollTarget = Math.Clamp(scrollTarget, -Math.Max(0, maxScroll), 0.0);
		scroll = Mutil.LerpDelta(scroll, scrollTarget, 15.0, dt);
	}
}
