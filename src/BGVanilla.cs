/// <summary>
/// Open space in the zone's colours: stars, nebula, maybe planets, and a midground layer.
/// </summary>
public class BGVanilla : BG
{
	public MidgroundArt midgroundArt;

	public bool showPlanets;

	public bool renderNebula = true;

	/// <summary>
	/// When set, this colour replaces the map's primary colour for the fill, nebula, planets and
	/// midground. The glow still uses the map's glow colour.
	/// </summary>
	public Color? overridePrimaryColor;

	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Color color = overridePrimaryColor ?? map.GetPrimaryColor();
		Draw.Fill(color);
		// The stars are timed by the map's age, not by the t passed in.
		BGComponents.NormalStars(g, map.age, offset);
		if (renderNebula)
		{
			BGComponents.RegularNebula(g, offset, color);
		}
		if (showPlanets)
		{
			BGComponents.Planets(g, offset, color.gain(0.8));
		}
		Color midgroundColor = color.gain(0.7);
		// Only the four listed kinds draw a midground layer. Any other value draws nothing between
		// the planets and the glow.
		switch (midgroundArt)
		{
		case MidgroundArt.Asteroids:
			BGComponents.Asteroids(g, offset, midgroundColor);
			break;
		case MidgroundArt.JaggedRocks:
			BGComponents.JaggedRocks(g, offset, midgroundColor);
			break;
		case MidgroundArt.ScrapField:
			BGComponents.ScrapField(g, offset, midgroundColor);
			break;
		case MidgroundArt.SpaceStation:
			BGComponents.SpaceStation(g, offset, midgroundColor);
			break;
		}
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
	}
}
