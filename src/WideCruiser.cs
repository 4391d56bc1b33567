/*
 * Builds and drives an elite cruiser: a wide nine-part ship with three cannons on each side of a
 * brittle cockpit and wings armored with harder elites. On combat start it sets a space-station
 * background and queues a delay, a mid-combat dialogue and a second delay. Each turn aiCounter
 * picks one of three fast volleys through AI.MoveSet, and every volley aims the cockpit at the
 * player.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class WideCruiser : AI
{
	/// <summary>
	/// Passed to AI.MoveSet and post-incremented, so it counts the intents picked so far.
	/// </summary>
	public int aiCounter = 0;
	public override string Name()
	{
		return "\"The Humble Approach\"";
	}
	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.SpaceStation,
		};

		// Queue order matters. The 0.3 pause comes before the dialogue, and the 0.5 pause comes
		// after it.
		c.Queue(new ADelay { time = 0, timer = 0.3 });
		c.Queue(new AMidCombatDialogue { script = ".miner_midcombat" });
		c.Queue(new ADelay { time = 0, timer = 0.5 });
	}

	public override Ship BuildShipForSelf(State s)
	{
		// One modifier is shared by both wings, so they are either both armored or both plain.
		var wingDamageModifier = s.GetHarderElites() ? PDamMod.armor : PDamMod.none;
		this.character = new Character { type = "miner" };
		// Parts are laid out symmetrically. The cockpit sits in the middle with the brittle
		// modifier, so hits that land on it are made worse.
		return new Ship
		{
			// wide cruiser
			x = 5,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_pupa_wide",
			parts = new List<Part>
			{
				new Part { type = PType.wing, skin = "wing_sandwich", key = "wing1", damageModifier = wingDamageModifier},
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannonOuterL" }, 
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannonMidL" }, 
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannonInnerL" }, 
				new Part { type = PType.cockpit, skin = "cockpit_sandwich", key = "cockpit", damageModifier = PDamMod.brittle },
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannonInnerR" },
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannonMidR" },
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannonOuterR" },
				new Part { type = PType.wing, skin = "wing_sandwich", key = "wing2", damageModifier = wingDamageModifier, flip = true },
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// The volleys narrow toward the middle. The outer-and-middle pattern does 2+1+1+2 = 6, the
		// middle-and-inner pattern 1+1+1+1 = 4, and the inner pattern 3 hits × 1 from each inner
		// cannon = 6. All four-intent volleys tag the first attack with wideBigAttack for
		// dialogue.
		return AI.MoveSet(
			aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cockpit"),
				intents = new List<Intent>
				{
					new IntentAttack { damage = 2, key = "cannonOuterL", fast = true, dialogueTag="wideBigAttack" },
					new IntentAttack { damage = 1, key = "cannonMidL", fast = true , },
					new IntentAttack { damage = 1, key = "cannonMidR", fast = true , },
					new IntentAttack { damage = 2, key = "cannonOuterR", fast = true , },
				}
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cockpit"),
				intents = new List<Intent>
				{
					new IntentAttack { damage = 1, key = "cannonMidL", fast = true, dialogueTag = "wideBigAttack" },
					new IntentAttack { damage = 1, key = "cannonInnerL", fast = true, },
					new IntentAttack { damage = 1, key = "cannonInnerR", fast = true, },
					new IntentAttack { damage = 1, key = "cannonMidR", fast = true, },
				}
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cockpit"),
				intents = new List<Intent>
				{
					new IntentAttack { damage = 1, key = "cannonInnerL", multiHit = 3, fast=true },
					new IntentAttack { damage = 1, key = "cannonInnerR", multiHit = 3, fast=true },
				}
			}
		);
	}
}
