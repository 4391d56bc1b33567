/*
 * Defines several enemy AIs, each building its own ship and character and, on every enemy turn,
 * returning an EnemyDecision made of movement actions plus intents. Most AIs hand MoveSet a list
 * of option lambdas along with either a per-instance counter or the AI random source. Counters and
 * flags on the AI instance carry state from one turn to the next. Two fights reshape their ship
 * mid-combat: an intent queues a CardAction, and when that action begins it finds the AI through
 * c.otherShip.ai and changes both the ship's parts and the AI's fields, which later decisions
 * read.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using FSPRO;

#region Cannon Cloner

/// <summary>
/// Cloning enemy: its main cannon ramps up in damage each turn while it grows extra cannons beside
/// its cockpits, and every extra cannon adds its own 1-damage shot.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class CannonCloner : AI
{
	/// <summary>
	/// Suffix for new cannon keys. AInsertClonerCannon increments it before use, so starting from 1
	/// the first clone is "cannon2", then "cannon3"; every key stays unique and starts with
	/// "cannon".
	/// </summary>
	public int cannonCount = 1;

	public override string Name()
		=> "DPL-55555 \"REPLICATOR\"";

	public override Ship BuildShipForSelf(State s)
	{
		// The harder-enemies setting raises hull from 8 to 11; hull and hullMax share the value,
		// so the fight starts at full hull.
		var hull = s.GetHarderEnemies() ? 11 : 8;
		
		this.character = new Character {
			type = "dillian"
		};

		return new Ship
		{
			x = 8,
			hull = hull,
			hullMax = hull,
			shieldMaxBase = 14,
			ai = this,
			chassisUnder = null,
			parts = new()
			{
				new Part {
					// The two cockpits flank the main cannon, and their keys are the anchors used
					// by the add-cannon intents and AInsertClonerCannon, so renaming them stops
					// cloning from finding its place.
					type = PType.cockpit,
					skin = "cockpit_cloner",
					key = "cockpit.l",
					flip = true,
				},
				new Part {
					type = PType.cannon,
					skin = "cannon_cloner_main",
					key = "maincannon",
				},
				new Part {
					type = PType.cockpit,
					skin = "cockpit_cloner",
					key = "cockpit.r",
				},
			}
		};
	}

	public override MusicState? GetMusicState(State s)
	{
		// Music is returned only while the route is a combat whose enemy ship still has hull above
		// 0; otherwise null.
		if (s.route is Combat { otherShip: { hull: > 0 } })
		{
			return new MusicState
			{
				scene = Song.Defiance,
				combat = 0.0
			};
		}

		return null;
	}

	public override FightModifier? GetModifier(State s, Combat c)
		=> new MIonStorm();

	public override void OnCombatStart(State s, Combat c)
	{
		c.Queue(new AMidCombatDialogue { script = ".dillian_midcombat" });
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Main cannon damage is turn + 1 with this cap: turn 0 gives 1, turn 2 gives 3, and turn 5
		// and later give 4.
		var damageCap = 4;
		
		var intents = new List<Intent>();
		// Adds one 1-damage attack per part whose key starts with "cannon". This picks up every
		// cloned cannon but not "maincannon", and the null check skips parts without a key.
		foreach (var part in c.otherShip.parts)
		{
			var key = part.key;
			if (key != null && key.StartsWith("cannon"))
			{
				intents.Add(new IntentAttack { damage = 1, key = key });
			}
		}

		intents.Add(new IntentAttack
		{
			damage = Math.Min(c.turn + 1, damageCap),
			key = "maincannon"
		});

		// Growth stays under 11 parts and, from 7 parts on, needs shield above 0. Starting from 3
		// parts, 3→5 and 5→7 happen freely, 7→9 and 9→11 need shield, and at 11 growth stops,
		// provided both inserts resolve.
		if (ownShip.parts.Count < 11)
		{
			if (ownShip.Get(Status.shield) > 0 || ownShip.parts.Count < 6)
			{
				// One intent per side; each is keyed to the cockpit on its side, and its left flag
				// must match that side for AInsertClonerCannon.
				intents.Add(new IntentClonerAddCannon { key = "cockpit.r", left = false });
				intents.Add(new IntentClonerAddCannon { key = "cockpit.l", left = true });
			}
		}

		// Passes the AI random source with a single option, whose movement aims maincannon at
		// s.ship.
		return MoveSet(s.rngAi, () => new()
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "maincannon"),
			intents = intents
		});
	}
}

/// <summary>
/// The intent's apply step only queues AInsertClonerCannon, so the insertion happens later in the
/// action queue rather than inside Apply.
/// </summary>
public class IntentClonerAddCannon : Intent
{
	public bool left;

	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		c.Queue(new AInsertClonerCannon { left = left });
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		=> "intent.completeMystery";
}

public class AInsertClonerCannon : CardAction
{
	public bool left;

	public override void Begin(G g, State s, Combat c)
	{
		// Acts only when the enemy ship is run by a CannonCloner; otherwise the queued action does
		// nothing.
		if (c.otherShip.ai is not CannonCloner cloner) return;

		// The increment comes before building the key, so no new key reuses the starting count.
		cloner.cannonCount += 1;
		var partKey = "cannon" + cloner.cannonCount;
		// The new cannon is stunnable and uses the cloner skin; left picks which cockpit key is
		// passed and which side is used for insertion.
		c.otherShip.InsertPart(
			s, left ? "cockpit.l" : "cockpit.r", "cannon1", left, new Part
			{
				type = PType.cannon,
				skin = "cannon_cloner",
				key = partKey,
				stunModifier = PStunMod.stunnable
			}, false
		);
	}
}

#endregion

#region Crab

/// <summary>
/// Crab fight: opens with two bubble-shielded drones, makes one random lunge with a seeker on turn
/// 1, then rotates between drones, twin cannons and paired seekers.
/// </summary>
[AIMeta(homeZone = typeof(MapFirst))]
public class CrabGuy : AI
{
	/// <summary>
	/// Counter for the later rotation. It is not advanced on turns 0 and 1, so turn 2 passes 0 to
	/// MoveSet.
	/// </summary>
	public int aiCounter;
	
	public override string Name()
		=> "\"Evolutionary Perfection\"";

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character {
			type = "crab"
		};
		return new Ship
		{
			x = 6,
			hull = 12,
			hullMax = 12,
			shieldMaxBase = 18,
			ai = this,
			parts = new()
			{
				new Part
				{
					// The layout mirrors around the two cannons: wing, launcher and cannon on the
					// left, then the flipped reverse on the right.
					type = PType.wing,
					skin = "wing_crab",
					key = "wing1"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_crab",
					key = "missiles1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_crab",
					key = "cannon1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_crab",
					key = "cannon2",
					flip = true
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_crab",
					key = "missiles2",
					flip = true
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_crab",
					key = "wing2",
					flip = true
				}
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (s.GetWeirdWithIt())
		{
			// The weights 0.5, 0.25, 0.15 and 0.1 sum to 1, so about half of these fights get no
			// modifier.
			return s.rngAi.Next().Roll<FightModifier?>(
				(0.5, null),
				(0.25, new MSolarFlare()),
				(0.15, new MAsteroidField { asteroidFillChance = 0.35 }),
				(0.1, new MMinefield())
			);
		}

		return null;
	}

	public override void OnCombatStart(State s, Combat c)
		=> c.bg = new BGUnderwater();

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Under harder enemies, every seeker this AI fires carries a bubble shield.
		var bubbledSeekers = s.GetHarderEnemies();

		// Turn 0 is fixed: one option passed with index 0 aims cannon1 and spawns an upgraded,
		// bubble-shielded attack drone from each launcher.
		if (c.turn == 0)
			return MoveSet(0,
				() => new()
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon1", 99, true, null, false, false),
					intents = new()
					{
						new IntentSpawn
						{
							key = "missiles1",
							thing = new AttackDrone
								{ targetPlayer = true, upgraded = true, bubbleShield = true }
						},
						new IntentSpawn
						{
							key = "missiles2",
							thing = new AttackDrone
								{ targetPlayer = true, upgraded = true, bubbleShield = true }
						}
					}
				}
			);

		if (c.turn == 1)
		{
			// A coin flip picks the side. The move goes 5 cells that way and the seeker comes from
			// the launcher on the other side; for example, left gives dir -5 and missiles2.
			var left = s.rngAi.Next() > 0.5;

			return MoveSet(0,
				() => new()
				{
					actions = new List<CardAction>
					{
						new AMove
						{
							dir = left ? -5 : 5,
							targetPlayer = false
						}
					},
					intents = new()
					{
						new IntentMissile
						{ key = left ? "missiles2" : "missiles1", missileType = MissileType.seeker, bubbleShield = bubbledSeekers }
					},
				}
			);
		}

		// From turn 2 on, aiCounter++ passes the current count and then advances it, so successive
		// turns pass 0, 1, 2 and so on alongside the three options.
		return MoveSet(aiCounter++,
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "missiles1", 99, true, null, false, false),
				intents = new()
				{
					new IntentSpawn
					{
						key = "missiles1",
						thing = new AttackDrone { targetPlayer = true, upgraded = true, bubbleShield = true }
					},
					new IntentSpawn
					{
						key = "missiles2",
						thing = new AttackDrone { targetPlayer = true, upgraded = true, bubbleShield = true }
					}
				}
			},
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon1", 99, true, null, false, false),
				intents = new()
				{
					new IntentAttack { damage = 2, key = "cannon1" },
					new IntentAttack { damage = 2, key = "cannon2" }
				}
			},
			() => new()
			{
				actions = new List<CardAction>
				{
					new AMove
					{
						// A move of 6 flagged as random, paired with seekers from both launchers.
						dir = 6,
						isRandom = true,
						targetPlayer = false
					}
				},
				intents = new()
				{
					new IntentMissile
					{ key = "missiles1", missileType = MissileType.seeker, bubbleShield = bubbledSeekers },
					new IntentMissile
					{ key = "missiles2", missileType = MissileType.seeker, bubbleShield = bubbledSeekers }
				}
			}
		);
	}
}

#endregion

#region Gemma Zone 3 Fight

/// <summary>
/// Interceptor with two options: 3-damage shots from both cannons, or unplayable trash cards sent
/// to the discard pile. Each option also gives itself 1 temp shield.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class MediumFighterZone3 : AI
{
	public int aiCounter;
	public override string Name() => "SCR-02 \"SCARAB\" Interceptor";

	public override MusicState? GetMusicState(State s)
	{
		if (s.route is Combat { otherShip: { hull: > 0 } })
		{
			return new MusicState
			{
				scene = Song.Defiance,
				combat = 0.0
			};
		}

		return null;
	}

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character {
			type = "gemma"
		};
		return new Ship
		{
			x = 6,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 5,
			ai = this,
			parts = new()
			{
				new Part
				{
					// The launchers carry armor modifiers; in PickNextIntent they only host the
					// self temp-shield intents.
					type = PType.wing,
					skin = "wing_ancient",
					key = "wing1"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_ancient",
					key = "missiles1",
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					key = "cannon1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					key = "cannon2"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_ancient",
					key = "missiles2",
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_ancient",
					key = "Wing2",
					flip = true
				}
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		// Only when s.GetWeirdWithIt() is true: 80% no modifier and 20% solar flare.
		if (s.GetWeirdWithIt())
			return s.rngAi.Next().Roll(
				(0.8, null),
				(0.2, new MSolarFlare())
			);
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCloudCity();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// The counter is passed before the increment, so the first call passes 0 and each later
		// call passes one more.
		return MoveSet(aiCounter++,
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon1"),
				intents = new()
				{
					new IntentAttack { damage = 3, key = "cannon1" },
					new IntentAttack { damage = 3, key = "cannon2" },
					new IntentStatus
					{
						status = Status.tempShield,
						amount = 1,
						targetSelf = true,
						key = "missiles1"
					}
				}
			},
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon1"),
				intents = new()
				{
					new IntentGiveCard
					{
						card = new TrashUnplayable(),
						destination = CardDestination.Discard,
						key = "cannon1"
					},
					new IntentGiveCard
					{
						card = new TrashUnplayable(),
						destination = CardDestination.Discard,
						key = "cannon2"
					},
					new IntentStatus
					{
						status = Status.tempShield,
						amount = 1,
						targetSelf = true,
						key = "missiles2"
					}
				}
			}
		);
	}
}

#endregion
#region Ion Ranger

/// <summary>
/// On normal difficulty this AI rotates between a heavy volley and a heat volley. Under harder
/// enemies it alternates between a wide shape and a narrow shape, and the shape change goes through
/// IntentAncientShiftSize.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class MediumAncient : AI
{
	/// <summary>
	/// multiHit sets the hit count of the narrow-mode heat volley and grows by one each narrow
	/// turn. wideMode tracks whether the scaffolds are attached and starts true to match the built
	/// ship.
	/// </summary>
	public int aiCounter, multiHit = 2;
	public bool wideMode = true;
	public override string Name() => "Ion Ranger";

	public override void OnCombatStart(State s, Combat c)
		=> c.bg = new BGPlanetCity();

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character {
			type = "lizard"
		};
		return new Ship()
		{
			x = 6,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 3,
			ai = this,
			chassisUnder = "chassis_ion",
			parts = new()
			{
				new Part()
					{ type = PType.wing, skin = "wing_ancient", key = "l.wing", flip = false },
				new Part()
					{ type = PType.cannon, skin = "cannon_ancient", key = "l.cannon", flip = false },
				new Part()
					{ type = PType.empty, skin = "scaffolding_ancient", key = "l.scaffold", flip = false },
				new Part()
					{ type = PType.cockpit, skin = "cockpit_ancient", key = "center", flip = false },
				new Part()
					{ type = PType.empty, skin = "scaffolding_ancient", key = "r.scaffold", flip = false },
				new Part()
					{ type = PType.cannon, skin = "cannon_ancient", key = "r.cannon", flip = true },
				new Part()
					{ type = PType.wing, skin = "wing_ancient", key = "r.wing", flip = true }
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (!s.GetHarderEnemies())
		{
			return MoveSet(aiCounter++,
				() => new()
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "center"),
					intents = new()
					{
						new IntentAttack
						{
							// The lambda reads aiCounter after aiCounter++ was evaluated as
							// MoveSet's argument. The first call passes 0 and reads 1, giving 4
							// damage; the third passes 2 and reads 3, giving 5.
							damage = aiCounter > 2 ? 5 : 4,
							key = "l.cannon",
							fromX = null
						},
						new IntentAttack
						{
							damage = aiCounter > 2 ? 5 : 4,
							key = "r.cannon",
							fromX = null
						},
						new IntentStatus
						{
							amount = 1,
							key = "center",
							targetSelf = true,
							status = Status.shield
						}
					}
				},
				() => new()
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "center"),
					intents = new()
					{
						new IntentAttack
						{
							damage = 2,
							key = "l.cannon",
							fromX = null,
							status = Status.heat
						},
						new IntentAttack
						{
							damage = 2,
							key = "r.cannon",
							fromX = null,
							status = Status.heat
						},
						new IntentStatus
						{
							amount = 1,
							key = "center",
							targetSelf = true,
							status = Status.shield
						}
					}
				}
			);
		}

		// Harder enemies skip MoveSet and let the shape flag alone decide. Each decision queues
		// the shape change that sends the next turn to the other branch.
		if (wideMode)
		{
			return new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "center"),
				intents = new()
				{
					new IntentAttack
					{
						damage = aiCounter > 2 ? 5 : 4,
						key = "l.cannon",
						fromX = null
					},
					new IntentAttack
					{
						damage = aiCounter > 2 ? 5 : 4,
						key = "r.cannon",
						fromX = null
					},
					new IntentStatus
					{
						amount = 1,
						key = "center",
						targetSelf = true,
						status = Status.shield
					},
					new IntentAncientShiftSize
					{
						key = "r.wing",
						becomingLarger = false,
					}
				}
			};
		}
		else
		{
			return new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "center"),
				intents = new()
				{
					new IntentAttack
					{
						// The left cannon gets the current multiHit and the right cannon gets
						// multiHit++, so both show the same count, for example 2 and 2, and the
						// next narrow turn uses 3 and 3.
						damage = 1,
						key = "l.cannon",
						fromX = null,
						status = Status.heat,
						multiHit = multiHit
					},
					new IntentAttack
					{
						damage = 1,
						key = "r.cannon",
						fromX = null,
						status = Status.heat,
						multiHit = multiHit++
					},
					new IntentStatus
					{
						amount = 1,
						key = "center",
						targetSelf = true,
						status = Status.shield
					},
					new IntentAncientShiftSize
					{
						key = "r.wing",
						becomingLarger = true,
					}
				}
			};
		}
	}
}

/// <summary>
/// Queues AAncientShiftsSize only when the firing ship's AI is a MediumAncient; the action itself
/// then reshapes c.otherShip.
/// </summary>
public class IntentAncientShiftSize : Intent
{
	public bool becomingLarger = false;
	
	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		if (fromShip.ai is MediumAncient mediumAncient)
			c.Queue(new AAncientShiftsSize
			{
				becomingLarger = becomingLarger
			});
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		=> "intent.completeMystery";
}

public class AAncientShiftsSize : CardAction
{
	public bool becomingLarger = false;
	
	public override void Begin(G g, State s, Combat c)
	{
		// Growing inserts a scaffold on each side of the center part and sets wideMode; shrinking
		// removes both scaffolds by key and clears it. Either way, the next PickNextIntent picks
		// the other branch.
		if (becomingLarger)
		{
			Audio.Play(Event.TogglePart);
			// The inserted keys match the ones RemoveParts asks for, so a shrink after a grow
			// finds them again.
			c.otherShip.InsertPart(
				s, "center", "center", false, new Part()
				{
					type = PType.empty,
					skin = "scaffolding_ancient",
					key = "l.scaffold",
					flip = false
				}, ignoreWalls: false
			);
			c.otherShip.InsertPart(
				s, "center", "center", true, new Part()
				{
					type = PType.empty,
					skin = "scaffolding_ancient",
					key = "r.scaffold",
					flip = false
				}, ignoreWalls: false
			);
			if (c.otherShip.ai is MediumAncient mediumAncient)
				mediumAncient.wideMode = true;
		}
		else
		{
			Audio.Play(Event.TogglePart);
			c.otherShip.RemoveParts("center", new() {"l.scaffold", "r.scaffold"});
			if (c.otherShip.ai is MediumAncient mediumAncient)
				mediumAncient.wideMode = false;
		}
	}
}

#endregion
#region Light Fighter Zone 3

/// <summary>
/// Drone that starts with powerdrive and alternates twin 1-damage shots, adding either 3 temp
/// shield or another point of powerdrive.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class LightFighterZone3 : AI
{
	/// <summary>
	/// initialPowerdrive is added to the enemy ship at combat start; aiCounter is what this AI
	/// passes to MoveSet.
	/// </summary>
	public int initialPowerdrive = 1, aiCounter;
	public override string Name() => "CCD-62 \"CICADA\" Drone Mk3";

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character {
			type = "wasp"
		};
		return new Ship
		{
			x = 7,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_cicada3",
			parts = new()
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_cicada3",
					key = "wing1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cicada3",
					key = "cannon1"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_cicada3",
					key = "cockpit"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cicada3",
					key = "cannon2"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_cicada3",
					key = "wing2",
					flip = true
				}
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla() { midgroundArt = MidgroundArt.JaggedRocks, showPlanets = false };
		c.otherShip.Add(Status.powerdrive, initialPowerdrive);
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Both options aim the cockpit at the player ship and fire 1 from each cannon; they differ
		// only in the self-status.
		return MoveSet(aiCounter++,
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cockpit"),
				intents = new()
				{
					new IntentStatus
						{ status = Status.tempShield, amount = 3, targetSelf = true, key = "wing1" },
					new IntentAttack { damage = 1, key = "cannon1" },
					new IntentAttack { damage = 1, key = "cannon2" }
				}
			},
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cockpit"),
				intents = new()
				{
					new IntentStatus
						{ status = Status.powerdrive, amount = 1, targetSelf = true, key = "wing2" },
					new IntentAttack { damage = 1, key = "cannon1" },
					new IntentAttack { damage = 1, key = "cannon2" }
				}
			}
		);
	}
}

#endregion

#region Grand Gadaban

/// <summary>
/// Conveyor fight: its twelve parts have no keys, so every intent addresses a part by fromX, and a
/// three-turn phase decides which slots act.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class GrandGadabanFight : AI
{
	public int aiCounter;

	public override string Name()
		=> "Grand Gadaban";

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character {
			type = "scrap"
		};

		return new Ship
		{
			x = 4,
			hull = 15,
			hullMax = 15,
			shieldMaxBase = 15,
			ai = this,
			chassisUnder = "chassis_conveyor",
			parts = new()
			{
				new Part
				{
					// Part order matters here: indices 0–2 and 9–11 are launchers, 3, 5, 6 and 8
					// are cannons, and 4 and 7 are the weak-modifier cockpits. These match the
					// fromX values used in PickNextIntent.
					type = PType.missiles,
					skin = "missiles_conveyor"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_conveyor"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_conveyor"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_conveyor"
				},
				new Part
				{
					type = PType.special,
					skin = "cockpit_conveyor",
					damageModifier = PDamMod.weak,
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_conveyor"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_conveyor"
				},
				new Part
				{
					type = PType.special,
					skin = "cockpit_conveyor",
					damageModifier = PDamMod.weak,
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_conveyor"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_conveyor"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_conveyor"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_conveyor"
				}
			}
		};
	}

	/// <summary>
	/// The conveyor modifier is created for every fight, with walls at 4 and 16 and with sharp and
	/// dir both 2.
	/// </summary>
	public override FightModifier? GetModifier(State s, Combat c)
		=> new MConveyor
		{
			locationOfLeftWall = 4,
			locationOfRightWall = 16,
			sharp = 2,
			dir = 2
		};

	public override void OnCombatStart(State s, Combat c)
	{
		// Three indestructible drones, each stored under the same x it holds.
		c.stuff.Add(5, new IndestructibleDrone { x = 5 });
		c.stuff.Add(8, new IndestructibleDrone { x = 8 });
		c.stuff.Add(11, new IndestructibleDrone { x = 11 });
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		var intents = new List<Intent>();

		// The phase aiCounter % 3 is read before the increment at the end. Phase 0 spawns a drone
		// from 0 and a missile from 2, phase 1 a mine from 1, and phase 2 a drone from 1.
		if (aiCounter % 3 == 0)
			intents.Add(new IntentSpawn { fromX = 0, thing = new IndestructibleDrone { } });
		if (aiCounter % 3 == 0)
			intents.Add(new IntentMissile { missileType = MissileType.normal, fromX = 2 });
		if (aiCounter % 3 == 1)
			intents.Add(new IntentSpawn { fromX = 1, thing = new SpaceMine { } });
		if (aiCounter % 3 == 2)
			intents.Add(new IntentSpawn { fromX = 1, thing = new IndestructibleDrone { } });

		// Cannon 3 fires in phases 0 and 1, cannon 5 in phases 1 and 2, and cannons 6 and 8 every
		// turn. That gives three 3-damage shots in phases 0 and 2 and four in phase 1.
		if (aiCounter % 3 != 2)
			intents.Add(new IntentAttack { damage = 3, fromX = 3 });

		if (aiCounter % 3 != 0)
			intents.Add(new IntentAttack { damage = 3, fromX = 5 });

		intents.Add(new IntentAttack { damage = 3, fromX = 6 });
		intents.Add(new IntentAttack { damage = 3, fromX = 8 });

		// The misfire card comes from slot 9, 10 or 11 by phase; for example, aiCounter 4 gives
		// phase 1 and fromX 10.
		intents.Add(new IntentGiveCard
		{
			card = new EngineMisfireCard(),
			destination = CardDestination.Discard,
			fromX = 9 + (aiCounter % 3)
		});

		// Single option; the increment advances the phase for the next turn, after this turn's
		// list is already built.
		return MoveSet(aiCounter++, () => new()
		{
			intents = intents
		});
	}
}

#endregion

#region Gnat Zoner

/// <summary>
/// Scout that opens with a dodge status, then mixes seeker volleys, whose wing damage grows, with
/// mirrored dodge patterns.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class GnatZ3 : AI
{
	/// <summary>
	/// Extra damage for the wing shots in the seeker option; it rises only when that option's
	/// lambda runs.
	/// </summary>
	public int extraDamageCounter;
	public bool firstTurn = true;

	public override string Name()
		=> "GRS-49 \"HOPPER\" Scout";
	
	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla() { midgroundArt = MidgroundArt.JaggedRocks, showPlanets = false };
	}
	
	public override Ship BuildShipForSelf(State s)
	{
		// Harder enemies raise hull from 10 to 13.
		var hull = s.GetHarderEnemies() ? 13 : 10;
		this.character = new Character {
			type = "scrap"
		};
		return new Ship
		{
			x = 8,
			hull = hull,
			hullMax = hull,
			shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_gnat",
			parts = new()
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless",
					key = "wing1"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_apollo",
					key = "missiles"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless",
					key = "wing2",
					flip = true
				}
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (firstTurn)
		{
			// The flag is cleared first, so this branch runs once per AI instance; autododgeLeft
			// is then added directly, apart from any intent.
			firstTurn = false;
			c.otherShip.Add(Status.autododgeLeft, 1);
			// Two mirrored openers picked at random: they swap which wing deals 3 and which deals
			// 1 with engine stall, and whether the dodge status goes left or right.
			return MoveSet(s.rngAi,
				() => new()
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "missiles"),
					intents = new()
					{
						new IntentStatus
						{
							status = Status.autododgeLeft,
							targetSelf = true,
							amount = 1,
							key = "missiles"
						},
						new IntentAttack { damage = 3, key = "wing1" },
						new IntentAttack { damage = 1, key = "wing2", status = Status.engineStall, statusAmount = 1 }
					}
				},
				() => new()
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "missiles"),
					intents = new()
					{
						new IntentAttack { damage = 1, key = "wing1", status = Status.engineStall, statusAmount = 1 },
						new IntentAttack { damage = 3, key = "wing2" },
						new IntentStatus
						{
							status = Status.autododgeRight,
							targetSelf = true,
							amount = 1,
							key = "missiles"
						}
					}
				}
			);
		}
		
		return MoveSet(s.rngAi,
			() => {
				var decision = new EnemyDecision() {
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "missiles"),
				};
				// wing1 reads the counter and wing2 uses the same value before incrementing it.
				// With the counter at 0 both deal 3, and the next time this option runs both deal
				// 4.
				decision.intents = new() {
					new IntentAttack { damage = 3 + extraDamageCounter, key="wing1"},
					new IntentMissile { missileType = MissileType.seeker, key="missiles"},
					new IntentAttack { damage = 3 + extraDamageCounter++, key="wing2"}
				};
				return decision;
			},
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "missiles"),
				intents = new()
				{
					new IntentStatus
					{
						status = Status.autododgeLeft,
						targetSelf = true,
						amount = 1,
						key = "missiles"
					},
					new IntentAttack { damage = 3, key = "wing1" },
					new IntentAttack { damage = 1, key = "wing2" }
				}
			},
			() => new()
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "missiles"),
				intents = new()
				{
					new IntentAttack { damage = 1, key = "wing1" },
					new IntentAttack { damage = 3, key = "wing2" },
					new IntentStatus
					{
						status = Status.autododgeRight,
						targetSelf = true,
						amount = 1,
						key = "missiles"
					}
				}
			}
		);
	}
}

#endregion
