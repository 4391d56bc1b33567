/// <summary>
/// Fills a dark green ground, scatters tree sprites over an area twice the screen size, then
/// overlays faint drifting clouds and a blue glow.
/// </summary>
public class BGForest : BG {
    private static List<Spr> forest = new List<Spr>() {Spr.bg_forest_tree};
    
	public override void Render(G g, double t, Vec offset)
	{
        var state = g.state;
        var map = state.map;

        // Doubles vertical scroll so the ground moves twice as far vertically as the input offset.
        offset.y *= 2;
        Draw.Fill(new Color("344832"));

        Voronois.ScatterVoronoi(g, forest, Vec.One * 48, 1/2.00, G.screenSize * 2, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5));

		// Clouds drift 24 units per time unit at 1/8 opacity.
		Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), offset * 6 / 8 + new Vec(0, t * 24) + new Vec(0, 16), new Color(1, 1, 1, 1 / 8.00));
        
        BGComponents.RegularGlowMono(g, offset, new Color(0, 0, 1, 1).gain(0.4));
	}
}
