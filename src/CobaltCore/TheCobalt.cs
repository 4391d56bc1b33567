/*
 * Defines a zone-three enemy on an eleven-part ship. Each turn it moves a fixed distance, in a
 * direction set by which side the player is on, and posts intents on most of its parts. Its first
 * turn uses a fixed opening volley that leaves the big cannon silent. Later turns hand MoveSet
 * three plans: trash cards, heavy missiles or a pure barrage. The music switches to a death track
 * once its own hull reaches 0.
 */
using CobaltCore;
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapThree))]
public class TheCobalt : AI
{
	/// <summary>
	/// Starts at 0 and is incremented before use, so the first turn uses 1, the opening volley.
	/// </summary>
	public int aiCounter = 0;

	/// <summary>
	/// Size of every move; its sign is chosen each turn from the player's position.
	/// </summary>
	public int moveDistance = 3;

	public override string Name() => "The Cobalt";

	public override bool HasCoolerExplosion()
	{
		return true;
	}

	public override Song? GetSong(State s)
	{
		// The null test on c.otherShip comes before its hull is read.
		if (s.route is Combat c && c.otherShip != null && c.otherShip.hull <= 0)
		{
			return Song.CobaltDeath;
		}
		return Song.Polytrope;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCobaltFight();
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "theCobalt",
		};
		// Eleven parts, so half the part count is 5; the stun cannons are armored and stunnable,
		// and the eye cannon is weak.
		return new Ship
		{
			x = 3,
			hull = 45,
			hullMax = 45,
			shieldMaxBase = 15,
			chassisUnder = "chassis_cobalt_alt",
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_cobalt",
					key = "wing1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt_side",
					key = "cannon1"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_cobalt",
					key = "missiles1"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_cobalt",
					key = "empty1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt_main",
					stunModifier = PStunMod.stunnable,
					damageModifier = PDamMod.armor,
					key = "stuncannon1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt_eye",
					damageModifier = PDamMod.weak,
					key = "bigcannon"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt_main",
					stunModifier = PStunMod.stunnable,
					damageModifier = PDamMod.armor,
					key = "stuncannon2",
					flip = true
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_cobalt",
					key = "empty2"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_cobalt",
					key = "missiles2"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt_side",
					key = "cannon2"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_cobalt",
					key = "wing2",
					flip = true
				}
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		aiCounter++;
		if (aiCounter == 1)
		{
			return AI.MoveSet(aiCounter, () =>
			{
				// Opening volley: 2+1+2+2+1+2 = 10 damage with the big cannon idle, plus two
				// ColorlessTrash cards, one to the discard pile and one to the deck.
				List<Intent> intents = new()
				{
					new IntentAttack
					{
						damage = 2,
						key = "wing1"
					},
					new IntentAttack
					{
						damage = 1,
						key = "cannon1"
					},
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = CardDestination.Discard,
						key = "missiles1"
					},
					new IntentAttack
					{
						damage = 2,
						key = "stuncannon1"
					},
					new IntentAttack
					{
						damage = 2,
						key = "stuncannon2"
					},
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = CardDestination.Deck,
						key = "missiles2"
					},
					new IntentAttack
					{
						damage = 1,
						key = "cannon2"
					},
					new IntentAttack
					{
						damage = 2,
						key = "wing2"
					}
				};

				int move;
				// Compares centres using integer halving: the player's x plus half its part count
				// plus 1, against this ship's x plus half of 11, which is x + 5. With this ship at
				// x 3 (centre 8), a player centred at 7 or less (for example x 2 with 5 parts,
				// giving 2 + 2 + 1 = 5 ≤ 8) gets -3, and a centre of 8 or more gets +3.
				if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
				{
					move = moveDistance * -1;
				}
				else
				{
					move = moveDistance;
				}

				return new EnemyDecision()
				{
					actions = AIHelpers.Move(move),
					intents = intents
				};
            });

		}
		else
		{
			// From the second turn on, the counter (2, 3, 4, …) goes to MoveSet with three
			// builders. Each builder recomputes the move itself, so the direction reflects
			// positions at the time that builder runs.
			return AI.MoveSet(aiCounter, () =>
			{
				int move;
				if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
				{
					move = moveDistance * -1;
				}
				else
				{
					move = moveDistance;
				}
				return new EnemyDecision()
				{
					actions = AIHelpers.Move(move),
					intents = new List<Intent>
					{
						new IntentAttack
						{
							// Trash plan: 2+1+1+4+1+1+2 = 12 damage, with ColorlessTrash going to
							// the discard pile from missiles1 and to the deck from missiles2.
							damage = 2,
							key = "wing1"
						},
						new IntentAttack
						{
							damage = 1,
							key = "cannon1"
						},
						new IntentGiveCard
						{
							card = new ColorlessTrash(),
							destination = CardDestination.Discard,
							key = "missiles1"
						},
						new IntentAttack
						{
							damage = 1,
							key = "stuncannon1"
						},
						new IntentAttack
						{
							damage = 4,
							key = "bigcannon"
						},
						new IntentAttack
						{
							damage = 1,
							key = "stuncannon2"
						},
						new IntentGiveCard
						{
							card = new ColorlessTrash(),
							destination = CardDestination.Deck,
							key = "missiles2"
						},
						new IntentAttack
						{
							damage = 1,
							key = "cannon2"
						},
						new IntentAttack
						{
							damage = 2,
							key = "wing2"
						}
					}
				};
            }, () => {
                int move;
                if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
                {
                    move = moveDistance * -1;
                }
                else
                {
                    move = moveDistance;
                }
                return new EnemyDecision()
                {
                    actions = AIHelpers.Move(move),
                    intents = new List<Intent>
                    {
                        new IntentAttack
                        {
                            // Missile plan: the same 12 damage spread, with heavy missiles from
                            // both launchers in place of the trash cards.
                            damage = 2,
                            key = "wing1"
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            key = "cannon1"
                        },
                        new IntentMissile
                        {
                            missileType = MissileType.heavy,
                            key = "missiles1"
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            key = "stuncannon1"
                        },
                        new IntentAttack
                        {
                            damage = 4,
                            key = "bigcannon"
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            key = "stuncannon2"
                        },
                        new IntentMissile
                        {
                            missileType = MissileType.heavy,
                            key = "missiles2"
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            key = "cannon2"
                        },
                        new IntentAttack
                        {
                            damage = 2,
                            key = "wing2"
                        }
                    }
                };
            }, () => {
                int move;
                if (s.ship.x + (s.ship.parts.Count / 2) + 1 <= ownShip.x + (ownShip.parts.Count / 2))
                {
                    move = moveDistance * -1;
                }
                else
                {
                    move = moveDistance;
                }
                return new EnemyDecision()
                {
                    actions = AIHelpers.Move(move),
                    intents = new List<Intent>
                    {
                        new IntentAttack {
							// Barrage plan: no launcher intents, with the big cannon raised to 5
							// and the stun cannons to 2, for 1+1+2+5+2+1+1 = 13 damage.
							damage = 1,
							key = "wing1"
                        },
                        new IntentAttack {
							damage = 1,
							key = "cannon1"
                        },
                        new IntentAttack {
							damage = 2,
							key = "stuncannon1"
                        },
                        new IntentAttack {
							damage = 5,
							key = "bigcannon"
                        },
                        new IntentAttack {
							damage = 2,
							key = "stuncannon2"
                        },
                        new IntentAttack {
							damage = 1,
							key = "cannon2"
                        },
                        new IntentAttack {
							damage = 1,
							key = "wing2"
                        }
                    }
                };
            });
		}
	}
}
