/*
 * Draws a noisy ground, scattered craters, and two cloud layers that drift left with game time,
 * all at half the offset, then a magenta glow.
 */
using FSPRO;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

public class BGPlanetCraters : BG
{
	private static List<Spr> craters = new List<Spr>
	{
		Spr.bg_crater_1,
		Spr.bg_crater_2,
		Spr.bg_crater_3
	};
	public override void Render(G g, double t, Vec offset)
	{
		// One base colour tints the ground and the craters, and at 1.5 gain it also tints the
		// upper cloud layer.
		var col = new Color(0.1, 0.1, 0.15, 1.0).gain(1.5);
		Nebula.Render(g, Spr.bg_bg_noisySurface, Vec.One * 1024.0, offset * 4 / 8, col, BlendMode.Normal);
		Voronois.ScatterVoronoi(g, craters, Vec.One * 220.0, 0.5, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, null, col, false, false, false, false, false, false, 0.0);
		// The drift uses g.state.time rather than t; the second pass sits (3, -6) away from this
		// dark translucent one.
		Nebula.Render(g, Spr.bg_surface_clouds_tons, Vec.One * 1024, offset * 4 / 8 + new Vec(g.state.time * -6, 0), new Color(0, 0, 0, 0.2), BlendMode.Normal);
		Nebula.Render(g, Spr.bg_surface_clouds_tons, Vec.One * 1024, offset * 4 / 8 + new Vec(g.state.time * -6, 0) + new Vec(3,-6), col.gain(1.5), BlendMode.Normal);
		BGComponents.RegularGlowMono(g, offset, new Color(1, 0, 1, 1.0).gain(0.2));
	}
}
