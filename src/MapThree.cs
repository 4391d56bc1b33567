/// <summary>
/// The third zone, where the run's last boss waits.
/// </summary>
public class MapThree : MapBase
{
	public override Color GetPrimaryColor() => new Color("3a1a4a");

	public override Color GetVanillaGlowColor() => new Color("b04ad6");
}
