/*
 * Defines a two-phase boss. Phase 1 flies a nine-part ship with 15 hull and 20 base shield, gets
 * one survive status and two crystal drones at combat start, and repeats a single plan. OnSurvived
 * rebuilds the ship with eleven parts, 30 hull and 10 shield, sets phase to 2 and resets
 * aiCounter. From then on, PickNextIntent uses an opening volley and then three plans passed to
 * MoveSet, all aimed by fromX. Update watches for the ship's destruction in phase 2.
 */
using CobaltCore;
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(omitFromScreenshots = true, homeZone = typeof(MapThree))]
public class TheCobaltV2 : AI
{
	/// <summary>
	/// Starts at 1 and is incremented before use, so phase 1's first call passes 2 to MoveSet.
	/// </summary>
	public int aiCounter = 1;
	/// <summary>
	/// Null until the phase-2 death action is queued.
	/// </summary>
	public double? specialExplosion;

	public int moveDistance = 3;

	/// <summary>
	/// Stays 1 until OnSurvived sets it to 2; PickNextIntent and Update branch on it.
	/// </summary>
	public int phase = 1;

	public override string Name() => "???";

	public override bool HasCoolerExplosion()
	{
		return true;
	}

	/// <summary>
	/// Destroyed in its second phase, it plays the alternate death instead of the fight's end.
	/// </summary>
	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		// This runs on every update, so setting specialExplosion to 0 stops the death action from
		// being queued again on later frames while hull stays at 0 or below.
		if (phase == 2 && ownShip.hull <= 0 && specialExplosion == null)
		{
			specialExplosion = 0;
			c.QueueImmediate(new CobaltAltDeath { canRunAfterKill = true });
		}
	}

	public override Song? GetSong(State s)
	{
		return Song.Boss;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCobaltFight();
		c.otherShip.Add(Status.survive, 1);
		c.Queue(new ASpawn
		{
			thing = new CrystalDrone { targetPlayer = true },
			fromX = 7
		});
		c.Queue(new ASpawn
		{
			thing = new CrystalDrone { targetPlayer = true },
			fromX = 8
		});
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "theCobalt",
		};
		// Nine parts with no keys, so intents refer to them by fromX; the wings and the cannons at
		// entries 1 and 7 are invincible in this phase.
		return new Ship
		{
			x = 3,
			hull = 15,
			hullMax = 15,
			shieldMaxBase = 20,
			chassisUnder = "chassis_cobalt_under_phase1",
			chassisOver = "chassis_cobalt_over_phase1",
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_ancient",
					invincible = true
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					invincible = true
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_ancient"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					stunModifier = PStunMod.stunnable,
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					stunModifier = PStunMod.stunnable,
					damageModifier = PDamMod.armor,
					flip = true
				},
				new Part
				{
					type = PType.missiles,
					skin = "cockpit_ancient"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					invincible = true
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_ancient",
					flip = true,
					invincible = true
				}
			}
		};
	}

	public override void OnSurvived(State s, Combat c)
	{
		// Hull and its maximum are set, not added to, so whatever hull was left in phase 1 is
		// replaced by 30.
		c.otherShip.hullMax = 30;
		c.otherShip.hull = 30;
		// The 10 shield is queued as a status action rather than set directly like the hull.
		c.QueueImmediate(new AStatus
		{
			status = Status.shield,
			targetPlayer = false,
			statusAmount = 10
		});
		phase = 2;
		// Phase 2 starts its own counting, so its first turn takes its opening plan.
		aiCounter = 0;
		// The new list has 11 entries, with empty scaffolding at entries 3 and 7 and no invincible
		// parts.
		c.otherShip.parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_ancient"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_ancient"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_ancient"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					stunModifier = PStunMod.stunnable,
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					stunModifier = PStunMod.stunnable,
					damageModifier = PDamMod.armor,
					flip = true
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_ancient"
				},
				new Part
				{
					type = PType.missiles,
					skin = "cockpit_ancient"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_ancient",
					flip = true
				}
			};
		c.otherShip.chassisOver = null;
		c.otherShip.chassisUnder = "chassis_cobalt";
		// Shifting left by one keeps the centre used by the move rule: 9 parts at x give x + 4,
		// and 11 parts at x - 1 give x - 1 + 5 = x + 4. xLerped is set to match the new x at once.
		c.otherShip.x--;
		c.otherShip.xLerped = c.otherShip.x;
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		aiCounter++;
		// Phase 1 has a single plan. fromX 3, 4 and 5 (the armored cannon, the weak cannon and the
		// flipped armored cannon in the phase-1 list) deal 3+4+3 = 10, and fromX 6 sends
		// ColorlessTrash to the deck.
		if (phase == 1)
		{
			return AI.MoveSet(aiCounter, () =>
			{
				int moveDir;
				// Same centre comparison as TheCobalt: with this ship at x 3 and 9 parts, its
				// centre is 3 + 4 = 7. A player whose x plus half its part count is 6 or less gets
				// -moveDistance; otherwise it gets +moveDistance.
				if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
				{
					moveDir = moveDistance * -1;
				}
				else
				{
					moveDir = moveDistance;
				}

				return new EnemyDecision()
				{
					actions = AIHelpers.Move(moveDir),
					intents = new List<Intent>
					{
						new IntentAttack
						{
							damage = 3,
							fromX = 3
						},
						new IntentAttack
						{
							damage = 4,
							fromX = 4
						},
						new IntentAttack
						{
							damage = 3,
							fromX = 5
						},
						new IntentGiveCard
						{
							card = new ColorlessTrash(),
							destination = CardDestination.Deck,
							fromX = 6
						}
					}
				};
			});
		}
		// Phase 2 opening: 2+1+2+2+1+2 = 10 damage with the weak cannon at fromX 5 left idle, and
		// both launchers, at fromX 2 and 8, sending ColorlessTrash to the deck.
		if (aiCounter == 1)
		{

			return AI.MoveSet(aiCounter, () =>
			{
				List<Intent> intents = new()
				{
					new IntentAttack
					{
						damage = 2,
						fromX = 0
					},
					new IntentAttack
					{
						damage = 1,
						fromX = 1
					},
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = CardDestination.Deck,
						fromX = 2
					},
					new IntentAttack
					{
						damage = 2,
						fromX = 4
					},
					new IntentAttack
					{
						damage = 2,
						fromX = 6
					},
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = CardDestination.Deck,
						fromX = 8
					},
					new IntentAttack
					{
						damage = 1,
						fromX = 9
					},
					new IntentAttack
					{
						damage = 2,
						fromX = 10
					}
				};
				int moveDir;
				if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
				{
					moveDir = moveDistance * -1;
				}
				else
				{
					moveDir = moveDistance;
				}

				return new EnemyDecision()
				{
					actions = AIHelpers.Move(moveDir),
					intents = intents
				};
			});
		}
		else
		{

			// Later phase-2 turns pass the counter (2, 3, …) to MoveSet with three plans; fromX 3
			// and 7 never appear because those entries are scaffolding.
			return AI.MoveSet(aiCounter, () =>
			{
				int moveDir;
				if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
				{
					moveDir = moveDistance * -1;
				}
				else
				{
					moveDir = moveDistance;
				}
				return new EnemyDecision()
				{
					actions = AIHelpers.Move(moveDir),
					intents = new List<Intent>
					{
						new IntentAttack
						{
							// Trash plan: 2+1+1+4+1+1+2 = 12 damage plus two ColorlessTrash cards
							// to the deck.
							damage = 2,
							fromX = 0
						},
						new IntentAttack
						{
							damage = 1,
							fromX = 1
						},
						new IntentGiveCard
						{
							card = new ColorlessTrash(),
							destination = CardDestination.Deck,
							fromX = 2
						},
						new IntentAttack
						{
							damage = 1,
							fromX = 4
						},
						new IntentAttack
						{
							damage = 4,
							fromX = 5
						},
						new IntentAttack
						{
							damage = 1,
							fromX = 6
						},
						new IntentGiveCard
						{
							card = new ColorlessTrash(),
							destination = CardDestination.Deck,
							fromX = 8
						},
						new IntentAttack
						{
							damage = 1,
							fromX = 9
						},
						new IntentAttack
						{
							damage = 2,
							fromX = 10
						}
					}
				};
            }, () => {
                int moveDir;
                if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
                {
                    moveDir = moveDistance * -1;
                }
                else
                {
                    moveDir = moveDistance;
                }
                return new EnemyDecision()
                {
                    actions = AIHelpers.Move(moveDir),
                    intents = new List<Intent>
                    {
                        new IntentAttack
                        {
                            // Missile plan: the same 12 damage, with heavy missiles from fromX 2
                            // and 8 instead of trash.
                            damage = 2,
                            fromX = 0
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            fromX = 1
                        },
                        new IntentMissile
                        {
                            missileType = MissileType.heavy,
                            fromX = 2
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            fromX = 4
                        },
						new IntentAttack
						{
							damage = 4,
							fromX = 5
						},
                        new IntentAttack
                        {
                            damage = 1,
                            fromX = 6
                        },
                        new IntentMissile
                        {
                            missileType = MissileType.heavy,
                            fromX = 8
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            fromX = 9
                        },
                        new IntentAttack
                        {
                            damage = 2,
                            fromX = 10
                        }
                    }
                };
            }, () => {
                int moveDir;
                if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
                {
                    moveDir = moveDistance * -1;
                }
                else
                {
                    moveDir = moveDistance;
                }
                return new EnemyDecision()
                {
                    actions = AIHelpers.Move(moveDir),
                    intents = new List<Intent>
                    {
                        new IntentAttack {
							// Barrage plan: no launcher intents, 1+1+2+5+2+1+1 = 13 damage, with 5
							// from the weak cannon at fromX 5.
							damage = 1,
							fromX = 0
                        },
                        new IntentAttack {
							damage = 1,
							fromX = 1
                        },
                        new IntentAttack {
							damage = 2,
							fromX = 4
                        },
                        new IntentAttack {
							damage = 5,
							fromX = 5
                        },
                        new IntentAttack {
							damage = 2,
							fromX = 6
                        },
                        new IntentAttack {
							damage = 1,
							fromX = 9
                        },
                        new IntentAttack {
							damage = 1,
							fromX = 10
                        }
                    }
                };
            });
		}
	}
}
