/*
 * Draws a dim blue-purple backdrop with stars, then one of two sprites chosen by whether the
 * locale is "en", then a broad warm glow near the top.
 */
using FSPRO;

public class BGGrandma : BG
{
    public override void Render(G g, double t, Vec offset)
    {
        MapBase map = g.state.map;

        var col = new Color(0.2, 0.2, 0.4, 1.0);
        Draw.Fill(col.gain(0.25));
        BGComponents.NormalStars(g, t, offset);
        Draw.Sprite((Spr)(DB.currentLocale.locale == "en" ? 239 : 240), 510.0, 50.0, false, false, 0.0, null, new Vec(1.0, 0.0));

        Glow.Draw(new Vec(480, 0), 1000.0, new Color(0.4, 0.1, 0, 1.0).gain(0.5));
    }
}
