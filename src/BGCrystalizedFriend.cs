using FSPRO;

/// <summary>
/// A friend sealed in crystal floating in space; once freed (DoPoof) the crystal bursts with a
/// flash and is gone.
/// </summary>
public class BGCrystalizedFriend : BG
{
	public bool poofed;

	public double poofFlash;

	public void DoPoof(State s)
	{
		poofed = true;
		poofFlash = 1.0;
		s.shake += 1.0;
		Audio.Play(Event.Hits_DroneCollision);
	}

	public override void Render(G g, double t, Vec offset)
	{
		poofFlash = Math.Max(0.0, poofFlash - g.dt);
		Color color = new Color(0.3, 0.3, 1.0);
		Draw.Fill(color.gain(0.2));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color.gain(0.5));
		BGComponents.Crystals(g, offset, color.gain(0.4));
		Vec crystalPos = new Vec(240.0, 120.0 + Math.Sin(t) * 3.0);
		if (!poofed)
		{
			Glow.Draw(crystalPos, 160.0, color.gain(0.6));
			Draw.Rect(crystalPos.x - 12.0, crystalPos.y - 18.0, 24.0, 36.0, new Color(0.5, 0.6, 1.0, 0.5));
		}
		else
		{
			Glow.Draw(crystalPos, 300.0 * poofFlash, Colors.white.gain(poofFlash));
		}
		BGComponents.RegularGlowMono(g, offset, color.gain(0.3));
		if (poofFlash > 0.0)
		{
			Draw.Fill(Colors.white.gain(0.5 * poofFlash), BlendMode.Screen);
		}
	}
}
