/// <summary>
/// The first zone.
/// </summary>
public class MapFirst : MapBase
{
	public override MapBase? GetNextZone() => new MapLawless();
}
