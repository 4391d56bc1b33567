/*
 * Builds and drives a shieldless ten-hull drone. Its missile bay gains armor when harder enemies
 * are on. With the weird-with-it setting, it may roll a minefield modifier. Each turn it fires a
 * heavy missile plus a cannon volley whose hit count grows, held in scalingAttack across calls.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class SimpleMissiler : AI
{
	public override string Name()
	{
		return "WSP-55 \"STINGER\" Drone";
	}

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character { type = "wasp" };
		// Read once here so the missile part's damage modifier is fixed when the ship is built:
		// armor on harder enemies, none otherwise.
		var harderEnemies = s.GetHarderEnemies();

		return new Ship
		{
			x = 8,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_stinger",
			parts = new List<Part>
			{
				new Part { type = PType.wing, skin = "wing_stinger", key = "wing1" },
				new Part { type = PType.cannon, skin = "cannon_stinger", key = "cannon" },
				new Part { type = PType.missiles, skin = "missiles_stinger", key = "missiles", damageModifier = harderEnemies ? PDamMod.armor : PDamMod.none },
				new Part { type = PType.cockpit, skin = "cockpit_stinger", key = "cockpit" },
				new Part { type = PType.wing, skin = "wing_stinger", key = "wing2", flip = true },
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (s.GetWeirdWithIt())
		{
			// An 85% chance of no modifier and a 15% chance of a minefield with a 0.2 fill chance,
			// drawn from rngAi.
			return Mutil.Roll<FightModifier>(
				s.rngAi.Next(),
				 (0.85,  null),
				 (0.15,  new MMinefield { mineFillChance = 0.2 })
			);
		}
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGPlanetSurface();
	}

	/// <summary>
	/// Hit count for the cannon, kept between turns. It starts at 1 and is raised by at most one
	/// per call, only from turn 2 on, and capped at 3. Worked example: intent picked on turns 1, 2,
	/// 3, 4 gives 1, 2, 3, 3.
	/// </summary>
	public int scalingAttack = 1;
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (c.turn >= 2)
		{
			if (scalingAttack < 3)
			{
				scalingAttack += 1;
			}
		}
		// MoveSet gets rngAi instead of a counter, but only one decision is offered: a heavy
		// missile plus a 1-damage cannon hitting scalingAttack times.
		return AI.MoveSet(
			s.rngAi,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon"),
				intents = new List<Intent>
				{
					new IntentMissile { key = "missiles", missileType = MissileType.heavy },
					new IntentAttack { damage = 1, key = "cannon", multiHit = scalingAttack },
				}
			}
		);
	}
}
