/*
 * Defines an elite enemy whose guns grow with the corrode status on its own ship. Combat start
 * puts 1 corrode on it, or 2 with harder elites. Each turn, PickNextIntent reads that corrode and
 * splits it into two buffs. It then posts attacks plus an intent that adds 1 more corrode to
 * itself, so damage rises as the fight goes on.
 */
using CobaltCore;
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapThree))]
public class RustingColossus : AI
{
	/// <summary>
	/// Passed to MoveSet and then incremented, so the first turn passes 0.
	/// </summary>
	public int aiCounter = 0;
	public int leftGunBuff = 0;
	public int rightGunBuff = 0;

	public override string Name() => "Rusting Colossus";

	public override Ship BuildShipForSelf(State s)
	{
		character = new() { type = "chunk" };
		// Starts 8 hull short of its maximum of 60.
		return new Ship
		{
			x = 8,
			hull = 52,
			hullMax = 60,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_rust",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.missiles,
					skin = "missiles_rust",
					key = "missiles1"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_rust",
					key = "missiles2"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding",
					key = "empty"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_rust",
					key = "cannon1",
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_rust",
					key = "cannon2"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_rust",
					key = "cockpit",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_rust",
					key = "bigcannon",
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_rust",
					key = "wing",
					flip = true
				}
			}
		};
	}

	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		int startingCorrode = (s.GetHarderElites() ? 2 : 1);
		c.bg = new BGVanilla { midgroundArt = MidgroundArt.SpaceStation, renderNebula = false, showPlanets = false };
		c.otherShip.Add(Status.corrode, startingCorrode);
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		int corrode = c.otherShip.Get(Status.corrode);
		if (s.GetHarderElites())
		{
			// The harder-elite bonus is added only to this local count, not to the ship's status.
			corrode++;
		}
		// Integer halves that give the odd point to the right side: corrode 3 gives left 1 and
		// right 2, so the small cannons hit for 2 and the big cannon for 4.
		leftGunBuff = corrode / 2;
		rightGunBuff = (corrode + 1) / 2;
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon2", 99),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 1 + leftGunBuff,
					key = "cannon1"
				},
				new IntentAttack
				{
					damage = 1 + leftGunBuff,
					key = "cannon2"
				},
				new IntentAttack
				{
					damage = 2 + rightGunBuff,
					key = "bigcannon"
				},
				new IntentStatus
				{
					key = "missiles1",
					status = Status.corrode,
					amount = 1,
					targetSelf = true
				}
			}
		});
	}
}
