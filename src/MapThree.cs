/// <summary>
/// The third zone, where the run's last boss waits.
/// </summary>
public class MapThree : MapBase
{
	/// <summary>
	/// The Cobalt in its second version: its death leads on to the finale.
	/// </summary>
	public override List<AI> GetBosses(State s) => new List<AI> { new TheCobaltV2() };

	public override Color GetPrimaryColor() => new Color("3a1a4a");

	public override Color GetVanillaGlowColor() => new Color("b04ad6");
}
