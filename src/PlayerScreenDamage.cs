/// <summary>
/// The red flash at the screen's edges when the player's ship loses hull.
/// </summary>
public static class PlayerScreenDamage
{
	public const double DURATION = 0.5;

	public static double timer;

	public static void OneShot()
	{
		timer = DURATION;
	}

	/// <summary>
	/// Draws the flash over the fight, fading as the timer runs out.
	/// </summary>
	public static void Render(G g)
	{
		if (timer <= 0.0)
		{
			return;
		}
		timer = Math.Max(0.0, timer - g.dt);
		Color color = new Color(1.0, 0.0, 0.0, 0.5 * timer / DURATION);
		double w = G.screenSize.x;
		double h = G.screenSize.y;
		for (int i = 0; i < 4; i++)
		{
			Color c = color.fadeAlpha(1.0 - i / 4.0);
			Draw.Rect(i * 4, 0.0, 4.0, h, c);
			Draw.Rect(w - (i + 1) * 4, 0.0, 4.0, h, c);
			Draw.Rect(0.0, i * 4, w, 4.0, c);
			Draw.Rect(0.0, h - (i + 1) * 4, w, 4.0, c);
		}
	}
}
