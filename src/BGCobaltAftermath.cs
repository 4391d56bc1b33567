/// <summary>
/// What is left after the last fight: wreckage drifting in a dark void.
/// </summary>
public class BGCobaltAftermath : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.1, 0.1, 0.2);
		Draw.Fill(color.gain(0.5));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color);
		BGComponents.PlayerShipHusks(g, offset + new Vec(t * 4, 0), color.gain(0.6));
		Voronois.DustMotes(g, 40, Colors.defaultDust, t, G.screenSize / 2, G.screenSize);
		BGComponents.RegularGlowMono(g, offset, new Color(0.3, 0.4, 1.0).gain(0.15));
	}
}
