/*
 * Runs a boss whose crystals grow, break and reform. On combat start it registers every part key
 * beginning with "crystal_" in crystalAttackDamage and sets crystalGrowth on its ship to 1, or 2
 * on harder bosses. Each turn PickNextIntent queues reforms for broken crystal slots and raises
 * one intact crystal's damage. It adds fast attacks for crystals with positive damage, rotates the
 * main and side cannons on turnCounter, and inserts a new crystal while the ship has fewer than
 * maxEnemySize parts. The reform and insert actions reach back into this AI's dictionary through
 * c.otherShip.ai.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[AIMeta(homeZone = typeof(MapFirst))]
public class Z1BossFreeze : AI
{
	/// <summary>
	/// Incremented at the start of each PickNextIntent, so the first decision sees 1.
	/// </summary>
	public int turnCounter = 0;
	/// <summary>
	/// Starting damage given to every crystal key as it is registered, both at combat start and on
	/// each insertion.
	/// </summary>
	public int initialCrystalDamage;

	public override string Name()
	{
		return "Crystalline Takeover";
	}

	public override Song? GetSong(State s)
	{
		return Song.Boss;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGRings();

		// Keys go in with Dictionary.Add, which throws on a duplicate key, so each crystal key on
		// the ship must be unique.
		foreach (var part in c.otherShip.parts)
		{
			if (part.key != null && part.key.StartsWith("crystal_"))
			{
				crystalAttackDamage.Add(part.key, initialCrystalDamage);
			}
		}

		// This status value is later read as the number of broken crystals reformed per turn.
		var crystalGrowthAmount = s.GetHarderBosses() ? 2 : 1;

		c.otherShip.Set(Status.crystalGrowth, crystalGrowthAmount);

		c.Queue(new AMidCombatDialogue { script = ".freeze_midcombat" });
	}

	public override Ship BuildShipForSelf(State s)
	{
		var maxHP = 21;

		this.character = new Character { type = "crystal" };

		return new Ship
		{
			x = 4,
			hull = maxHP,
			hullMax = maxHP,
			shieldMaxBase = 7,
			chassisUnder = null,
			ai = this,
			parts = new List<Part>
			{
				new Part()
				{
					// This first wing has no key, so it is never matched by key lookups.
					type = PType.wing,
					skin = "wing_freezeRingA",
					damageModifier = PDamMod.armor,
				},
				new Part()
				{
					type = PType.wing,
					skin = "wing_freezeRingB",
					key = "wing_freezeRingB",
					damageModifier = PDamMod.armor,
				},
				new Part()
				{
					type = PType.cannon,
					skin = "cannon_freezeB",
					key = "cannon_sideAlt"
				},
				new Part()
				{
					type = PType.missiles,
					skin = "missiles_freeze",
					key = "missiles_freeze",
				},
				new Part()
				{
					type = PType.cannon,
					skin = "cannon_freeze",
					key = "cannon_main",
				},
				new Part()
				{
					type = PType.missiles,
					skin = "missiles_freezeA",
					key = "missiles_freezeA",
				},
				new Part()
				{
					type = PType.empty,
					skin = "empty_crystal_2",
					key = "crystal_2"
				},
				new Part()
				{
					type = PType.empty,
					skin = "empty_crystal_1",
					key = "crystal_3"
				},
				new Part()
				{
					type = PType.cannon,
					skin = "cannon_freezeB",
					key = "cannon_side"
				},
				new Part()
				{
					type = PType.empty,
					skin = "empty_crystal_3",
					key = "crystal_1"
				},
				new Part()
				{
					type = PType.wing,
					skin = "wing_freeze",
				},
			}
		};
	}

	/// <summary>
	/// Damage added to one intact crystal per turn.
	/// </summary>
	public int scalingAmount = 1;
	/// <summary>
	/// Part-count limit: at or above it, no more crystals are inserted and the cannon intents carry
	/// the biggestCrystalShout tag.
	/// </summary>
	public int maxEnemySize = 16;

	/// <summary>
	/// Damage per crystal key. The shown code only adds entries and never removes them.
	/// </summary>
	public Dictionary<string, int> crystalAttackDamage = new();

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		turnCounter++;
		//Crystal growth time!

		var emptySlots = new List<Part>();
		// Registered crystal slots split by type. Empty parts are broken crystals waiting to
		// reform, and any other type is an intact crystal.
		var properCrystals = new List<Part>();
		foreach (var part in ownShip.parts)
		{
			if (part.key != null && crystalAttackDamage.ContainsKey(part.key))
			{
				if (part.type == PType.empty)
				{
					emptySlots.Add(part);
				}
				else
				{
					properCrystals.Add(part);
				}
			}
		}
		// Two separate generators are seeded from rngAi's seed plus fixed offsets, so the reform
		// choice and the growth choice use different random sequences.
		var rngReform = new Rand(s.rngAi.seed + 3863934);
		var rngIncrease = new Rand(s.rngAi.seed + 85832);

		// Takes up to crystalGrowth shuffled empty slots. Worked example: three broken crystals
		// with growth 2 reform two. With one broken crystal, Take returns just that one.
		var partsToReform = emptySlots.Shuffle(rngReform).Take(c.otherShip.Get(Status.crystalGrowth)).ToList();
		// One intact crystal, chosen at random, or null when none are intact.
		var partToIncrease = properCrystals.Count() > 0 ? properCrystals.Shuffle(rngIncrease).Take(1).ToList()[0] : null;

		if (partToIncrease != null && partToIncrease.key != null && crystalAttackDamage.ContainsKey(partToIncrease.key))
		{
			crystalAttackDamage[partToIncrease.key] += scalingAmount;
		}

		foreach (var part in partsToReform)
		{
			if (part.key != null)
			{
				// QueueImmediate puts the reforms ahead of other queued actions. Each reform swaps
				// the empty slot for a fresh crystal.
				c.QueueImmediate(new ABossFreezeCrystalReform { key = part.key });
			}
		}

		var intents = new List<Intent>();
		foreach (var part in c.otherShip.parts)
		{
			// Only intact crystals with damage above zero attack. A crystal left at a starting
			// damage of 0 stays silent until a growth step raises it. Broken slots are skipped
			// here and get their attack from the reform action instead.
			if (part.key != null && crystalAttackDamage.ContainsKey(part.key) && part.type != PType.empty && crystalAttackDamage[part.key] > 0)
			{
				intents.Add(new IntentAttack { key = part.key, damage = crystalAttackDamage[part.key], fast = true });
			}
		}
		// At or above the part limit, the cannon intent below carries a dialogue tag.
		var shoutOnBiggestCrystal = ownShip.parts.Count() >= maxEnemySize ? "biggestCrystalShout" : null;

		// A three-turn cycle on cannon_main. Turn 1 fires 2 hits, turn 2 gives itself 1 shield,
		// turn 3 fires 3 hits, then the cycle repeats (turn 4 gives 4 % 3 = 1, so 2 hits).
		if (turnCounter % 3 == 2)
		{
			intents.Add(new IntentStatus { key = "missiles_freezeA", amount = 1, status = Status.shield, targetSelf = true, dialogueTag = shoutOnBiggestCrystal});
		}
		else if (turnCounter % 3 == 0)
		{
			intents.Add(new IntentAttack { key = "cannon_main", damage = 1, multiHit = 3, dialogueTag = shoutOnBiggestCrystal});
		}
		else
		{
			intents.Add(new IntentAttack { key = "cannon_main", damage = 1, multiHit = 2, dialogueTag = shoutOnBiggestCrystal});
		}
		// Odd turns fire cannon_side, with 2 hits on harder bosses and 1 otherwise. Even turns
		// fire cannon_sideAlt twice.
		if (turnCounter % 2 == 1)
		{
			intents.Add(new IntentAttack { key = "cannon_side", damage = 1, multiHit = s.GetHarderBosses() ? 2 : 1});
		}
		else
		{
			intents.Add(new IntentAttack { key = "cannon_sideAlt", damage = 1, multiHit = 2 });
		}
		if (ownShip.parts.Count() < maxEnemySize)
		{
			intents.Add(new IntentCrystalInsertRight { key = "wing_freezeRingB" });
		}
		return new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon_main"),
			intents = intents
		};
	}


	/// <summary>
	/// Builds an intact, breakable crystal part with one of four random skins and the given key.
	/// </summary>
	public static Part GetNewCrystal(string key)
	{
		return new Part
		{
			type = PType.special,
			skin = $"crystal_{Mutil.NextRandInt() % 4}",
			stunModifier = PStunMod.breakable,
			key = key
		};
	}
}

public class ABossFreezeCrystalReform : CardAction
{
	public string? key;

	public override void Begin(G g, State s, Combat c)
	{
		// A 0.3 timer holds the action on screen before the next one.
		this.timer = 0.3;

		if (c.otherShip.ai is Z1BossFreeze bossAi)
		{
			// The key must still be on the ship. The slot is found by key and replaced in place,
			// so the part order is kept.
			int index = c.otherShip.parts.FindIndex(p => p.key == key);
			var newCrystal = Z1BossFreeze.GetNewCrystal(key);
			// The reformed crystal gets an attack intent only if its damage is positive, using the
			// current dictionary value.
			if (bossAi.crystalAttackDamage.ContainsKey(key) && bossAi.crystalAttackDamage[key] > 0)
			{
				newCrystal.intent = new IntentAttack
				{
					key = key,
					damage = bossAi.crystalAttackDamage[key],
					fast = true
				};
			}
			c.otherShip.parts[index] = newCrystal;
		}


	}
}

public class IntentCrystalInsertRight : Intent
{
	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		// Applying the intent only queues the action that inserts the crystal.
		c.Queue(new ACrystalInsertRight());
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
	{
		// Returns a fixed localization key for the tooltip.
		return "intent.completeMystery";
	}
}

public class ACrystalInsertRight : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is Z1BossFreeze bossAi)
		{
			// The key number is the dictionary size plus one. With the three starting crystals,
			// the first insert makes crystal_4, then crystal_5, and so on. Since entries are never
			// removed, each key is new.
			var newKey = $"crystal_{bossAi.crystalAttackDamage.Count() + 1}";
			// The new crystal goes in next to wing_freezeRingB, on the side given by after: true
			// relative to cannon_main.
			c.otherShip.InsertPart(s, "wing_freezeRingB", centerKey: "cannon_main", after: true, insertPart: Z1BossFreeze.GetNewCrystal(newKey));
			bossAi.crystalAttackDamage.Add(newKey, bossAi.initialCrystalDamage);
		}
	}
}
