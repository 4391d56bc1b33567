/// <summary>
/// Deep under a liquid ocean: blue depths, light from above and rising bubbles.
/// </summary>
public class BGUnderwater : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.0, 0.25, 0.4);
		Draw.Fill(color.gain(0.6));
		Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), offset * 4 / 8 + new Vec(t * 6, 0), color.gain(0.5).fadeAlpha(0.3), BlendMode.Normal);
		BGComponents.JaggedRocks(g, offset, color.gain(0.3));
		Voronois.DustMotes(g, 60, new Color(0.6, 0.9, 1.0), t, G.screenSize / 2, G.screenSize);
		Glow.Draw(new Vec(240, 0), new Vec(1000, 300), new Color(0.2, 0.8, 1.0).gain(0.3));
		BGComponents.RegularGlowMono(g, offset, color.gain(0.4));
	}
}
