/*
 * Draws two suns orbiting a shared centre, plus a fading full-screen tint after each flare.
 * FlareUp sets flare to 1 and records its kind. Every Render lowers flare by the frame's time, so
 * the tint fades over one second: warm for a good flare, cold otherwise.
 */
using FSPRO;

/// <summary>
/// Two suns circling each other; each flare lights the scene warm (a good turn) or cold (a bad one).
/// </summary>
public class BGBinaryStar : BG
{
	public double flare;

	public bool flareIsGood = true;

	public void FlareUp(bool isGood, bool playSound)
	{
		flare = 1.0;
		flareIsGood = isGood;
		if (playSound)
		{
			Audio.Play(isGood ? Event.Status_PowerUp : Event.Status_PowerDown);
		}
	}

	public override void Render(G g, double t, Vec offset)
	{
		flare = Math.Max(0.0, flare - g.dt);
		Color color = new Color(0.3, 0.15, 0.05);
		Color warm = new Color(1.0, 0.7, 0.2);
		Color cold = new Color(0.3, 0.6, 1.0);
		Draw.Fill(color.gain(0.5));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color);
		double orbitAngle = t * 0.2;
		Vec center = new Vec(240.0, 25.0) + offset * 2 / 8;
		// The opposite offsets put the suns on a flat 150-by-10 ellipse, one lap about every 31
		// seconds of t.
		Vec orbitOffset = new Vec(Math.Cos(orbitAngle) * 150.0, Math.Sin(orbitAngle) * 10.0);
		BGComponents.Disc(center + orbitOffset, 24.0, warm.gain(0.15), BlendMode.Add);
		BGComponents.Disc(center + orbitOffset, 14.0, warm);
		BGComponents.Disc(center - orbitOffset, 18.0, cold.gain(0.15), BlendMode.Add);
		BGComponents.Disc(center - orbitOffset, 10.0, cold);
		Glow.Draw(center, 400.0, warm.gain(0.3));
		BGComponents.RegularGlowMono(g, offset, warm.gain(0.2));
		if (flare > 0.0)
		{
			Draw.Fill((flareIsGood ? warm : cold).gain(0.3 * flare), BlendMode.Screen);
		}
	}
}
