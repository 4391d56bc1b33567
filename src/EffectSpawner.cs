/// <summary>
/// Hit and damage effects in the fight (combat-world pixels).
/// </summary>
public static class EffectSpawner
{
	/// <summary>
	/// A hit from something other than a cannon (a mine, a missile): shield sparks or hull debris
	/// at the ship's part in the ray's column.
	/// </summary>
	public static void NonCannonHit(G g, bool targetPlayer, RaycastResult ray, DamageDone dd)
	{
		Ship ship = targetPlayer ? g.state.ship : ((g.state.route as Combat)?.otherShip ?? g.state.ship);
		Vec pos = FxPositions.Cannon(ray.worldX - ship.x, targetPlayer) + new Vec(ship.x * 16, 0.0);
		Color color = dd.hitHull ? new Color(1.0, 0.5, 0.1) : Colors.healthBarShield;
		int count = dd.hitHull ? 12 + 4 * dd.hullAmt : 10;
		for (int i = 0; i < count; i++)
		{
			PFX.combatAdd.Add(new Particle
			{
				pos = pos,
				vel = Mutil.RandVel() * 80.0 + new Vec(0.0, targetPlayer ? 30.0 : -30.0),
				dragCoef = 4.0,
				size = 1.0 + Mutil.NextRand() * 2.0,
				lifetime = 0.3 + Mutil.NextRand() * 0.4,
				color = color
			});
		}
	}

	/// <summary>
	/// Flames licking up the whole ship when it overheats.
	/// </summary>
	public static void ShipOverheating(G g, Rect rect)
	{
		double top = Math.Min(rect.y, rect.y + rect.h);
		for (int i = 0; i < 40; i++)
		{
			PFX.combatAdd.Add(new Particle
			{
				pos = new Vec(rect.x + Mutil.NextRand() * rect.w, top + Mutil.NextRand() * Math.Abs(rect.h)),
				vel = Mutil.RandVel() * 20.0,
				dragVel = new Vec(0.0, -40.0),
				dragCoef = 3.0,
				size = 2.0 + Mutil.NextRand() * 2.0,
				delay = Mutil.NextRand() * 0.3,
				lifetime = 0.4 + Mutil.NextRand() * 0.5,
				color = new Color(1.0, 0.3 + Mutil.NextRand() * 0.4, 0.05)
			});
		}
	}
}
