/// <summary>
/// A city floating among clouds in a planet's sky.
/// </summary>
public class BGCloudCity : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.5, 0.6, 0.9);
		Draw.Fill(color.gain(0.5));
		Nebula.Render(g, Spr.bg_clouds_castle, new Vec(1024, 1024), offset * 4 / 8, color.gain(0.5));
		BGComponents.SpaceStation(g, offset, color.gain(0.4));
		// The clouds scroll left at 12 units per second, on top of a parallax of three quarters of
		// the camera offset. That is faster than the castle layer's half, so the clouds read as
		// nearer.
		Nebula.Render(g, Spr.bg_surface_clouds_tons, Vec.One * 1024, offset * 6 / 8 + new Vec(t * -12, 0), new Color(1, 1, 1, 0.2), BlendMode.Normal);
		Glow.Draw(new Vec(240, 0), new Vec(1000, 400), new Color(1.0, 0.9, 0.6).gain(0.3));
		BGComponents.RegularGlowMono(g, offset, color.gain(0.3));
	}
}
