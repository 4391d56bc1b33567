/// <summary>
/// Inside a drone factory: machinery, girders and a warm furnace glow.
/// </summary>
public class BGDroneFactory : BG
{
	/// <summary>
	/// These single-sprite lists are shared by all instances, because the scatter calls take a list
	/// of sprites.
	/// </summary>
	private static List<Spr> greebles = new List<Spr> { Spr.bg_greebles240 };

	private static List<Spr> girders = new List<Spr> { Spr.bg_girders };

	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.3, 0.25, 0.2).gain(0.6);
		Draw.Fill(color);
		// Greebles at half the camera offset lie behind girders at three quarters, so the girders
		// move faster as the camera pans.
		Voronois.ScatterVoronoi(g, greebles, Vec.One * 240, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, null, color, true, false, true);
		Voronois.ScatterVoronoi(g, girders, Vec.One * 320, 0.0, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color);
		Glow.Draw(new Vec(240, 270), new Vec(1000, 300), new Color(1.0, 0.5, 0.1).gain(0.3));
		BGComponents.RegularGlowMono(g, offset, new Color(1.0, 0.5, 0.1).gain(0.15));
	}
}
