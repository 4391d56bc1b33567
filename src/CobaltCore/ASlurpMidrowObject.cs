/*
 * Picks up the midrow object at a ship's launch column. It removes the object from the combat's
 * stuff map, flips which side the object targets, and queues a ReleaseCard holding it into the
 * hand. The column comes from fromX relative to the ship or, when fromX is null, from the first
 * active missile bay.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class ASlurpMidrowObject : CardAction
{
	/// <summary>
	/// Column relative to ship.x; null means use the first active missile bay.
	/// </summary>
	public int? fromX;

	public bool spawnedByPlayer = true;

	public int offset;

	public int GetWorldX(State s, Combat c)
	{
		Ship ship = (spawnedByPlayer ? s.ship : c.otherShip);
		// Nullable arithmetic: a null fromX makes worldX null, which selects the bay lookup below.
		int? worldX = fromX + ship.x;
		if (!worldX.HasValue)
		{
			return ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) + ship.x;
		}
		return worldX.GetValueOrDefault();
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (spawnedByPlayer ? s.ship : c.otherShip);
		// Without fromX and without an active bay there is no column to use, so the action does
		// nothing.
		if (!fromX.HasValue && ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) == -1)
		{
			return;
		}
		int worldX = GetWorldX(s, c);
		Part partAtWorldX = ship.GetPartAtWorldX(worldX);
		if (partAtWorldX != null)
		{
			partAtWorldX.pulse = 1.0;
		}
		ParticleBursts.DroneSpawn(worldX, spawnedByPlayer);
		if (c.stuff.TryGetValue(worldX, out var thing))
		{
			// The object stored in the card is set to target the opposite side from the one it did
			// in the midrow.
			thing = Mutil.DeepCopy(thing);
			thing.targetPlayer = !thing.targetPlayer;
			Audio.Play(Event.Drones_MissileLaunch);
			c.stuff.Remove(worldX);
			c.QueueImmediate(new AAddCard
			{
				card = new ReleaseCard
				{
					thing = thing
				},
				destination = CardDestination.Hand
			});
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		// Tooltip highlighting always looks at the player's ship and its first active bay,
		// whatever spawnedByPlayer and fromX are.
		int bayIndex = s.ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active);
		if (bayIndex != -1)
		{
			s.ship.parts[bayIndex].hilight = true;
			if (s.route is Combat combat && combat.stuff.TryGetValue(s.ship.x + bayIndex, out var thing))
			{
				thing.hilight = 2;
			}
		}
		tooltips.Add(new TTGlossary("action.catch"));
		tooltips.Add(new TTCard
		{
			card = new ReleaseCard()
		});
		return tooltips;
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_catch, null, Colors.textMain);
	}
}
