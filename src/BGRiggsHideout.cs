/// <summary>
/// Draws a non-scrolling backdrop in the map's primary colour. The offset is replaced with a
/// default Vec before any layer uses it, so the nebula, stars and rocks ignore the caller's offset.
/// </summary>
public class BGRiggsHideout : BG
{
	public override void Render(G g, double t, Vec offset)
	{
        MapBase map = g.state.map;
		offset = new();

        Draw.Fill(map.GetPrimaryColor());
        BGComponents.RegularNebula(g, offset, map.GetPrimaryColor());
        BGComponents.NormalStars(g, map.age, offset);
        BGComponents.JaggedRocks(g, offset, map.GetPrimaryColor().gain(0.7));
        BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
    }
}
