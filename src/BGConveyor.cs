/// <summary>
/// Renders a tunnel scene with a scrolling conveyor belt. Render adds direction times the frame
/// delta to travelDistance on every call, so the belt position is per-instance state that advances
/// once per rendered frame. Render draws a dim greeble layer, a darkening fill, a faint glow, the
/// belt and then the walls. RenderOverShips adds a red glow on top.
/// </summary>
public class BGConveyor : BG
{
    private static List<Spr> greebs = new()
    {
        Spr.bg_greebles240
    };
    private static List<Spr> tunnelWalls = new() {
        Spr.bg_sharpWalls_conveyor48
    };
    private static List<Spr> conveyor = new() {
        Spr.bg_conveyor
    };
    public double direction = -1;
    public double travelDistance = 0;
    public override bool GetDrawsOwnWalls()
    {
        return true;
    }
    public override void Render(G g, double t, Vec offset)
    {
        travelDistance += direction * g.dt;
        // The belt x is travelDistance*24 minus the camera x, then negated; after 2 seconds at
        // direction -1 with offset x 0 it is 48.
        Vec beltOffset = new Vec(travelDistance * 24 - offset.x, 0)* -8/8;
        Color tint;
        tint = new Color(0.1,0.1,0.1).gain(0.75);
        Voronois.ScatterVoronoi(g, greebs, Vec.One * 240, 0, G.screenSize, G.screenSize / 2, offset * 4 / 8, new Vec(0.5, 0.5), null, null, tint, true, false, true);
        Draw.Fill(new Color(0.05,0.05,0.1).fadeAlpha(0.5));

        BGComponents.RegularGlowMono(g, offset, new Color(1, 1, 1)
                        .gain(0.1), new(0.5, 0.5));
        // conveyor belt
        Voronois.ScatterVoronoi(g, conveyor, new Vec(16, 1000), 0, G.screenSize, G.screenSize / 2, beltOffset + new Vec(0, 79), new Vec(0, 0), null, null, tint.gain(4), false, false);


        // The walls use the 48-pixel conveyor wall sprite.
        BGComponents.DrawWalls(g, tunnelWalls, 48, offset, 0);
    }
    public override void RenderOverShips(G g, double t, Vec offset)
    {
        Glow.Draw(new Vec(240, 0), new Vec(1000, 700), new Color(1, 0, 0).gain(0.15));
    }
}
