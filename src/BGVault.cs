/// <summary>
/// A dim vault seen through a security camera; its noise is shared with other scenes.
/// </summary>
public class BGVault : BG
{
	/// <summary>
	/// Flickering scanlines and specks over the whole screen, as a camera feed breaking up; amount
	/// from 0 (clean) to 1 (heavy).
	/// </summary>
	public static void DrawDigitalCameraNoise(G g, double amount, Color color)
	{
		if (amount <= 0.0 || g.settings.reduceMotion)
		{
			return;
		}
		double frame = Math.Floor(g.state.time * 24.0);
		int lineCount = (int)(12.0 * amount);
		for (int i = 0; i < lineCount; i++)
		{
			double lineY = Mutil.Rand(frame + i * 0.37) * G.screenSize.y;
			double lineHeight = 1.0 + Math.Floor(Mutil.Rand(frame + i * 0.71) * 3.0);
			Draw.Rect(0.0, Math.Round(lineY), G.screenSize.x, lineHeight, color.fadeAlpha(Mutil.Rand(frame + i * 0.13)), BlendMode.Add);
		}
		for (int j = 0; j < (int)(80.0 * amount); j++)
		{
			Draw.Rect(Math.Round(Mutil.Rand(frame + j * 1.91) * G.screenSize.x), Math.Round(Mutil.Rand(frame + j * 2.33) * G.screenSize.y), 1.0, 1.0, color, BlendMode.Add);
		}
	}

	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.1, 0.2, 0.3);
		Draw.Fill(color.gain(0.4));
		for (int i = 0; i < 10; i++)
		{
			Draw.Rect(i * 48.0 + 4.0, 40.0, 40.0, 190.0, color.gain(0.6));
			Draw.Rect(i * 48.0 + 4.0, 40.0, 40.0, 1.0, color.gain(1.2));
		}
		Glow.Draw(new Vec(240, 135), 500.0, new Color(0.0, 0.5, 1.0).gain(0.2));
		DrawDigitalCameraNoise(g, 0.2, color.gain(0.5));
		BGComponents.Letterbox(1.0);
	}
}
