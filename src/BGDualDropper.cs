/// <summary>
/// A scrapyard in open space, where the drone droppers work.
/// </summary>
public class BGDualDropper : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Color color = map.GetPrimaryColor();
		Draw.Fill(color);
		BGComponents.NormalStars(g, map.age, offset);
		BGComponents.RegularNebula(g, offset, color);
		BGMines.Mines(g, offset, color.gain(0.7));
		BGComponents.ScrapField(g, offset, color.gain(0.6));
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
	}
}
