/*
 * Defines a playable card whose cost and retain flag depend on its upgrade level, and which queues
 * one drone-turn action with ignoreEnemyTurn set.
 */
using System.Collections.Generic;

[CardMeta(
    deck = Deck.goat,
    rarity = Rarity.uncommon,
    upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B }
)]
public class DroneTurnCard : Card
{
    public override string Name()
    {
        return "Radio Control";
    }

    // Upgrade A lowers the cost from 1 to 0, while upgrade B keeps cost 1 but adds retain.
    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = (upgrade switch {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1
            }),
            retain = (upgrade switch {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true
            }),
            description = Loc.T("action.droneTurn.desc")
        };
    }

    // Builds a new single-action list on each call.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return new List<CardAction>()
        {
            new ADroneTurn()
            {
                ignoreEnemyTurn = true
            }
        };
    }
}
