using FSPRO;

/// <summary>
/// A missile arriving at column worldX: it damages the ship's part there (or misses an empty
/// column), with its status, weakening and push.
/// </summary>
public class AMissileHit : CardAction
{
	public int worldX;

	public int outgoingDamage;

	public bool targetPlayer;

	public Status? status;

	public int statusAmount;

	public bool weaken;

	public int xPush;

	public override void Begin(G g, State s, Combat c)
	{
		Ship target = targetPlayer ? s.ship : c.otherShip;
		RaycastResult ray = CombatUtils.RaycastGlobal(c, target, !targetPlayer, worldX, fromDrone: true);
		if (!ray.hitShip || target.hull <= 0)
		{
			return;
		}
		DamageDone dd = target.NormalDamage(s, c, outgoingDamage, worldX);
		EffectSpawner.NonCannonHit(g, targetPlayer, ray, dd);
		Audio.Play(Event.Hits_HitHurt);
		Part? part = target.GetPartAtWorldX(worldX);
		if (weaken && part != null && !part.invincible)
		{
			part.damageModifier = PDamMod.weak;
		}
		if (status.HasValue)
		{
			c.QueueImmediate(new AStatus
			{
				status = status.Value,
				statusAmount = statusAmount,
				targetPlayer = targetPlayer
			});
		}
		if (xPush != 0)
		{
			c.QueueImmediate(new AMove
			{
				dir = xPush,
				targetPlayer = targetPlayer
			});
		}
	}
}
