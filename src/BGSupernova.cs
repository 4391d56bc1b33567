/*
 * Draws a huge star high on the right that swells and brightens while a flare lasts. FlareUp sets
 * flare to 1 with a sound. Each Render lowers flare by the frame's time, so every flare-scaled
 * size and brightness, and the final screen tint, ease back to rest over one second.
 */
using FSPRO;

/// <summary>
/// A dying star filling the sky; it flares before each player turn.
/// </summary>
public class BGSupernova : BG
{
	public double flare;

	public void FlareUp()
	{
		flare = 1.0;
		Audio.Play(Event.Status_PowerUp);
	}

	public override void Render(G g, double t, Vec offset)
	{
		flare = Math.Max(0.0, flare - g.dt);
		Color color = new Color(1.0, 0.4, 0.1);
		Draw.Fill(color.gain(0.15));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularNebula(g, offset, color.gain(0.4));
		Vec starPos = new Vec(400.0, -30.0) + offset * 2 / 8;
		BGComponents.Disc(starPos, 110.0 + 20.0 * flare, color.gain(0.1 + 0.1 * flare), BlendMode.Add);
		BGComponents.Disc(starPos, 80.0, color.gain(0.8 + 0.4 * flare));
		Glow.Draw(starPos, 600.0 + 200.0 * flare, color.gain(0.4 + 0.4 * flare));
		BGComponents.PlayerShipHusks(g, offset, color.gain(0.1));
		BGComponents.RegularGlowMono(g, offset, color.gain(0.3));
		if (flare > 0.0)
		{
			Draw.Fill(color.gain(0.4 * flare), BlendMode.Screen);
		}
	}
}
