using FSPRO;

/// <summary>
/// A shot down one column: from the attacking ship's active cannon (or the part at local fromX,
/// or the midrow object at fromDroneX) at the other ship. A midrow object in the way takes the
/// shot; else the part in that column is hit, with the attack's status, stun, weaken and card.
/// </summary>
public class AAttack : CardAction
{
	public int damage;

	public bool targetPlayer;

	public int? fromX;

	public int? fromDroneX;

	public bool fast;

	public bool isBeam;

	public bool piercing;

	public int givesEnergy;

	public Status? status;

	public int statusAmount;

	public bool stunEnemy;

	public bool weaken;

	public Card? cardOnHit;

	public CardDestination destination = CardDestination.Discard;

	/// <summary>
	/// The world column the shot goes down, or null when the attacker has no cannon to fire.
	/// </summary>
	public int? GetFromX(State s, Combat c)
	{
		if (fromDroneX.HasValue)
		{
			return fromDroneX.Value;
		}
		Ship ship = targetPlayer ? c.otherShip : s.ship;
		if (fromX.HasValue)
		{
			return ship.x + fromX.Value;
		}
		int cannonIndex = ship.parts.FindIndex((Part p) => p.type == PType.cannon && p.active);
		return cannonIndex < 0 ? null : ship.x + cannonIndex;
	}

	public override void Begin(G g, State s, Combat c)
	{
		if (fast)
		{
			timer = 0.1;
		}
		Ship source = targetPlayer ? c.otherShip : s.ship;
		Ship target = targetPlayer ? s.ship : c.otherShip;
		int? from = GetFromX(s, c);
		if (!from.HasValue || target.hull <= 0)
		{
			timer = 0.0;
			return;
		}
		if (shardcost is int cost && !targetPlayer)
		{
			if (s.ship.Get(Status.shard) < cost)
			{
				timer = 0.0;
				return;
			}
			s.ship.Add(Status.shard, -cost);
		}
		int worldX = from.Value;
		bool fromDrone = fromDroneX.HasValue;
		if (!fromDrone && source.GetPartAtWorldX(worldX) is Part firing)
		{
			firing.pulse = 1.0;
		}
		// Autododge moves the target out of the way once, before the shot lands.
		RaycastResult ray = CombatUtils.RaycastGlobal(c, target, !targetPlayer, worldX, fromDrone || isBeam);
		if (ray.hitShip)
		{
			int dodge = target.Get(Status.autododgeRight) > 0 ? 1 : target.Get(Status.autododgeLeft) > 0 ? -1 : 0;
			if (dodge != 0)
			{
				target.Add(dodge > 0 ? Status.autododgeRight : Status.autododgeLeft, -1);
				target.x += dodge;
				ray = CombatUtils.RaycastGlobal(c, target, !targetPlayer, worldX, fromDrone || isBeam);
			}
		}
		if (ray.hitDrone && c.stuff.TryGetValue(worldX, out StuffBase? thing))
		{
			Audio.Play(Event.Hits_DroneCollision);
			if (thing.Invincible())
			{
				c.QueueImmediate(thing.GetActionsOnShotWhileInvincible(s, c, !targetPlayer, damage));
			}
			else if (thing.bubbleShield)
			{
				thing.bubbleShield = false;
			}
			else
			{
				c.DestroyDroneAt(s, worldX, !targetPlayer);
			}
			return;
		}
		if (!ray.hitShip)
		{
			return;
		}
		Part? part = target.GetPartAtWorldX(worldX);
		if (damage > 0 || !isBeam)
		{
			DamageDone dd = target.NormalDamage(s, c, damage, worldX, piercing);
			EffectSpawner.NonCannonHit(g, targetPlayer, ray, dd);
			Audio.Play(dd.hitHull ? Event.Hits_HitHurt : Event.Status_ShieldDown);
			int payback = target.Get(Status.payback) + target.Get(Status.tempPayback);
			if (payback > 0 && !fromDrone && source.hull > 0)
			{
				c.QueueImmediate(new AAttack
				{
					damage = payback,
					targetPlayer = !targetPlayer,
					fast = true
				});
			}
		}
		if (weaken && part != null && !part.invincible)
		{
			part.damageModifier = PDamMod.weak;
		}
		if (!targetPlayer && (stunEnemy || s.ship.Get(Status.stunCharge) > 0) && !fromDrone)
		{
			c.QueueImmediate(new AStunPart { worldX = worldX });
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
		if (givesEnergy != 0 && targetPlayer)
		{
			c.QueueImmediate(new AEnergy { changeAmount = givesEnergy });
		}
		if (cardOnHit != null && targetPlayer)
		{
			c.QueueImmediate(new AAddCard
			{
				card = cardOnHit,
				destination = destination
			});
		}
		if (!targetPlayer)
		{
			c.otherShip.ai?.OnHitByAttack(s, c, worldX, this);
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		// The player's firing cannons light up, as ASpawn lights the missile bays.
		foreach (Part part in s.ship.parts)
		{
			part.hilight |= !targetPlayer && fromDroneX == null && part.type == PType.cannon && part.active;
		}
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(piercing ? "action.attackPiercing" : "action.attack", $"<c=damage>{damage}</c>")
		};
		if (status.HasValue)
		{
			tooltips.AddRange(StatusMeta.GetTooltips(status.Value, statusAmount));
		}
		if (stunEnemy)
		{
			tooltips.Add(new TTGlossary("action.stun"));
		}
		if (weaken)
		{
			tooltips.Add(new TTGlossary("parttrait.weak"));
		}
		return tooltips;
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_hurt, damage, Colors.redd);
	}
}
