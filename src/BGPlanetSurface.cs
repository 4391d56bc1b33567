/*
 * Draws a web-like nebula ground, then two cloud layers drifting left by g.state.time*6, the
 * second shifted (3, -6) from a dark translucent copy, then a blue glow.
 */
using FSPRO;
using Microsoft.Xna.Framework.Graphics;

public class BGPlanetSurface : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Nebula.Render(g, Spr.bg_nebula_spiderweb, Vec.One * 1024, offset * 4 / 8, null, BlendMode.Normal);
		Nebula.Render(g, Spr.bg_surface_clouds_tons, Vec.One * 1024, offset * 4 / 8 + new Vec(g.state.time * -6, 0), new Color(0, 0, 0, 0.2), BlendMode.Normal);
		Nebula.Render(g, Spr.bg_surface_clouds_tons, Vec.One * 1024, offset * 4 / 8 + new Vec(g.state.time * -6, 0) + new Vec(3,-6), new Color("7aa4b2"), BlendMode.Normal);

		BGComponents.RegularGlowMono(g, offset, new Color(0, 0.6f, 1.0, 1.0).gain(0.25));
	}
}
