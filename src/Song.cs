/// <summary>
/// Music tracks a route can request; Splash plays Title, Shopkeep plays Boss.
/// </summary>
public enum Song
{
	Silence,
	Title,
	Map,
	Combat,
	Elite,
	Boss,
	Birthday,
	CobaltDeath,
	Defiance,
	EpochAlt,
	Polytrope,
	SelfDefense
}
