/// <summary>
/// A fight inside a psychedelic anomaly: the sky cycles through colours in rolling bands.
/// </summary>
public class BGTrippy : BG
{
	/// <summary>
	/// The last colour repeats the first, so sampling at positions wrapped into 0..1 loops without
	/// a jump.
	/// </summary>
	private static List<Color> gradient = new List<Color>
	{
		new Color(1.0, 0.0, 0.5),
		new Color(1.0, 0.6, 0.0),
		new Color(0.0, 1.0, 0.5),
		new Color(0.0, 0.5, 1.0),
		new Color(0.6, 0.0, 1.0),
		new Color(1.0, 0.0, 0.5)
	};

	public override void Render(G g, double t, Vec offset)
	{
		Draw.Fill(Color.Gradient(gradient, Mutil.Mod(t * 0.05, 1.0)).gain(0.25));
		for (int i = 0; i < 18; i++)
		{
			// The 18 bands roll down at 12 units per second and wrap over 288 units. Subtracting
			// 16 lets each band re-enter from just above the top edge.
			double bandY = Mutil.Mod(i * 16.0 + t * 12.0 + offset.y * 4 / 8, 288.0) - 16.0;
			Draw.Rect(-100.0, bandY, G.screenSize.x + 200.0, 8.0, Color.Gradient(gradient, Mutil.Mod(t * 0.1 + i / 18.0, 1.0)).gain(0.12), BlendMode.Add);
		}
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularGlowMono(g, offset, Color.Gradient(gradient, Mutil.Mod(t * 0.1 + 0.5, 1.0)).gain(0.3));
	}
}
