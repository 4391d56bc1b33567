/*
 * Launches a midrow object from a ship's launch column into the combat's stuff map. A player with
 * several missile bays is first redirected to a volley action. Otherwise artifacts observe or
 * replace the object, backwards-missile and bubble statuses are applied, and any clash with the
 * occupant of the landing column, or with the walls, is resolved. GetCollisionOutcome decides who
 * survives, and the launched object is put into the map before any DestroyDroneAt call that
 * removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class ASpawn : CardAction
{
	private enum Outcome
	{
		BothDie,
		LaunchedWins,
		ExistingWins
	}

	public StuffBase? thing;

	/// <summary>
	/// Which ship launches; the value is also stamped onto the object.
	/// </summary>
	public bool fromPlayer = true;

	/// <summary>
	/// Launch column relative to ship.x; null picks the first active missile bay.
	/// </summary>
	public int? fromX;

	/// <summary>
	/// Columns added after the bay lookup. The bay part pulses, but the object lands at bay column
	/// plus offset, e.g. a bay at world 4 with offset -1 lands at 3.
	/// </summary>
	public int offset;

	public bool isaacNamesIt;

	/// <summary>
	/// When true, the several-bay redirection is skipped and this action launches from its own
	/// column.
	/// </summary>
	public bool multiBayVolley;

	public int GetWorldX(State s, Combat c)
	{
		Ship ship = (fromPlayer ? s.ship : c.otherShip);
		int? worldX = fromX + ship.x;
		if (!worldX.HasValue)
		{
			return ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) + ship.x;
		}
		return worldX.GetValueOrDefault();
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (fromPlayer ? s.ship : c.otherShip);
		if (!fromX.HasValue && ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) == -1)
		{
			return;
		}
		// The bay count is read from the player's ship. The volley action receives this action
		// through Mutil.DeepCopy, and this one ends at once with a zero timer.
		if (fromPlayer && g.state.ship.GetPartTypeCount(PType.missiles) > 1 && !multiBayVolley)
		{
			c.QueueImmediate(new AVolleySpawnFromAllMissileBays
			{
				spawn = Mutil.DeepCopy(this)
			});
			timer = 0.0;
			return;
		}
		if (isaacNamesIt)
		{
			List<string> unusedNames = thing.PossibleDroneNames().Where((string name) => !s.storyVars.namedDronesSpawned.Contains(name)).ToList();
			// A 20% chance, taken only while some of the object's possible names are not yet in
			// namedDronesSpawned; a chosen name is added there so the filter skips it later.
			if (unusedNames.Count != 0 && Mutil.NextRand() < 0.2)
			{
				thing.droneNameAccordingToIsaac = unusedNames[Mutil.NextRandInt() % unusedNames.Count];
				s.storyVars.namedDronesSpawned.Add(thing.droneNameAccordingToIsaac);
			}
		}
		thing.fromPlayer = fromPlayer;
		if (fromPlayer)
		{
			foreach (Artifact artifact in s.EnumerateAllArtifacts())
			{
				artifact.OnPlayerSpawnSomething(s, c, thing);
			}
		}
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
		{
			// Each artifact receives the previous artifact's result, so replacements chain in
			// enumeration order.
			thing = artifact.ReplaceSpawnedThing(s, c, thing, fromPlayer);
		}
		int worldX = GetWorldX(s, c);
		// The bay column is kept apart for the pulse before offset shifts the landing column.
		int bayWorldX = worldX;
		worldX += offset;
		Part partAtWorldX = ship.GetPartAtWorldX(bayWorldX);
		if (partAtWorldX != null)
		{
			partAtWorldX.pulse = 1.0;
		}
		ParticleBursts.DroneSpawn(worldX, fromPlayer);
		if (ship.Get(Status.backwardsMissiles) > 0)
		{
			thing.targetPlayer = !thing.targetPlayer;
		}
		// One bubbleJuice charge shields one launched object that has no shield yet.
		if (!thing.bubbleShield && ship.Get(Status.bubbleJuice) > 0)
		{
			thing.bubbleShield = true;
			ship.Set(Status.bubbleJuice, ship.Get(Status.bubbleJuice) - 1);
		}
		bool launchedDies = false;
		bool existingDies = false;
		if (c.stuff.TryGetValue(worldX, out var existing))
		{
			Outcome collisionOutcome = GetCollisionOutcome(thing, existing);
			// launchedDies means the launched object dies and existingDies means the existing one
			// dies; BothDie sets both.
			launchedDies = collisionOutcome == Outcome.BothDie || collisionOutcome == Outcome.ExistingWins;
			existingDies = collisionOutcome == Outcome.BothDie || collisionOutcome == Outcome.LaunchedWins;
			// Any collision strips both bubble shields, the winner's included.
			thing.bubbleShield = false;
			existing.bubbleShield = false;
		}
		else if (worldX < c.leftWall || worldX >= c.rightWall)
		{
			// With no occupant, landing outside leftWall (inclusive) to rightWall (exclusive)
			// destroys the launched object.
			launchedDies = true;
		}
		if (existing != null)
		{
			if (existingDies)
			{
				c.DestroyDroneAt(s, worldX, fromPlayer);
			}
			else if (existing.Invincible())
			{
				// An invincible occupant that survives runs its own reaction actions for being
				// bumped.
				c.QueueImmediate(existing.GetActionsOnBonkedWhileInvincible(s, c, fromPlayer, thing));
			}
		}
		if (!launchedDies && !existingDies)
		{
			Audio.Play(Event.Drones_MissileLaunch);
		}
		if (launchedDies || existingDies)
		{
			Audio.Play(Event.Hits_DroneCollision);
		}
		// x is set before placement so the map key and the object's column agree.
		thing.xLerped = (thing.x = worldX);
		thing.yAnimation = 0.0;
		if (thing.droneNameAccordingToIsaac != null)
		{
			s.storyVars.lastNamedDroneSpawned = thing.droneNameAccordingToIsaac;
		}
		// When the occupant survives and the launched object dies, the launched object is placed
		// briefly so DestroyDroneAt removes it, then the occupant is put back.
		if (existing != null && !existingDies && launchedDies)
		{
			c.stuff[worldX] = thing;
			c.DestroyDroneAt(s, worldX, fromPlayer);
			c.stuff[worldX] = existing;
		}
		else
		{
			// Otherwise the launched object takes the column and is destroyed there at once if it
			// lost or hit a wall.
			c.stuff[worldX] = thing;
			if (launchedDies)
			{
				c.DestroyDroneAt(s, worldX, fromPlayer);
			}
		}
	}

	/// <summary>
	/// Checked in order: an invincible launched object wins even against an invincible occupant,
	/// then an invincible occupant wins, then a lone bubble shield wins; equal shields mean both
	/// die.
	/// </summary>
	private static Outcome GetCollisionOutcome(StuffBase movingThing, StuffBase existingThing)
	{
		if (movingThing.Invincible())
		{
			return Outcome.LaunchedWins;
		}
		if (existingThing.Invincible())
		{
			return Outcome.ExistingWins;
		}
		if (movingThing.bubbleShield != existingThing.bubbleShield)
		{
			return movingThing.bubbleShield ? Outcome.LaunchedWins : Outcome.ExistingWins;
		}
		return Outcome.BothDie;
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		// Walks the parts left to right, tracking each part's world column as ship.x plus its
		// index, to highlight every active bay and any object in front of it.
		int worldX = s.ship.x;
		foreach (Part part in s.ship.parts)
		{
			if (part.type == PType.missiles && part.active)
			{
				if (s.route is Combat combat && combat.stuff.ContainsKey(worldX))
				{
					combat.stuff[worldX].hilight = 2;
				}
				part.hilight = true;
			}
			worldX++;
		}
		if (offset == 0)
		{
			tooltips.Add(new TTGlossary("action.spawn"));
		}
		else
		{
			tooltips.Add(new TTGlossary((offset < 0) ? "action.spawnOffsetLeft" : "action.spawnOffsetRight", Math.Abs(offset)));
		}
		tooltips.AddRange(thing.GetTooltips());
		return tooltips;
	}

	public override Icon? GetIcon(State s)
	{
		Spr? icon = thing.GetIcon();
		if (!icon.HasValue)
		{
			return null;
		}
		// The icon faces the object's target, reversed for player launches under
		// backwardsMissiles, matching the flip Begin applies.
		bool flipX = thing.targetPlayer;
		if (fromPlayer && s.ship.Get(Status.backwardsMissiles) > 0)
		{
			flipX = !flipX;
		}
		return new Icon(icon.GetValueOrDefault(), null, Colors.textMain, flipX);
	}
}
