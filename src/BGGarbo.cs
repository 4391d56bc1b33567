/// <summary>
/// Draws a fixed warm-brown scene with nebula, stars, a scrap field, a locale-dependent sprite,
/// dust motes and an orange glow; the caller's offset is discarded so nothing scrolls.
/// </summary>
public class BGGarbo : BG {
	public override void Render(G g, double t, Vec offset)
	{
        offset = new Vec(0, 0);
        var col = new Color(0.100f, 0.050f, 0, 1);

		Draw.Fill(col);

        BGComponents.RegularNebula(g, offset, col);
        BGComponents.NormalStars(g, t, offset);
        BGComponents.ScrapField(g, offset, col.gain(0.7));

        // Picks one of two sprite ids depending on whether the current locale is "en", drawn at x
        // 480 on the top edge.
        Draw.Sprite((Spr)(DB.currentLocale.locale == "en" ? 235 : 236), 480, 0, flipX: false, flipY: false, rotation: 0, null, new Vec(1, 0));

        Voronois.DustMotes(g, 40, Colors.defaultDust, t, G.screenSize / 2, G.screenSize);
        BGComponents.RegularGlowMono(g, offset, new Color(1, 0.5, 0, 1).gain(0.100f));
	}
}
