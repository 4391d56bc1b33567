/*
 * Fills dark blue, then draws stars and a nebula tinted with that same colour.
 */
using FSPRO;

public class BGRunStart : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		var col = new Color(0, 0.1, 0.2).gain(0.5);

      Draw.Fill(col);
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, col);
	}
}
