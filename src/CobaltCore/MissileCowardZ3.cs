/*
 * Defines a zone-three enemy on a nine-part ship that, each turn, aims one of its parts at the
 * player and posts intents on its parts. While its own ship (c.otherShip) has at least 4 hull, it
 * fires both cannons, gives a TrashFumes card to the discard pile and launches a seeker missile.
 * Below 4 hull it fires harder and posts escape intents where the missile was. With the
 * weird-with-it setting on, the fight may also get a solar wind modifier.
 */
using CobaltCore;
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapThree))]
public class MissileCowardZ3 : AI
{
	public override string Name() => "DX-5 \"Missiler\"";

	public override MusicState? GetMusicState(State s)
	{
		// Music stays on this scene only while the AI's own ship still has hull; at 0 or below,
		// null is returned.
		if (s.route is Combat c && c.otherShip.hull > 0)
		{
			return new MusicState { scene = Song.Defiance, combat = 0.0 };
		}
		return null;
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "batboy" };
		return new Ship
		{
			x = 8,
			hull = 16,
			hullMax = 16,
			shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_coward",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_cicada3",
					key = "wing1"
				},
				new Part
				{
					type = PType.missiles,
					skin = "cannon_cicada",
					key = "cannon1"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_lawless",
					key = "cockpit",
				},
				new Part
				{
					type = PType.missiles,
					skin = "cannon_rust",
					key = "cannon2"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_x",
					key = "empty1"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_x",
					key = "empty2"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_x",
					key = "empty3"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_stag",
					key = "missiles",
					damageModifier = PDamMod.weak,
					stunModifier = PStunMod.stunnable
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_stag",
					key = "wing2",
					flip = true,
				},
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (s.GetWeirdWithIt())
		{
			// Each pair gives a weight and a result, and the three weights sum to 1.0: no modifier
			// at 0.3, a solar wind with dir -1 at 0.3 and one with dir -2 at 0.4, rolled from the
			// AI's own random stream.
			return Mutil.Roll<FightModifier>(s.rngAi.Next(), (0.3, null), (0.3, new MSolarWind { dir = -1 }), (0.4, new MSolarWind { dir = -2 }));
		}
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla() { midgroundArt = MidgroundArt.ScrapField, showPlanets = false };
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Hull below 4 switches to the escape plan. For example, at 3 hull the cannons hit for 3
		// each instead of 2 and 1, and the missile part and the second wing carry escape intents.
		if (c.otherShip.hull < 4)
        {
			return AI.MoveSet(s.rngAi, () => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "wing1", 99, false, null, false, true, false),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						key = "cannon1",
						damage = 3
					},
					new IntentAttack
					{
						key = "cannon2",
						damage = 3
					},
					new IntentEscape
					{
						key = "missiles",
						dialogueTag = "batboyIsACoward"
					},
					new IntentEscape
					{
						key = "wing2",
						dialogueTag = "batboyIsACoward"
					}
				}
			});
		}

		return AI.MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cockpit", 99, false, null, false, true, false),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					key = "cannon1",
					damage = 2
				},
				new IntentGiveCard
				{
					card = new TrashFumes(),
					destination = CardDestination.Discard,
					key = "cockpit"
				},
				new IntentAttack
				{
					key = "cannon2",
					damage = 1
				},
				new IntentMissile
				{
					key = "missiles",
					missileType = MissileType.seeker,
				}
			}
		});
	}
}
