/// <summary>
/// A sports arena in space: floodlights over a striped pitch.
/// </summary>
public class BGSports : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.1, 0.4, 0.15);
		Draw.Fill(color.gain(0.4));
		for (int i = -1; i < 12; i++)
		{
			// Wrapping half the camera offset by 96, two stripe periods, keeps the 48-unit stripe
			// pattern seamless as the camera pans. Starting at i = -1 puts the first stripes off
			// the left edge.
			double stripeX = Mutil.Mod(offset.x * 4 / 8, 96.0) + i * 48.0 - 96.0;
			Draw.Rect(stripeX, 0.0, 24.0, G.screenSize.y, color.gain(0.5).fadeAlpha(0.5));
		}
		BGComponents.NormalStars(g, t, offset);
		for (int j = 0; j < 4; j++)
		{
			Glow.Draw(new Vec(60 + j * 120, 0), 200.0, new Color(1.0, 1.0, 0.8).gain(0.25 + 0.05 * Math.Sin(t * 3.0 + j)));
		}
		BGComponents.RegularGlowMono(g, offset, new Color(0.4, 1.0, 0.4).gain(0.15));
	}
}
