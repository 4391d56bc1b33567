/// <summary>
/// The singularity at the end of the road, and the black hole drawn wherever it breaks through.
/// </summary>
public class BGTheCobalt : BG
{
	private static Color ringColor = new Color(0.3, 0.4, 1.0);

	/// <summary>
	/// A black disc of the radius, ringed by a pulsing blue glow; scale sets the glow's strength.
	/// </summary>
	public static void DrawSingularity(G g, double t, Vec pos, double scale, double radius)
	{
		if (radius <= 0.0)
		{
			return;
		}
		double pulse = 1.0 + 0.1 * Math.Sin(t * 4.0);
		Glow.Draw(pos, radius * 4.0 * pulse, ringColor.gain(scale));
		BGComponents.Disc(pos, radius * 1.2 * pulse, ringColor.gain(scale), BlendMode.Screen);
		BGComponents.Disc(pos, radius, Colors.black);
	}

	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.05, 0.05, 0.15);
		Draw.Fill(color);
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color.gain(2.0));
		DrawSingularity(g, t, new Vec(240.0, 80.0) + offset * 2 / 8, 0.5, 40.0);
		BGComponents.RegularGlowMono(g, offset, ringColor.gain(0.2));
	}
}
