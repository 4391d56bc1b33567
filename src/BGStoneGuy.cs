/// <summary>
/// A sandy plain between rock walls; once the stone giant walks (direction -1) the ground scrolls
/// past.
/// </summary>
public class BGStoneGuy : BG
{
	public double direction;

	public double travelDistance;

	public override void Render(G g, double t, Vec offset)
	{
		travelDistance += direction * g.dt;
		Vec groundOffset = offset + new Vec(travelDistance * 24.0, 0.0);
		Color color = new Color(0.6, 0.45, 0.25);
		Draw.Fill(color.gain(0.35));
		Nebula.Render(g, Spr.bg_bg_noisySurface, Vec.One * 1024.0, groundOffset * 4 / 8, color.gain(0.5), BlendMode.Normal);
		for (int i = -1; i < 8; i++)
		{
			double lineX = Mutil.Mod(groundOffset.x * 6 / 8, 80.0) + i * 80.0 - 80.0;
			Draw.Rect(lineX, 200.0, 40.0, 2.0, color.gain(0.5));
		}
		BGComponents.JaggedRocks(g, groundOffset, color.gain(0.5));
		Voronois.DustMotes(g, 30, color, t, G.screenSize / 2, G.screenSize);
		BGComponents.RegularGlowMono(g, offset, new Color(1.0, 0.7, 0.3).gain(0.25));
	}
}
