/// <summary>
/// How a part changes the damage of a hit on it (Ship.ModifyDamageDueToParts).
/// </summary>
public enum PDamMod
{
	none,
	armor,
	weak,
	brittle
}
