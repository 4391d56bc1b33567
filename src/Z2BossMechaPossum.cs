/*
 * Runs a boss with a three-step cycle, chosen by aiCounter through AI.MoveSet, that reshapes its
 * own ship before each attack. The first two steps shut off the center core and shift the layout
 * by swapping pairs of empty gap parts between the left and right sides. The third step removes
 * every gap and activates the core, which then fires its own heavy shot. Each step aims the center
 * at the player and fires both side cannons. The first two steps also launch a punch missile
 * toward the other side.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class Z2BossMechaPossum : AI
{
	/// <summary>
	/// Post-incremented index for AI.MoveSet.
	/// </summary>
	public int aiCounter = 0;

	public override string Name()
	{
		return "Mecha Riggs";
	}

	public override Song? GetSong(State s)
	{
		return Song.SelfDefense;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGRedGiant();
	}

	public override Ship BuildShipForSelf(State s)
	{
		// Only the hull scales with difficulty: 29 on harder bosses, 25 otherwise.
		var maxHP = s.GetHarderBosses() ? 29 : 25;

		this.character = new Character { type = "pirateBoss" };

		return new Ship
		{
			x = 3,
			hull = maxHP,
			hullMax = maxHP,
			shieldMaxBase = 6,
			chassisUnder = "chassis_possum",
			ai = this,
			parts = new List<Part>
			{
				new Part { key = "l.wing", type = PType.wing, skin = "wing_possum" },
				new Part { key = "l.cannon", type = PType.cannon, skin = "cannon_possum" },
				new Part { key = "l.fist", type = PType.cannon, skin = "missiles_punch" },
				new Part { key = "l.cockpit", type = PType.cockpit, skin = "cockpit_possum" },
				new Part { key = "center", type = PType.cannon, skin = "cockpit_possumCenter", damageModifier = PDamMod.none, damageModifierOverrideWhileActive = PDamMod.weak, active = false },
				new Part { key = "r.cockpit", type = PType.cockpit, skin = "cockpit_possum", flip = true },
				new Part { key = "r.fist", type = PType.cannon, skin = "missiles_punch", flip = true },
				new Part { key = "r.cannon", type = PType.cannon, skin = "cannon_possum", flip = true },
				new Part { key = "r.wing", type = PType.wing, skin = "wing_possum", flip = true },
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return AI.MoveSet(
			aiCounter++,
			() => {
				// The ship changes happen inside the lambda, so they run when MoveSet invokes this
				// option, before the decision's move is made.
				var guardCore = ownShip.GetPart("center");
				if (guardCore != null)
					guardCore.active = false;

				// The right-side gaps from the previous step are removed and two gaps are inserted
				// on the left, so the parts shift relative to center before aiming.
				ownShip.RemoveParts("center", new HashSet<string> {
					"r.gap1", "r.gap2"
				});
				ownShip.InsertParts(s, "l.cockpit", "center", false, new List<Part>
				{
					new Part { key= "l.gap1", type = PType.empty },
					new Part { key= "l.gap2", type = PType.empty }
				});

				return new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "center"),
					intents = new List<Intent>
					{
						new IntentAttack { damage = 2, key = "r.cannon", dialogueTag="mechaPossumShout" },
						new IntentMissile { missileType = MissileType.punch, xDir = 1, key = "l.fist" },
						new IntentAttack { damage = 2, key = "l.cannon", },
					}
				};
			},
			() =>
			{
				// This mirrors the first step: the left gaps are removed and right gaps are
				// inserted on the other side.
				ownShip.RemoveParts("center", new HashSet<string> {
					"l.gap1", "l.gap2"
				});
				ownShip.InsertParts(s, "r.cockpit", "center", true, new List<Part> {
					new Part { key= "r.gap1", type = PType.empty },
					new Part { key= "r.gap2", type = PType.empty },
				});

				return new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "center"),
					intents = new List<Intent>
					{
						new IntentAttack { damage = 3, key = "r.cannon", },
						new IntentMissile { missileType = MissileType.punch, xDir = -1, key = "r.fist" },
						new IntentAttack { damage = 2, key = "l.cannon", },
					}
				};
			},
			() =>
			{
				// Every gap from either side is removed, which restores the base layout before the
				// core comes on.
				ownShip.RemoveParts("center", new HashSet<string> {
					"l.gap1", "l.gap2", "r.gap1", "r.gap2"
				});
				var guardCore = ownShip.GetPart("center");
				if (guardCore != null)
					guardCore.active = true;

				return new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "center"),
					intents = new List<Intent>
					{
						new IntentAttack { damage = 3, key = "r.cannon", },
						new IntentAttack { damage = s.GetHarderBosses() ? 5 : 4,  key = "center", },
						new IntentAttack { damage = 2, key = "l.cannon", },
					}
				};
			}
		);
	}
}
