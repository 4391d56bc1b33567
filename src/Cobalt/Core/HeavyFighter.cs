/*
 * Defines a heavy fighter with three cannons whose middle one may apply heat. OnCombatStart sets a
 * space-station background and, under harder enemies, stores heat in hardStatus. Every bigcannon
 * attack built after that carries the stored status. GetMusicState switches to an alternate track
 * while the fight is on.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class HeavyFighter : AI
{
    public int aiCounter = 0;

    /// <summary>
    /// Null unless OnCombatStart has set heat. It is read as each decision is built, so while it is
    /// null the big cannon attacks carry no status.
    /// </summary>
    public Status? hardStatus = null;

    public override string Name() => "STG-04 \"STAG\" Fighter";

	public override MusicState? GetMusicState(State s)
	{
		// No music override outside combat, or once the enemy hull is at 0 or below.
		if (!(s.route is Combat combat) || combat.otherShip.hull <= 0)
		{
			return null;
		}
		return new MusicState
		{
			scene = Song.EpochAlt,
			combat = 0.0
		};
	}

    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGVanilla
        {
            midgroundArt = MidgroundArt.SpaceStation
        };

        if (s.GetHarderEnemies())
        {
            hardStatus = Status.heat;
        }
    }

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "chunk" };
        return new Ship
        {
            x = 6,
            hull = 16,
            hullMax = 16,
            shieldMaxBase = 5,
            ai = this,
            chassisUnder = "chassis_stag",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_stag", key = "wing1 " },
                new Part { type = PType.cannon, skin = "cannon_stag", key = "sidecannon1" },
                new Part { type = PType.missiles, skin = "missiles_stag", damageModifier = PDamMod.weak, key = "missiles1" },
                new Part { type = PType.cannon, skin = "cannon_stag", key = "bigcannon" },
                new Part { type = PType.missiles, skin = "missiles_stag", damageModifier = PDamMod.weak, key = "missiles2" },
                new Part { type = PType.cannon, skin = "cannon_stag", key = "sidecannon2" },
                new Part { type = PType.wing, skin = "wing_stag", key = "wing2", flip = true }
            }
        };
    }

    /// <summary>
    /// First decision aims bigcannon and fires 1 + 3 + 1 = 5 damage from all three cannons. Second
    /// decision does not move; it fires 2 from bigcannon and adds 2 shield from missiles1.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(
            aiCounter++,
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "bigcannon", forceToEndWithPartKey: true),
                    intents = new()
                    {
                        new IntentAttack { damage = 1, key = "sidecannon1" },
                        new IntentAttack { damage = 3, key = "bigcannon", status = hardStatus },
                        new IntentAttack { damage = 1, key = "sidecannon2" }
                    }
                },
            () =>
                new EnemyDecision
                {
                    intents = new()
                    {
                        new IntentAttack { damage = 2, key = "bigcannon", status = hardStatus },
                        new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, key = "missiles1" }
                    }
                }
        );
}
