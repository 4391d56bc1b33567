/*
 * Draws a mine field: the map's primary colour as fill, stars, two scattered layers of mines and
 * scrap, and the map's vanilla glow.
 */
using FSPRO;
using Newtonsoft.Json;
using System.Collections.Generic;

public class BGMines : BG
{
    /// <summary>
    /// Six of the thirteen entries are bg_mine, so the repeats raise its share of the list against
    /// the seven scrap sprites.
    /// </summary>
    private static List<Spr> sprites = new()
	{
		Spr.bg_mine,
		Spr.bg_mine,
		Spr.bg_mine,
		Spr.bg_mine,
		Spr.bg_mine,
		Spr.bg_mine,
		Spr.bg_scrap_1,
		Spr.bg_scrap_2,
		Spr.bg_scrap_3,
		Spr.bg_scrap_4,
		Spr.bg_scrap_5,
		Spr.bg_scrap_6,
		Spr.bg_scrap_7
	};


    public override void Render(G g, double t, Vec offset)
    {
        MapBase map = g.state.map;

        Draw.Fill(map.GetPrimaryColor().gain(0.6));
        BGComponents.NormalStars(g, map.age, offset);

        Mines(g, offset, map.GetPrimaryColor().gain(0.6));

        BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
    }

	/// <summary>
	/// Public and static, so it can be called with any colour. Compared with the first pass, the
	/// second uses size 150 instead of 90, offset*6/8 instead of 5/8, and gain 0.25 instead of
	/// 0.75.
	/// </summary>
	public static void Mines(G g, Vec offset, Color color)
	{
        Voronois.ScatterVoronoi(g, sprites, Vec.One * 90, 1.0, G.screenSize * 2, G.screenSize / 2, offset * 5 / 8, new Vec(0.5, 0.5), null, null, color.gain(0.75), true, false, true, false, false, false, 0.0);
        Voronois.ScatterVoronoi(g, sprites, Vec.One * 150, 1.0, G.screenSize * 2, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color.gain(0.25), true, false, true, false, false, false, 0.0);
	}
}
