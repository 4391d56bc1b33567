/*
 * Paints a black sky with stars, then a screen-blended nebula and lightning at half the offset.
 * Red-tinted clouds follow at three quarters of the offset. The map's primary colour tints the
 * nebula, the clouds and the final glow.
 */
using FSPRO;
using System.Collections.Generic;

public class BGNebulaLightning : BG
{
    private static List<Spr> nebula = new()
	{
		Spr.bg_nebula_gnat
	};
	private static List<Spr> clouds = new()
	{
		Spr.bg_nebula_gnat_clouds
	};

    public override void Render(G g, double t, Vec offset)
    {
        MapBase map = g.state.map;
        var col = g.state.map.GetPrimaryColor();

        Draw.Fill(Colors.black);
        BGComponents.NormalStars(g, map.age, offset);
        Voronois.ScatterVoronoi(g, nebula, Vec.One * 1024, 0.0, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, BlendMode.Screen, col.gain(0.5), false, false, false, false, false, false, 0.0);
        BGComponents.Lightning(g, offset * 4 / 8);
        // The (250, 250) shift moves this faint red glow away from the final glow, which uses the
        // plain offset.
        BGComponents.RegularGlowMono(g, offset + new Vec(250, 250), new Color(1.0, 0.1, 0.2, 1.0).gain(0.1));
        // The cloud tint is the primary colour plus a red at gain 0.2.
        Voronois.ScatterVoronoi(g, clouds, Vec.One * 1024, 0.0, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, col + new Color(1.0, 0.1, 0.2, 1.0).gain(0.2), false, false, false, false, false, false, 0.0);
        BGComponents.RegularGlowMono(g, offset, col);
    }
}
