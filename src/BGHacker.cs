/*
 * Layers a fixed scene sprite, a tight blue glow, the scene's foreground sprite and a wider,
 * fainter glow, then letterboxes the result.
 */
using FSPRO;

public class BGHacker : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Draw.Sprite(Spr.bg_hackerZoneForHackers, 0.0, 39.0);
		// Drawn between the two sprites so the foreground sprite covers part of it.
		Glow.Draw(new Vec(370, 135), 300.0, new Color(0, 0.5, 1.0, 1.0).gain(0.4));
		Draw.Sprite(Spr.bg_hackerZoneForHackers_fg, 0.0, 39.0);
		Glow.Draw(new Vec(370, 135), 700.0, new Color(0, 0.5, 1.0, 1.0).gain(0.1));
		BGComponents.Letterbox(1.0);
	}

	public override void OnAction(State s, string action)
	{
	}
}
