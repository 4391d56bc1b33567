/*
 * Builds and drives an elite enemy with elite music and a fragile six-point hull that leans on a
 * large shield pool: 16 with harder elites, 12 otherwise. On combat start it sets a crater
 * background and queues a short delay, a mid-combat dialogue script and a longer delay, in that
 * order. Its intents go through AI.MoveSet, indexed by aiCounter. One option gives itself payback
 * and temporary shield. The other sends the player a trash card and fires the cannon.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class PaybackBruiserZ1 : AI
{
	/// <summary>
	/// Post-incremented by PickNextIntent, so MoveSet sees 0, 1, 2 on successive turns.
	/// </summary>
	public int aiCounter = 0;
	public override string Name()
	{
		return "Needler";
	}

	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override Ship BuildShipForSelf(State s)
	{
		// Only the shield scales with difficulty. Hull stays at 6 either way.
		var maxShield = s.GetHarderElites() ? 16 : 12;

		this.character = new Character { type = "spike" };

		return new Ship
		{
			x = 8, // bramblepelt
			hull = 6,
			hullMax = 6,
			shieldMaxBase = maxShield,
			ai = this,
			chassisUnder = "chassis_bramblepelt",
			parts = new List<Part>
			{
				new Part { type = PType.wing, skin = "wing_bruiser", key = "wing1" },
				new Part
				{
					type = PType.missiles,
					skin = "missiles_goliath",
					key = "missiles",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_bruiser",
					key = "wing2",
					flip = true,
					damageModifier = PDamMod.weak
				},
				new Part { type = PType.cannon, skin = "cannon_cicada", key = "cannon" },
				new Part { type = PType.cockpit, skin = "cockpit_bramblepelt", key = "cockpit" },
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGPlanetCraters();

		// The three actions run in queue order. The 0.3 pause comes before the dialogue, and the
		// 0.5 pause comes after it, before play resumes.
		c.Queue(new ADelay { time = 0, timer = 0.3 });
		c.Queue(new AMidCombatDialogue { script = ".bramblepelt_midcombat" });
		c.Queue(new ADelay { time = 0, timer = 0.5 });
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Both options turn off auto-dodge in MoveToAimAt. The first aims at the missiles part,
		// the second at the cannon, so the lined-up part changes with the decision.
		return AI.MoveSet(
			aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "missiles", useAutoDodgeIfPossible: false),
				intents = new List<Intent>
				{
					new IntentStatus { targetSelf = true, status = Status.tempPayback, amount = 2, key = "missiles"},
					new IntentStatus { targetSelf = true, status = Status.tempShield, amount = 2, key = "cannon" },
				}
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon", useAutoDodgeIfPossible: false),
				intents = new List<Intent>
				{
					new IntentGiveCard { card = new TrashAutoShoot(), destination = CardDestination.Discard, key = "missiles" },
					new IntentAttack { damage = 2, key = "cannon", multiHit = 1},
				}
			}
		);
	}
}
