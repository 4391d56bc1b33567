/*
 * Defines a twin-launcher enemy that keeps a DualDrone parked in front of each of its two missile
 * bays. OnCombatStart places the first pair. On each turn, PickNextIntent checks whether each
 * launcher's column is occupied. If one or both columns are empty under the conditions below, or
 * on the first turn, it stays put, respawns the missing drones and fires a small shot whose damage
 * grows with the drones still in place. Otherwise it aims its cannon for a bigger shot and buffs
 * itself from both cockpits. xOffset, chosen when the ship is built, ties the starting drone
 * columns to the ship's position.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class DualDroneBaddie : AI
{
    /// <summary>
    /// xOffset is the random shift of the hull, kept so OnCombatStart can place drones at the
    /// matching columns.
    /// </summary>
    public int aiCounter = 0, xOffset = 0;

    public override string Name() => "CST-7 \"Minesweeper\"";

    public override Ship BuildShipForSelf(State s)
    {
        // For a non-negative roll this gives -2 to 2, which puts the ship between x 4 and x 8.
        xOffset = Mutil.NextRandInt() % 5 - 2;
        // Harder enemies armor the two missile bays and set hull and shields to 9 instead of 10,
        // since shieldMaxBase follows hullMax.
        var pDamMod = s.GetHarderEnemies() ? PDamMod.armor : PDamMod.none;
        var hullMax = s.GetHarderEnemies() ? 9 : 10;

        character = new Character { type = "dual" };
        return new Ship
        {
            x = 6 + xOffset,
            hull = hullMax,
            hullMax = hullMax,
            shieldMaxBase = hullMax,
            ai = this,
            chassisUnder = "chassis_dualDropper",
            parts = new List<Part>
            {
                new Part { type = PType.missiles, skin = "missiles_dualDropper", key = "missiles1", damageModifier = pDamMod },
                new Part { type = PType.empty, skin = "scaffolding_dualDropper", key = "empty1", flip = true },
                new Part { type = PType.cockpit, skin = "cockpit_dualDropper", key = "cockpit1", damageModifier = PDamMod.weak },
                new Part { type = PType.cannon, skin = "cannon_dualDropper", key = "cannon1" },
                new Part { type = PType.cockpit, skin = "cockpit_dualDropper", key = "cockpit2", damageModifier = PDamMod.weak, flip = true },
                new Part { type = PType.empty, skin = "scaffolding_dualDropper", key = "empty2", flip = true },
                new Part { type = PType.missiles, skin = "missiles_dualDropper", key = "missiles2", damageModifier = pDamMod, flip = true },
            }
        };
    }

    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGDualDropper();
        // Columns 6 and 12 line up with missiles1 and missiles2, sitting at offsets 0 and 6 from x
        // 6 + xOffset.
        c.stuff.Add(6 + xOffset, new DualDrone { x = 6 + xOffset, targetPlayer = false });
        c.stuff.Add(12 + xOffset, new DualDrone { x = 12 + xOffset, targetPlayer = false });
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        bool firstTurn = false;
        // Respawn mode is forced on turn 0 and can also be entered through the checks below.
        if (c.turn == 0)
            firstTurn = true;

        // Count the number of DualDrones on the field
        int drones = 0;
        foreach (var item in c.stuff.Values)
        {
            if (item is DualDrone)
            {
                drones++;
            }
        }

        bool lActive = false;
        bool rActive = false;
        // A launcher counts as active when c.stuff holds anything at its world column, not only a
        // DualDrone.
        int? leftMissile = c.otherShip.GetWorldXOfPart("missiles1");
        int? rightMissile = c.otherShip.GetWorldXOfPart("missiles2");
        if (leftMissile != null && c.stuff.ContainsKey((int)leftMissile)) lActive = true;
        if (rightMissile != null && c.stuff.ContainsKey((int)rightMissile)) rActive = true;

        if (!lActive && !rActive)
        {
            firstTurn = true;
        }
        
        // When exactly one launcher is covered, respawning happens only while the field holds at
        // most 2 DualDrones under harder enemies, or at most 5 otherwise; with more, the ship
        // attacks instead.
        int hardThreshold = s.GetHarderEnemies() ? 2 : 5;
        // if a missile launcher has lost its drone but not both
        if (lActive != rActive && drones <= hardThreshold)
        {
            firstTurn = true;
        }

        if (firstTurn)
        {
            var spawnSet = new List<Intent>();
            // Damage starts at 1 and gains 1 per covered launcher. Example: left covered and right
            // empty spawns from missiles2 and shoots for 2; both empty spawns two drones and
            // shoots for 1.
            int damage = 1;
            if (!lActive)
            {
                spawnSet.Add(new IntentSpawn { key = "missiles1", thing = new DualDrone() });
            }
            else
            {
                damage += 1;
            }
            if (!rActive)
            {
                spawnSet.Add(new IntentSpawn { key = "missiles2", thing = new DualDrone() });
            }
            else
            {
                damage += 1;
            }

            // Always do 2 damage on the first turn
            if (c.turn == 0) damage = 2;
            // On turn 0 both launchers are usually still covered from OnCombatStart, so no drone
            // spawns and the computed 3 is replaced by 2.
            spawnSet.Add(new IntentAttack { damage = damage, key = "cannon1", dialogueTag = "notEnoughDuals" });

            // No move is given, so the ship keeps its place under its drones while respawning.
            return MoveSet(
                aiCounter++,
                () =>
                    new EnemyDecision()
                    {
                        actions = null,
                        intents = spawnSet
                    }
            );
        }

        return MoveSet(
            aiCounter++,
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon1", forceToEndWithPartKey: true, nextTickMoveDumb: true),
                    intents = new()
                    {
                        new IntentAttack
                        {
                            // Attack mode aims cannon1 and fires 3 under harder enemies or 2
                            // otherwise. It also adds temporary shield and temporary payback from
                            // the two cockpits.
                            damage = s.GetHarderEnemies() ? 3 : 2,
                            key = "cannon1",
                            dialogueTag = "tooManyDuals"
                        },
                        new IntentStatus
                        {
                            status = Status.tempShield,
                            amount = 1,
                            targetSelf = true,
                            key = "cockpit1"
                        },
                        new IntentStatus
                        {
                            status = Status.tempPayback,
                            amount = 1,
                            targetSelf = true,
                            key = "cockpit2"
                        }
                    }
                }
        );
    }
}
