/*
 * Fills dark red, draws a star map and lightning at half the offset, adds a red glow, then draws
 * ship husks tinted slightly darker than the fill.
 */
using FSPRO;

public class BGRedGiant : BG
{
    public override void Render(G g, double t, Vec offset)
    {
        var col = new Color("330000");
        Draw.Fill(col);
        Voronois.RenderStarsMap(g, t, 12.0, G.screenSize / 2, G.screenSize, offset * 4 / 8);
        BGComponents.Lightning(g, offset * 4 / 8);
        BGComponents.RegularGlowMono(g, offset, new Color(1, 0, 0, 1.0).gain(0.2));
        BGComponents.PlayerShipHusks(g, offset, col.gain(0.9));
    }
}
