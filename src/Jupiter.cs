/*
 * Four unreleased cards. OverflowingPowerAlt is a floppable shard card whose flip state picks its
 * effect: unflipped it gives one max shard and one shard, flipped one powerdrive for 4 shards. The
 * three Jupiter cards are temporary, retained and recycled, and they only spawn JupiterDrone
 * objects: one plain, a row of three, or one with a bubble shield.
 */
using System.Collections.Generic;
using FSPRO;

[CardMeta(
    deck = Deck.shard,
    rarity = Rarity.rare,
    upgradesTo = [Upgrade.A, Upgrade.B],
    dontLoc = true,
    unreleased = true
)]
public class OverflowingPowerAlt : Card
{
    public override string Name() => "Overflowing Power Alt";

    /// <summary>
    /// Upgrade A lowers the cost from 1 to 0, and B keeps cost 1 but recycles; flipping swaps
    /// between the surge and drain art.
    /// </summary>
    public override CardData GetData(State state) => new()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 0,
            Upgrade.B => 1
        },
        floppable = true,
        art = flipped ? Spr.cards_powersurge : Spr.cards_powerdrain,
        artTint = "ffffff",
        recycle = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => false,
            Upgrade.B => true
        }
    };

    /// <summary>
    /// All three upgrade arms build the same four actions, so upgrades differ only through GetData.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => [
            new AStatus() {
                // disabled follows flipped in opposite ways: unflipped, both shard gains run;
                // flipped, only the powerdrive runs, and only then does its shardcost add a
                // shard-cost tooltip.
                targetPlayer=true,
                status=Status.maxShard,
                statusAmount=1,
                disabled=flipped
            },
            new AStatus() {
                targetPlayer=true,
                status=Status.shard,
                statusAmount=1,
                disabled=flipped
            },
            new ADummyAction(),
            new AStatus() {
                targetPlayer=true,
                status=Status.powerdrive,
                statusAmount=1,
                disabled=!flipped,
                shardcost=4
            }
        ],
        Upgrade.A => [ //This is A
            new AStatus() {
                // Same actions as the None arm.
                targetPlayer=true,
                status=Status.maxShard,
                statusAmount=1,
                disabled=flipped
            },
            new AStatus() {
                targetPlayer=true,
                status=Status.shard,
                statusAmount=1,
                disabled=flipped
            },
            new ADummyAction(),
            new AStatus() {
                targetPlayer=true,
                status=Status.powerdrive,
                statusAmount=1,
                disabled=!flipped,
                shardcost=4
            }
        ],
        Upgrade.B => [ //This is B
            new AStatus() {
                // Same actions as the None arm.
                targetPlayer=true,
                status=Status.maxShard,
                statusAmount=1,
                disabled=flipped
            },
            new AStatus() {
                targetPlayer=true,
                status=Status.shard,
                statusAmount=1,
                disabled=flipped
            },
            new ADummyAction(),
            new AStatus() {
                targetPlayer=true,
                status=Status.powerdrive,
                statusAmount=1,
                disabled=!flipped,
                shardcost=4
            }
        ]
    };
}

/// <summary>
/// The cheapest summon, at cost 0 for a single drone.
/// </summary>
[CardMeta(deck = Deck.jupiter, rarity = Rarity.uncommon, unreleased = true, dontOffer = true)]
public class JupiterSuperCannonSummon : Card
{
    public override string Name() => "Jupiter Eclipse";

    public override CardData GetData(State state) => new()
    {
        cost = 0,
        temporary = true,
        retain = true,
        recycle = true,
        art = (Spr?)Spr.cards_goat
    };

    public override List<CardAction> GetActions(State s, Combat c) =>
        [
            new ASpawn
            {
                thing = new JupiterDrone()
            }
        ];
}

[CardMeta(deck = Deck.jupiter, rarity = Rarity.uncommon, dontOffer = true, unreleased = true, dontLoc = true)]
public class JupiterSuperCannonSummonV3 : Card
{
    public override string Name() => "Jupiter Widemode";

    public override CardData GetData(State state) => new()
    {
        cost = 2,
        temporary = true,
        retain = true,
        recycle = true,
        art = (Spr?)Spr.cards_goat
    };

    public override List<CardAction> GetActions(State s, Combat c) =>
        [
            new ASpawn
            {
                // Three spawns, with offsets -1, none and 1, run in that order for cost 2.
                thing = new JupiterDrone(),
                offset = -1,
            },
            new ASpawn
            {
                thing = new JupiterDrone()
            },
            new ASpawn
            {
                thing = new JupiterDrone(),
                offset = 1
            }
        ];
}

[CardMeta(deck = Deck.jupiter, rarity = Rarity.uncommon, dontOffer = true, unreleased = true, dontLoc = true)]
public class JupiterSuperCannonSummonV4 : Card
{
    public override string Name() => "Jupiter Bubble";

    public override CardData GetData(State state) => new()
    {
        cost = 1,
        temporary = true,
        retain = true,
        recycle = true,
        art = (Spr?)Spr.cards_goat
    };

    public override List<CardAction> GetActions(State s, Combat c) =>
        [
            new ASpawn
            {
                // Same single spawn as the Eclipse card, but the drone has bubbleShield set, at
                // cost 1.
                thing = new JupiterDrone() { bubbleShield = true }
            }
        ];
}
