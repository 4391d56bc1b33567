/*
 * Draws a city surface, its line overlay and two passes of drifting clouds, all at half the
 * offset, then a cyan glow.
 */
using System.Collections.Generic;
using FSPRO;

public class BGPlanetCity : BG
{
	private static List<Spr> surface = new()
	{
		Spr.bg_surface_city
	};
	private static List<Spr> lines = new()
	{
		Spr.bg_surface_city_lines
	};
	private static List<Spr> clouds = new()
	{
		Spr.bg_surface_clouds_tons
	};
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Voronois.ScatterVoronoi(g, surface, Vec.One * 1024, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, null, null, false, false, false, false, false, false, 0.0);
		Voronois.ScatterVoronoi(g, lines, Vec.One * 512, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, null, null, false, false, false, false, false, false, 0.0);
		// Both cloud passes add t*12 on the y axis, so they scroll vertically over time while the
		// surface and lines stay put.
		Voronois.ScatterVoronoi(g, clouds, Vec.One * 1024, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8 + new Vec(0, t * 12), new Vec(0.5, 0.5), null, null, new Color(0, 0, 0, 0.3), false, false, false, false, false, false, 0.0);
		// 0.4970703125 is 509/1024 and 0.505859375 is 518/1024. This pass differs from the dark
		// translucent one above only by that shift in the sixth argument and by its colour.
		Voronois.ScatterVoronoi(g, clouds, Vec.One * 1024, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8 + new Vec(0, t * 12), new Vec(0.4970703125, 0.505859375), null, null, new Color("324563"), false, false, false, false, false, false, 0.0);
		BGComponents.RegularGlowMono(g, offset, new Color(0, 1, 1, 1.0).gain(0.3));
	}
}
