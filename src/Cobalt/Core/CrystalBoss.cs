/*
 * Builds a boss from a row of twelve cannon parts and, each turn, spreads a growing number of
 * damage points over its solid crystals while sliding sideways after the player. BuildShipForSelf
 * creates the parts and fills crystalKeyAttacks with the keys of the solid ones. PickNextIntent
 * then resets and refills those counts on every call, and each nonzero count becomes one attack.
 * OnCombatStart sets how far the player may stick out past either end before the boss moves.
 * moveCounter and moveBoost make that chase wider as the fight goes on.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class CrystalBoss : AI
{
    /// <summary>
    /// Damage points spread per turn. It is post-incremented on each PickNextIntent, and the loop
    /// reads the raised field, so with the starting 3 the first turn spreads 4 points.
    /// </summary>
    public int aiCounter = 3;
    /// <summary>
    /// Largest overhang, in columns, the player may have past either end before the boss moves.
    /// OnCombatStart sets it to 2 under harder bosses and 3 otherwise.
    /// </summary>
    public int maxOverhangBeforeCrystalGivesChase = 2;
    public int moveCounter = 0;
    /// <summary>
    /// Extra columns added to each chase move. It grows by one on every fifth PickNextIntent call,
    /// up to 12.
    /// </summary>
    public int moveBoost = 0;
    /// <summary>
    /// Maps each solid crystal part key to the damage its attack gets this turn. Only keys
    /// containing crystalSolid are ever added.
    /// </summary>
    public Dictionary<string, int> crystalKeyAttacks = new();

    public override string Name() => "Crystalline Entity";
    public override Song? GetSong(State s) => Song.Boss;

    public override void OnCombatStart(State s, Combat c)
    {
        maxOverhangBeforeCrystalGivesChase = s.GetHarderBosses() ? 2 : 3;
        c.bg = new BGCrystalNebula();
    }

    public override Ship BuildShipForSelf(State s)
    {
        // Harder bosses get 34 hull instead of 30, and no base shields either way.
        int hullMax = s.GetHarderBosses() ? 34 : 30;
        character = new Character { type = "crystal" };

        var ship = new Ship
        {
            x = 4,
            hull = hullMax,
            hullMax = hullMax,
            shieldMaxBase = 0,
            chassisUnder = "chassis_crystal",
            ai = this,
            parts = Enumerable.Range(0, 12).Select(i => new Part
            {
                type = PType.cannon,
                skin = $"crystal_{(Mutil.NextRandInt() % 4)}",
                flip = Mutil.NextRand() < 0.5,
                offset = new Vec(0f, Mutil.NextRandInt() % 5),
                key = $"crystalSolid{i}"
            }).ToList()
        };

        if (s.GetHarderBosses())
        {
            // Under harder bosses, three distinct positions from 1 to 10 become empty parts. The
            // two end parts always stay solid cannons, and 9 solid parts remain.
            List<int> indices = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }.Shuffle().Take(3).ToList();
            for (int i = 0; i < 3; i++)
            {
                ship.parts[indices[i]] = new Part
                {
                    type = PType.empty,
                    skin = $"empty_crystal_{(Mutil.NextRandInt() % 5) + 1}",
                    flip = Mutil.NextRand() < 0.5,
                    key = $"crystalEmpty{i}"
                };
            }
        }

        // Populate crystalKeyAttacks with only solid parts
        crystalKeyAttacks.Clear();
        // The dictionary is cleared first so Add cannot throw on keys already present if the ship
        // is built again on this instance. Empty parts carry crystalEmpty keys and are left out.
        foreach (var part in ship.parts)
        {
            if (part.key != null && part.key.Contains("crystalSolid"))
            {
                crystalKeyAttacks.Add(part.key, 0);
            }
        }
        
        return ship;
    }

    /// <summary>
    /// Returns how far the player ship reaches past this ship. It is negative when only the
    /// player's left end lies further left, positive when only its right end lies further right,
    /// and 0 when neither or both do. Example: own x 4 with 12 parts ends at 16; a player at x 1
    /// with 5 parts gives under -3 and over 0, so the result is -3.
    /// </summary>
    public int GetOverhang(State s, Combat c, Ship ownShip)
    {
        int under = Math.Min(s.ship.x - ownShip.x, 0);
        int over = Math.Max(
            s.ship.x + s.ship.parts.Count() - (ownShip.x + ownShip.parts.Count()),
        0);
        if (under < 0 && over == 0)
            return under;
        if (under == 0 && over > 0)
            return over;
        return 0;
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        if (s.GetHarderBosses())
        {
            // Under harder bosses this is queued immediately on every call, aimed at its own ship,
            // before the decision is built.
            c.QueueImmediate(new AShuffleShip { targetPlayer = false });
        }

        moveCounter++;
        // Every fifth call resets the counter and raises moveBoost, so after ten calls each chase
        // move covers 3 columns.
        if (moveCounter == 5)
        {
            moveCounter = 0;
            if (moveBoost < 12)
            {
                moveBoost++;
            }
        }
        
        return MoveSet(
            aiCounter++,
            () =>
            {
                foreach (var kvp in crystalKeyAttacks)
                {
                    crystalKeyAttacks[kvp.Key] = 0;
                }

                // Each point goes to a key chosen by rngAi, so one crystal can collect several
                // points and fire one bigger attack.
                for (int i = 0; i < aiCounter; i++)
                {
                    var randomEntry = crystalKeyAttacks.ElementAt(s.rngAi.NextInt() % crystalKeyAttacks.Count);
                    string key = randomEntry.Key;
                    crystalKeyAttacks[key]++;
                }

                List<Intent> intents = new();
                // Keys left at zero produce no attack. Damage equals the points a key collected,
                // and every attack is marked fast.
                foreach (var kvp in crystalKeyAttacks)
                {
                    if (kvp.Value != 0)
                    {
                        intents.Add(new IntentAttack
                        {
                            damage = kvp.Value,
                            key = kvp.Key,
                            fast = true
                        });
                    }
                }

                int moveDir = 0;
                int overhang = GetOverhang(s, c, ownShip);

                // Example with a limit of 2: an overhang of -3 gives a move of -1 - moveBoost. An
                // overhang of 2 or -2 leaves moveDir at 0, so the boss stays put.
                if (overhang < (maxOverhangBeforeCrystalGivesChase * -1))
                {
                    moveDir = -1;
                    moveDir -= moveBoost;
                }
                if (overhang > maxOverhangBeforeCrystalGivesChase)
                {
                    moveDir = 1;
                    moveDir += moveBoost;
                }

                return new EnemyDecision
                {
                    actions = AIHelpers.Move(moveDir),
                    intents = intents
                };
            }
        );
    }
}
