/// <summary>
/// Draws an endlessly scrolling, color-cycling battle backdrop: the palette, the nebula, stars,
/// lightning, rock and ship silhouettes and the glows are layered back to front, so later calls
/// paint over earlier ones. Vertical scroll comes from the instance field yDistance, which replaces
/// whatever offset.y the caller passes in. When the current route is a Combat against a
/// FinaleFrienemy AI, camera-noise and glow overlays are added according to that AI's
/// spawnAnimation and finalPhase.
/// </summary>
public class BGFinaleFrienemy : BG {
    private static List<Spr> rocks = new List<Spr>() {Spr.bg_jaggedrocks_1, Spr.bg_jaggedrocks_2, Spr.bg_jaggedrocks_3, Spr.bg_jaggedrocks_4, Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7},
    bigShips = new List<Spr>() {Spr.bg_finaleShips_finale_ship_big_1},
    smallShips = new List<Spr>() {Spr.bg_finaleShips_finale_ship_small_1},
    tinyShips = new List<Spr>() {Spr.bg_finaleShips_finale_ship_tiny_1};
    private static List<Color> gradient = new List<Color>() {new Color(1.0, 0.0, 0.5), new Color(0.0, 0.5, 1.0), new Color(0.5, 0.0, 1.0), new Color(1.0, 0.0, 0.5)};
    
    public double yDistance = 0;

	public override void Render(G g, double t, Vec offset)
	{
        // Phase t*0.1 wrapped to [0,1) cycles the gradient every 10 time units, for example t=12
        // gives 0.2; the gradient's first and last colors match, so the wrap from 1 back to 0 has
        // no jump.
        var col = Color.Gradient(gradient, Mutil.Mod(t * 0.1, 1));
        var dimCol = col.gain(0.5);
        // Runs 0.3 ahead of col in the cycle, so the nebula and lightning tint differs from the
        // main color.
        var laggingCol = Color.Gradient(gradient, Mutil.Mod(t * 0.1 + 0.3, 1));

        // Grows by 48 per second of frame time and persists across frames, so the scroll keeps
        // going whatever offset.y the caller supplied.
        yDistance += g.dt * 48;
        offset.y = yDistance;

        Draw.Fill(dimCol.gain(0));

        Nebula.Render(g, Spr.bg_clouds_castle, new Vec(1024, 1024), offset * 4 / 8, laggingCol.gain(0.1));

        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2, G.screenSize, offset*4/8);

        BGComponents.Lightning(g, offset*4/8, laggingCol.normalize());

        // Ship layers scroll a further 48 per unit of state time on top of yDistance, so they move
        // faster than the rocks.
        Vec off = offset + new Vec(0, g.state.time*48);
        Voronois.ScatterVoronoi(g, rocks, Vec.One * 200, 3/2.00, G.screenSize, G.screenSize / 2, offset * 6/ 8, new Vec(0.5, 0.5), null, null, Colors.black, true);
        // Larger ships use larger parallax factors (5/8, 6/8, 7/8), so they move more and read as
        // nearer.
        Voronois.ScatterVoronoi(g, tinyShips, Vec.One * 50, 3/2.00, G.screenSize, G.screenSize / 2, off * 5/ 8, new Vec(0.5, 0.5), null, null, Colors.black);
        Voronois.ScatterVoronoi(g, smallShips, Vec.One * 100, 3/2.00, G.screenSize, G.screenSize / 2, off * 6 / 8, new Vec(0.5, 0.5), null, null, Colors.black);
        BGComponents.RegularGlowMono(g, offset, new Color(0, 0.3, 1, 1).gain(0.3));
        Voronois.ScatterVoronoi(g, bigShips, Vec.One * 400, 1, G.screenSize, G.screenSize / 2, off * 7 / 8, new Vec(0.5, 0.5), null, null, Colors.black);

        // ai is null unless the route is a Combat whose other ship's AI is a FinaleFrienemy.
        var ai = (g.state.route as Combat)?.otherShip.ai as FinaleFrienemy;
        if(ai != null)
        {
            if (ai.spawnAnimation > 0)
                    BGVault.DrawDigitalCameraNoise(g, 1 * 1, new Color(0, 0.2, 1, 1).gain(0.5));
            if (ai.finalPhase)
            {
                Glow.Draw(new Vec(240, 0), new Vec(2000, 400), new Color(0, 0.5, 1, 1).gain(0.8));
                BGVault.DrawDigitalCameraNoise(g, 0.5 * 1, new Color(0, .5, 1, 1).gain(0.2));
            }
        }
        
    
        // Scrolls at t*48*8, far faster than the other layers.
        BGComponents.RegularGlowMono(g, offset + new Vec(0, t * 48 * 8), dimCol.gain(0.4), new Vec(0.2, 1.0));

        // Centred on the bottom edge of the screen.
        var sunThing = new Vec(G.screenSize.x / 2, G.screenSize.y);
        var glowSize = new Vec(1000, 300);
        var sunStuffColor = new Color(0, 0.5, 1, 1);
        Glow.Draw(sunThing, glowSize, sunStuffColor.gain(0.6));
    }
}
