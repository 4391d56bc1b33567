/*
 * Defines a small drone with one cannon that offers MoveSet two decisions: an aimed 2-damage
 * cannon shot, and a turn spent giving itself powerdrive and shield. Update changes the cannon to
 * a charged skin while powerdrive is above zero, so the buff shows on the ship.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class LightFighter : AI
{
    public int aiCounter = 0;

    public override string Name() => "CCD-19 \"CICADA\" Drone";

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "scrap" };
        return new Ship
        {
            x = 7,
            hull = 8,
            hullMax = 8,
            shieldMaxBase = 4,
            ai = this,
            chassisUnder = "chassis_cicada",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_cicada", key = "leftWing" },
                new Part { type = PType.cockpit, skin = "cockpit_cicada", key = "cockpit" },
                new Part { type = PType.cannon, skin = "cannon_cicada", key = "cannon" },
                new Part { type = PType.missiles, key = "missiles" },
                new Part { type = PType.wing, skin = "wing_cicada", key = "rightWing", flip = true }
            }
        };
    }

    public override void Update(G g, State s, Combat c, Ship ownShip)
    {
        // The check runs over every part, so any cannon-type part gets the charged skin, not only
        // the one keyed cannon.
        if (ownShip.Get(Status.powerdrive) > 0)
        {
            foreach (var part in ownShip.parts)
            {
                if (part.type == PType.cannon)
                {
                    part.skin = "cannon_cicada_charged";
                }
            }
        }
    }

    /// <summary>
    /// Only the attack comes with an aiming move. The buff decision stays in place and takes
    /// powerdrive from the cockpit and 2 shield from the missile bay.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(
            aiCounter++,
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                    intents = new()
                    {
                        new IntentAttack { damage = 2, key = "cannon" }
                    }
                },
            () =>
                new EnemyDecision
                {
                    intents = new()
                    {
                        new IntentStatus { status = Status.powerdrive, amount = 1, targetSelf = true, key = "cockpit" },
                        new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, key = "missiles" }
                    }
                }
        );
}
