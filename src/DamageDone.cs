/// <summary>
/// What a hit did (Ship.NormalDamage): whether it met shields or hull, how much hull it took, and
/// whether it knocked the last shield off.
/// </summary>
public class DamageDone
{
	public bool hitShield;

	public bool hitHull;

	public int hullAmt;

	public bool poppedShield;
}
