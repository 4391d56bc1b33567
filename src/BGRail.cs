/*
 * Draws a tunnel scene: a blue fill, a star map, a screen-blended lift, then stations and rocks
 * scattered at three quarters of the offset. A glow comes next, and the tunnel walls are drawn
 * last.
 */
using FSPRO;
using System.Collections.Generic;

public class BGRail : BG
{
    /// <summary>
    /// bg_weird_space_station appears three times among the eleven entries, so the repeats raise
    /// its share of the list.
    /// </summary>
    private static List<Spr> girders = new List<Spr>
	{
		Spr.bg_weird_space_station,
		Spr.bg_weird_space_station,
		Spr.bg_weird_space_station,
		Spr.bg_station_ring,
		Spr.bg_jaggedrocks_1,
		Spr.bg_jaggedrocks_2,
		Spr.bg_jaggedrocks_3,
		Spr.bg_jaggedrocks_4,
		Spr.bg_jaggedrocks_5,
		Spr.bg_jaggedrocks_6,
		Spr.bg_jaggedrocks_7
	};
	private static List<Spr> walls = new()
	{
		Spr.bg_tunnel_rail
	};

    /// <summary>
    /// Render draws its own walls at the end with BGComponents.DrawWalls and the walls list.
    /// </summary>
    public override bool GetDrawsOwnWalls() => true;

    public override void Render(G g, double t, Vec offset)
    {
        var col = new Color(0, 0.25, 1.0, 1.0).gain(0.1);
        Draw.Fill(col);
        Voronois.RenderStarsMap(g, t, 12.0, G.screenSize / 2, G.screenSize, offset * 4 / 8);
        
        Draw.Fill(col.gain(0.2), BlendMode.Screen);
        Voronois.ScatterVoronoi(g, girders, Vec.One * 220, 1.0, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, col.gain(0.5), false, false, true, true, false, false, 0.0);
		BGComponents.RegularGlowMono(g, offset, new Color(0, 0.5, 1, 1.0).gain(0.2));

        BGComponents.DrawWalls(g, walls, 128, offset, 240);
    }
}
