/// <summary>
/// The last fight's sky: the singularity looms large behind the enemy.
/// </summary>
public class BGCobaltFight : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Color color = new Color(0.05, 0.05, 0.2);
		Draw.Fill(color);
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color.gain(2.0));
		BGComponents.Lightning(g, offset * 4 / 8, new Color(0.3, 0.4, 1.0));
		BGTheCobalt.DrawSingularity(g, t, new Vec(240.0, 20.0) + offset * 2 / 8, 1.0, 60.0);
		BGComponents.PlayerShipHusks(g, offset, color.gain(0.8));
		BGComponents.RegularGlowMono(g, offset, new Color(0.3, 0.4, 1.0).gain(0.3));
	}
}
