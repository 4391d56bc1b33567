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
		Color color2 = new Color(1.0, 0.7, 0.2);
		Color color3 = new Color(0.3, 0.6, 1.0);
		Draw.Fill(color.gain(0.5));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color);
		double num = t * 0.2;
		Vec vec = new Vec(240.0, 25.0) + offset * 2 / 8;
		Vec vec2 = new Vec(Math.Cos(num) * 150.0, Math.Sin(num) * 10.0);
		BGComponents.Disc(vec + vec2, 24.0, color2.gain(0.15), BlendMode.Add);
		BGComponents.Disc(vec + vec2, 14.0, color2);
		BGComponents.Disc(vec - vec2, 18.0, color3.gain(0.15), BlendMode.Add);
		BGComponents.Disc(vec - vec2, 10.0, color3);
		Glow.Draw(vec, 400.0, color2.gain(0.3));
		BGComponents.RegularGlowMono(g, offset, color2.gain(0.2));
		if (flare > 0.0)
		{
			Draw.Fill((flareIsGood ? color2 : color3).gain(0.3 * flare), BlendMode.Screen);
		}
	}
}
