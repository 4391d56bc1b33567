/*
 * Draws a volcanic surface at half the offset, faint wispy clouds drifting left by t*12, a black
 * scrap field and a red-orange glow.
 */
using System.Collections.Generic;
using FSPRO;

public class BGPlanetVolcanic : BG
{
	private static List<Spr> surface = new()
	{
		Spr.bg_surface_volcanic
	};

	private static List<Spr> clouds = new()
	{
		Spr.bg_surface_clouds_wispy
	};
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Voronois.ScatterVoronoi(g, surface, Vec.One * 1024, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, null, null, false, false, false, false, false, false, 0.0);
		// An alpha of 0.04 keeps these white clouds a faint haze over the surface.
		Voronois.ScatterVoronoi(g, clouds, Vec.One * 1024, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8 + new Vec(t * -12, 0), new Vec(0.5, 0.5), null, null, new Color(1, 1, 1, 0.04), false, false, false, false, false, false, 0.0);
		BGComponents.ScrapField(g, offset, Colors.black);
		BGComponents.RegularGlowMono(g, offset, new Color(1.0, 0.1f, 0.0, 1.0).gain(0.4));
	}
}
