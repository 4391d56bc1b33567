/*
 * Builds a parallax stack in which each layer takes a larger share of the offset: greeble sprites
 * at four eighths, a nebula at five eighths that also scrolls sideways by t*24, girders at six
 * eighths, and finally a glow in the map's vanilla colour.
 */
using System.Collections.Generic;

public class BGGreebles : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;

		// One base tint feeds every layer; the nebula pass doubles it and fades its alpha to 0.75.
		var col = new Color(0.3, 0.3, 0.4, 1.0).gain(0.3);

		Voronois.ScatterVoronoi(g, sprites, Vec.One * 240, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, null, col, true, false, true, false, false, false, 0.0);
		Nebula.Render(g, Spr.bg_nebula_arteries, Vec.One * 1024, offset * 5 / 8 + new Vec(t * 24, 0.0), col.gain(2.0).fadeAlpha(0.75), BlendMode.Normal);
		Voronois.ScatterVoronoi(g, girders, Vec.One * 320, 0.0, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, col, false, false, false, false, false, false, 0.0);
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
    }

	private static List<Spr> sprites = new()
	{
		Spr.bg_greebles240
	};
	private static List<Spr> girders = new()
	{
		Spr.bg_girders
	};
}
