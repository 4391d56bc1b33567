// THIS IS THE VERY FIRST ENEMY

using System.Collections.Generic;
using System.Linq;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class LightFighterFirstEnemyEver : AI
{
    /// <summary>
    /// Counts decisions. Values 0 and 1 select the two scripted opening turns, and from 2 on the
    /// counter is fed to MoveSet.
    /// </summary>
    public int aiCounter = 0;

    public override string Name() => "CCD-19 \"CICADA\" Drone";

    /// <summary>
    /// Sets up a fixed start whatever the run held before: a set ten-card deck, no artifacts, and
    /// one artifact choice that cannot be skipped.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        // Overwrite deck stuff
        s.deck = new List<Card>
        {
            new BasicShieldColorless(),
            new CannonColorless(),
            new MultiShot(),
            new CannonColorless(),
            new BlockParty(),
            new BlockShot(),
            new DodgeColorless(),
            new DrawCannon(),
            new Scramble(),
            new Lunge()
        };
        // The list is reversed in place, so Lunge becomes the first element and
        // BasicShieldColorless the last.
        s.deck.Reverse();

        s.artifacts.Clear();

        // Offer an artifact from the shield prep pool
        s.rewardsQueue.Queue(new AArtifactOffering()
        {
            amount = 1,
            limitPools = new() { ArtifactPool.ShieldPrepPool },
            canSkip = false
        });
    }

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "scrap" };
        // Parts carry no keys, so every intent below names its column with fromX; index 1 is the
        // cannon.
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
                new Part { type = PType.wing, skin = "wing_cicada" },
                new Part { type = PType.cannon, skin = "cannon_cicada" },
                new Part { type = PType.cockpit, skin = "cockpit_cicada" },
                new Part { type = PType.missiles },
                new Part { type = PType.wing, skin = "wing_cicada", flip = true }
            }
        };
    }

    public override void Update(G g, State s, Combat c, Ship ownShip)
    {
        if (ownShip.Get(Status.powerdrive) > 0)
        {
            // Any cannon-type part gets the charged skin while powerdrive is above zero.
            foreach (var part in ownShip.parts.Where(p => p.type == PType.cannon))
            {
                part.skin = "cannon_cicada_charged";
            }
        }
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        if (aiCounter == 0)
        {
            aiCounter++;
            // Opening turn: move by the gap between the two x positions and fire 1 from column 1.
            // Example: with the player at x 5 and this ship at 7, dir is -2.
            return new EnemyDecision()
            {
                actions = new() { new AMove() { dir = s.ship.x - ownShip.x, targetPlayer = false } },
                intents = new() { new IntentAttack { damage = 1, fromX = 1 } }
            };
        }

        if (aiCounter == 1)
        {
            aiCounter++;
            // The second turn moves by one less than the gap, one column off from where the first
            // turn's move would land, then fires a 5-damage shot from the cannon column.
            return new EnemyDecision()
            {
                actions = new() { new AMove() { dir = s.ship.x - ownShip.x - 1, targetPlayer = false } },
                intents = new() { new IntentAttack { damage = 5, fromX = 1 } }
            };
        }

        // From the third decision on, MoveSet receives 2, 3 and so on, with an attack-or-move
        // builder and a buff builder. The buff builder places powerdrive two columns left of the
        // status origin and shield at the origin itself.
        return MoveSet(
            aiCounter++,
            () =>
            {
                // When the player's hull is at most 1 plus this ship's powerdrive, the decision
                // drops its attack and only moves. Example: powerdrive 1 and player hull 2 gives
                // no attack.
                bool missedYou = s.ship.hull <= 1 + ownShip.Get(Status.powerdrive);

                return new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, false, null, false, true, false),
                    intents = missedYou ? new() : new() { new IntentAttack { damage = 1, fromX = 1 } }
                };
            },
            () =>
                new EnemyDecision
                {
                    intents = new()
                    {
                        new IntentStatus { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = ownShip.GetStatusOrigin() - 2 },
                        new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, fromX = ownShip.GetStatusOrigin() }
                    }
                }
            );
    }
}
