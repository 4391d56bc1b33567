/// <summary>
/// The second zone: lawless space.
/// </summary>
public class MapLawless : MapBase
{
	public override Color GetPrimaryColor() => new Color("4a2a1a");

	public override Color GetVanillaGlowColor() => new Color("d67a3a");

	public override MapBase? GetNextZone() => new MapThree();
}
