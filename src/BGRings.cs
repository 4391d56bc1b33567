/*
 * Draws a violet ring field: a dim fill, a star map, scattered crystals and scrap, then far and
 * close ring layers, finished with a broad blue glow.
 */
using FSPRO;
using System.Collections.Generic;

public class BGRings : BG
{
    private static List<Spr> ringsClose = new List<Spr>
	{
		Spr.bg_rings_2,
		Spr.bg_rings_3
	};
	private static List<Spr> ringsFar = new List<Spr>
	{
		Spr.bg_rings_1,
		Spr.bg_rings_4
	};
	private static List<Spr> crystalSprites = new List<Spr>
	{
		Spr.bg_crystal_1,
		Spr.bg_crystal_2,
		Spr.bg_crystal_3,
		Spr.bg_crystal_4,
		Spr.bg_crystal_5,
		Spr.bg_crystal_6,
		Spr.bg_crystal_7,
		Spr.bg_crystal_8,
		Spr.bg_scrap_1,
		Spr.bg_scrap_2,
		Spr.bg_scrap_3,
		Spr.bg_scrap_4,
		Spr.bg_scrap_5,
		Spr.bg_scrap_6,
		Spr.bg_scrap_8
	};

    public override void Render(G g, double t, Vec offset)
    {
        var col = new Color(0.5, 0.0, 1.0, 1.0);
        // dimCol is the base for the fill and for every scattered layer, each scaled further down
        // by 0.75, 0.5 and 0.3.
        var dimCol = col.gain(0.4);
        var route = g.state.route;

        Draw.Fill(dimCol);
        Voronois.RenderStarsMap(g, t, 5.0, G.screenSize / 2, G.screenSize, offset * 4 / 8);
		Voronois.ScatterVoronoi(g, crystalSprites, Vec.One * 100, 2.0, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, dimCol.gain(0.75), true, false, true, false, false, false, 0.0);
		// The far rings use size 200 at offset*6/8 and the close rings size 400 at offset*7/8, so
		// the close layer shifts more with the offset.
		Voronois.ScatterVoronoi(g, ringsFar, Vec.One * 200, 1.0, G.screenSize * 2, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, dimCol.gain(0.5), false, true, true, false, false, false, 0.2);
		Voronois.ScatterVoronoi(g, ringsClose, Vec.One * 400, 1.0, G.screenSize * 2, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0.5), null, null, dimCol.gain(0.3), false, true, true, false, false, false, 0.1);
		Vec glowPos = new Vec(240, -50);
        Vec glowSize = new Vec(1000, 500);
		// col is reassigned here, so the glow is blue rather than the violet that dimCol came
		// from.
		col = new Color(0, 0.3, 1.0, 1.0);
		Glow.Draw(glowPos, glowSize, col.gain(0.7));
	}
}
