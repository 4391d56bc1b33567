/*
 * Defines a hub enemy with little hull and heavy shields that fights by launching drones.
 * OnCombatStart places starting drones in the columns beside its launchers, adding more of them
 * under harder enemies. PickNextIntent offers MoveSet two decisions, each of which turns a missile
 * bay toward the player and spawns drones from it. Under weird-with-it runs, GetModifier may add a
 * solar wind.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class DroneDropperZ1 : AI
{
    public int aiCounter = 0;

    public override string Name() => "LPD-77 \"MONARCH\" Drone Hub";

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "biped" };

        return new Ship
        {
            x = 7,
            hull = 4,
            hullMax = 4,
            shieldMaxBase = 8,
            ai = this,
            chassisUnder = "chassis_pod",
            parts = new List<Part>
            {
                new Part { type = PType.missiles, skin = "missiles_pod", key = "missiles1" },
                new Part { type = PType.cockpit, skin = "cockpit_pod", key = "cockpit" },
                new Part { type = PType.missiles, skin = "missiles_sandwich", key = "missiles2" },
                new Part { type = PType.wing, skin = "wing_pod", key = "wing", flip = true }
            }
        };
    }

    public override FightModifier? GetModifier(State s, Combat c)
    {
        // rngAi decides the outcome: 70 percent no modifier and 30 percent solar wind.
        if (s.GetWeirdWithIt())
        {
            return Mutil.Roll(s.rngAi.Next(), new()
            {
                (0.7, null),
                (0.3, new MSolarWind())
            });
        }
        return null;
    }

    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGDroneFactory();

        // Each drone is keyed in c.stuff by its own x. With the hull at x 7, columns 8, 9 and 10
        // line up with the cockpit, missiles2 and the wing.
        c.stuff.Add(8, new ShieldDrone { x = 8, targetPlayer = false });
        // Harder enemies add an attack drone aimed at the player and a second shield drone.
        if (s.GetHarderEnemies())
        {
            c.stuff.Add(9, new AttackDrone { x = 9, targetPlayer = true });
            c.stuff.Add(10, new ShieldDrone { x = 10, targetPlayer = false });
        }
    }

    /// <summary>
    /// Each decision moves so the named missile bay faces the player before spawning. The second
    /// also spawns from missiles1, adding a shield drone beside the upgraded attack drone.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(
            aiCounter++,
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "missiles2", forceToEndWithPartKey: true),
                    intents = new()
                    {
                        new IntentSpawn { key = "missiles2", thing = new AttackDrone { upgraded = true, targetPlayer = true } }
                    }
                },
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "missiles1", forceToEndWithPartKey: true),
                    intents = new()
                    {
                        new IntentSpawn { key = "missiles1", thing = new ShieldDrone { targetPlayer = false } },
                        new IntentSpawn { key = "missiles2", thing = new AttackDrone { upgraded = true, targetPlayer = true } }
                    }
                }
        );
}
