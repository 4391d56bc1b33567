/*
 * Draws a blue storm scene whose brightness spikes when FlareUp sets flare to 1 and then eases
 * back down frame by frame.
 */
using FSPRO;

public class BGIonStorm : BG
{
	private double flare;

	private double flareDamp;
	public override void Render(G g, double t, Vec offset)
	{
		// flareDamp is eased toward flare before flare decays, so a spike reaches the screen
		// through flareDamp, which feeds both the glow gain and the screen fill.
		flareDamp = Mutil.LerpDelta(flareDamp, flare, 3.0, g.dt);
		flare *= Mutil.DeltaRate(3.0, g.dt);
		MapBase map = g.state.map;
		offset.y *= 0.3;
		var col = new Color(0.2, 0.5, 0.9);
		BGComponents.NormalStars(g, map.age, offset);
		BGComponents.RegularNebula(g, offset, col.gain(0.3));
		BGComponents.Lightning(g, offset * 4 / 8, col);
		BGComponents.ScrapField(g, offset, Colors.black);
		Glow.Draw(new Vec(240, 0), 500.0, col.gain(0.5));
		BGComponents.RegularGlowMono(g, offset + new Vec(0, map.age * 100), col.gain(0.5 + flareDamp), new Vec(0.4, 1));
		// The fill is skipped once flareDamp drops below 1/255, one step of an 8-bit channel.
		if (flareDamp > 1.0 / 255.0) 
		{
			Draw.Fill(col.gain(flareDamp), BlendMode.Screen);
		}
	}
    public void FlareUp()
    {
		flare = 1.0;
		Audio.Play(Event.Status_PowerDown);
	}
}
