/*
 * Defines a map-three enemy flying a seven-part fish ship with 24 hull and no shields, and sets an
 * underwater backdrop at combat start. Each turn it picks one of two decisions through MoveSet,
 * indexed by a counter that grows by one per pick. Both decisions carry the same pair of 3-damage
 * attacks keyed to empty1 and empty2, and each attack puts a Fear card into the player's hand on
 * hit. They differ only in which of those two parts the ship moves to aim at the player.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapThree))]
public class UnderwaterGuy : AI
{
    /// <summary>
    /// Counts the intents picked so far. It is passed to MoveSet before it is incremented, so the
    /// first pick uses 0.
    /// </summary>
    public int aiCounter;

    public override string Name() => "Aquatic Lifeform";


    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGUnderwater();
    }

    public override Ship BuildShipForSelf(State s)
    {
        // Building a ship also assigns the inherited character field, every time this method is
        // called.
        character = new() { type = "fish" };
        return new Ship
        {
            x = 6,
            hull = 24,
            hullMax = 24,
            shieldMaxBase = 0,
            ai = this,
            chassisUnder = "chassis_fish",
            parts = new List<Part>
            {
                new Part
                {
                    // Parts run left to right. The right half repeats the left with flip set, so
                    // empty1 sits at index 1 and empty2 at index 5, four columns apart.
                    type = PType.wing,
                    skin = "wing_fish",
                    key = "wing1"
                },
                new Part()
                {
                    type = PType.empty,
                    skin = "scaffolding_ancient",
                    key = "empty1"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_fish",
                    key = "cannon1"
                },
                new Part
                {
                    type = PType.cockpit,
                    skin = "cockpit_fish",
                    key = "cockpit"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_fish",
                    key = "cannon2",
                    flip = true
                },
                new Part
                {
                    type = PType.empty,
                    skin = "scaffolding_ancient",
                    key = "empty2",
                    flip = true
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_fish",
                    key = "wing2",
                    flip = true
                },
            }
        };
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // MoveToAimAt is given empty1 here and empty2 in the second decision. The intents are
        // identical in both.
        return MoveSet(aiCounter++,
        () => new EnemyDecision
        {
            actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "empty1"),
            intents = new List<Intent>
            {
                new IntentAttack()
                {
                    damage = 3,
                    key = "empty1",
                    cardOnHit = new Fear(),
                    destination = CardDestination.Hand
                },
                new IntentAttack()
                {
                    damage = 3,
                    key = "empty2",
                    cardOnHit = new Fear(),
                    destination = CardDestination.Hand
                }
            }
        },
        () => new EnemyDecision
        {
            actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "empty2"),
            intents = new List<Intent>
            {
                new IntentAttack()
                {
                    damage = 3,
                    key = "empty1",
                    cardOnHit = new Fear(),
                    destination = CardDestination.Hand
                },
                new IntentAttack()
                {
                    damage = 3,
                    key = "empty2",
                    cardOnHit = new Fear(),
                    destination = CardDestination.Hand
                }
            }
        });
    }
}
