/// <summary>
/// A violet nebula full of drifting crystals.
/// </summary>
public class BGCrystalNebula : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		// One violet drives every layer: the fill, nebula, crystals and glow each take it at a
		// different gain, so changing it recolours the whole scene.
		Color color = new Color(0.4, 0.1, 0.8);
		Draw.Fill(color.gain(0.45));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color.gain(0.6));
		BGComponents.Crystals(g, offset, color.gain(0.5));
		Voronois.DustMotes(g, 40, new Color(0.8, 0.6, 1.0), t, G.screenSize / 2, G.screenSize);
		BGComponents.RegularGlowMono(g, offset, color.gain(0.3));
	}
}
