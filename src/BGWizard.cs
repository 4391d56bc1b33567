/// <summary>
/// A wizard's starry realm: deep violet, bright stars and a magic glow.
/// </summary>
public class BGWizard : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.3, 0.1, 0.5);
		Draw.Fill(color.gain(0.4));
		Voronois.RenderStarsMap(g, t, 12.0, G.screenSize / 2, G.screenSize, offset * 4 / 8, bright: true, twinkle: true);
		BGComponents.RegularNebula(g, offset, color);
		Voronois.DustMotes(g, 50, new Color(1.0, 0.8, 1.0), t, G.screenSize / 2, G.screenSize);
		Glow.Draw(new Vec(240, 0), new Vec(1000, 400), new Color(0.8, 0.2, 1.0).gain(0.3));
		BGComponents.RegularGlowMono(g, offset, color.gain(0.4));
	}
}
