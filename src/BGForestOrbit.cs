/// <summary>
/// Draws a fixed orbital scene: a blue-grey fill, nebula, stars animated by the map's age, a sprite
/// at the origin and a red glow.
/// </summary>
public class BGForestOrbit : BG {
	public override void Render(G g, double t, Vec offset)
	{
        var state = g.state;
        var map = state.map;

        // Discards the caller's offset so nothing scrolls.
        offset = new Vec(0, 0);

        var col = new Color("375977");

        Draw.Fill(col);

        BGComponents.RegularNebula(g, offset, col);

        BGComponents.NormalStars(g, map.age, offset);


        Draw.Sprite(Spr.bg_forest_orbit, 0, 0);
        
        BGComponents.RegularGlowMono(g, offset, new Color(1, 0, 0, 1).gain(0.4));
	}
}
