/*
 * Defines a set of unreleased test-deck cards, each a Card subclass that overrides Name, GetData
 * and GetActions to try out one mechanic. The mechanics covered are statuses aimed at the enemy,
 * stacked card traits, ship and drone moves, delays, spawns, card offerings, repeated turn ends
 * and text rendering. GetData builds a card's cost, traits and description, and GetActions builds
 * the ordered list of actions run when it is played. Both usually switch on the upgrade field, so
 * upgrades A and B change cost, flags or amounts inside one class. Only FourthCardTest keeps state
 * between calls: OnDraw resets its counter, the other-card-played hook raises it, and GetData
 * reads it, with GetGoal giving the target all three must agree on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable

/// <summary>
/// Gates play on position in the turn: the card stays unplayable until enough other cards have been
/// played since it was drawn. Upgrade A lowers that goal to 3, and B raises it to 5 while also
/// raising the evade from 2 to 3.
/// </summary>
[CardMeta(deck = Deck.test, upgradesTo = [Upgrade.A, Upgrade.B], unreleased = true, dontLoc = true, rarity = Rarity.rare)]
public class FourthCardTest : Card
{
    /// <summary>
    /// Progress toward GetGoal. OnDraw sets it to 1 so the card counts itself as first, and each
    /// other card played adds one. An instance that has not yet been through OnDraw holds the int
    /// default of 0, which is below every goal.
    /// </summary>
    public int counter;

    public override string Name()
        => "Fourth Card Test";

    /// <summary>
    /// Reads counter on every call, so the text and the unplayable flag track the current count.
    /// The count appears in the description only while state.route is a Combat; outside combat the
    /// plain rule text is shown. Example for the base card: drawn (counter 1), two other cards
    /// played gives counter 3, and 3 &lt; 4 keeps it unplayable; after a third play the counter is
    /// 4 and the card becomes playable.
    /// </summary>
    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            description = upgrade switch
            {
                Upgrade.None => state.route is Combat ? "+2 evade. Must be played 4th. (currently <c=hurt>" + counter + "</c>)." : "+2 evade. Must be played 4th.",
                Upgrade.A => state.route is Combat ? "+2 evade. Must be played 3rd. (currently <c=hurt>" + counter + "</c>)." : "+2 evade. Must be played 3rd.",
                Upgrade.B => state.route is Combat ? "+3 evade. Must be played 5th. (currently <c=hurt>" + counter + "</c>)." : "+3 evade. Must be played 5th.",
            },
            unplayable = counter < GetGoal()
        };

    public override void OnDraw(State s, Combat c)
    {
        // Resets on every draw, so a copy drawn again in a later turn starts counting from 1
        // rather than keeping its earlier count.
        counter = 1;
    }

    /// <summary>
    /// The single source of the goal per upgrade, used both by GetData's playability check and by
    /// the clamp below. The switch has no fallback arm, so an upgrade other than None, A or B
    /// throws when this runs.
    /// </summary>
    private int GetGoal()
        => upgrade switch
        {
            Upgrade.None => 4,
            Upgrade.A => 3,
            Upgrade.B => 5,
        };

    public override void OnOtherCardPlayedWhileThisWasInHand(State s, Combat c, int handPosition)
    {
        // Clamping at the goal keeps the displayed count from passing the target. For example,
        // with goal 3 and counter 3, further plays leave it at 3, so once playable the card stays
        // playable until OnDraw resets it.
        counter = Math.Min(counter + 1, GetGoal());
    }

    /// <summary>
    /// Only B differs in effect, giving 3 evade instead of 2; None and A play the same 2 evade and
    /// differ only in the goal returned by GetGoal.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => [
                new AStatus
                {
                    targetPlayer = true,
                    statusAmount = 2,
                    status = Status.evade
                },
            ],
            Upgrade.A => [
                new AStatus
                {
                    targetPlayer = true,
                    statusAmount = 2,
                    status = Status.evade
                },
            ],
            Upgrade.B => [
                new AStatus
                {
                    targetPlayer = true,
                    statusAmount = 3,
                    status = Status.evade
                },
            ],
        };
}

/// <summary>
/// Applies five different statuses to the enemy in one play. The amounts run 1 through 5, so each
/// stack can be told apart in the enemy's status display.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class CardEnemyGetsStatuses : Card
{
    public override string Name()
        => "Status Time";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
            new AStatus
            {
                // targetPlayer is false on every entry, so each status goes to the enemy. The
                // entries run in list order, with heat first and lockdown last.
                targetPlayer = false,
                status = Status.heat,
                statusAmount = 1
            },
            new AStatus
            {
                targetPlayer = false,
                status = Status.corrode,
                statusAmount = 2
            },
            new AStatus
            {
                targetPlayer = false,
                status = Status.tempShield,
                statusAmount = 3
            },
            new AStatus
            {
                targetPlayer = false,
                status = Status.engineStall,
                statusAmount = 4
            },
            new AStatus
            {
                targetPlayer = false,
                status = Status.lockdown,
                statusAmount = 5
            }
        ];
}

/// <summary>
/// Sets every trait flag at once, together with cost 99 and unplayable. This tests how the card
/// face lays out a crowded set of trait badges next to a long action list.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestCrowdedCard : Card
{
    public override string Name()
        => "Crowded Card";

    public override CardData GetData(State state)
        => new()
        {
            cost = 99,
            temporary = true,
            exhaust = true,
            buoyant = true,
            recycle = true,
            retain = true,
            singleUse = true,
            infinite = true,
            unplayable = true
        };
    /// <summary>
    /// Uses the same five enemy statuses and amounts as CardEnemyGetsStatuses. The uneven
    /// indentation has no effect on the list or its order.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c)
        => [
            new AStatus {
            targetPlayer  = false,
            status = Status.heat,
            statusAmount = 1
            },
                        new AStatus {
                                    targetPlayer  = false,
                                    status = Status.corrode,
                                    statusAmount = 2
                        },
                                    new AStatus {
                                                targetPlayer  = false,
                                                status = Status.tempShield,
                                                statusAmount = 3
                                    },
                                                new AStatus {
                                                            targetPlayer  = false,
                                                            status = Status.engineStall,
                                                            statusAmount = 4
                                                },
                                                            new AStatus {
                                                                        targetPlayer  = false,
                                                                        status = Status.lockdown,
                                                                        statusAmount = 5
                                                            }
        ];
}

/// <summary>
/// Base and A set every trait, a large cost and a long mixed action list. B clears all of them,
/// costs 0 and has no actions, leaving a bare card to compare against.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class ZTestCrowdedCard2 : Card
{
    public override string Name()
        => "Really Really Crowded Card";

    // Each flag is the expression upgrade != Upgrade.B, so one expression turns the whole set on
    // for None and A and off for B. Cost is 99, 999 and 0 for None, A and B; any other upgrade
    // value throws in the cost switch.
    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 99,
                Upgrade.A => 999,
                Upgrade.B => 0,
            },
            exhaust = upgrade != Upgrade.B,
            temporary = upgrade != Upgrade.B,
            buoyant = upgrade != Upgrade.B,
            recycle = upgrade != Upgrade.B,
            retain = upgrade != Upgrade.B,
            singleUse = upgrade != Upgrade.B,
            infinite = upgrade != Upgrade.B,
            unplayable = upgrade != Upgrade.B,
            flippable = upgrade != Upgrade.B
        };
    // A repeats None with each number raised by one: heat 1→2, attack shardcost 1→2, temp shield
    // 3→4 at shardcost 5→6, engine stall 4→5, lockdown 5→6, and the asteroid offset -10→-11.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => [
                new AStatus
                {
                    // The AAttack that follows also carries heat, plus stun, piercing, weaken and
                    // a shard cost. One action therefore displays every attack modifier together,
                    // next to the plain heat status above it.
                    targetPlayer  = false,
                    status = Status.heat,
                    statusAmount = 1
                },
                new AAttack
                {
                targetPlayer  = false,
                status = Status.heat,
                statusAmount = 1,
                stunEnemy = true,
                piercing = true,
                shardcost = 1,
                weaken = true
                },
                                    new AStatus
                                    {
                                        targetPlayer  = false,
                                        status = Status.tempShield,
                                        statusAmount = 3,
                                        shardcost = 5
                                    },
                                                new AStatus {
                                                            targetPlayer  = false,
                                                            status = Status.engineStall,
                                                            statusAmount = 4
                                                },
                                                            new AStatus {
                                                                        targetPlayer  = false,
                                                                        status = Status.lockdown,
                                                                        statusAmount = 5
                                                            },
                                                                        new ASpawn{
                                                                        thing = new Asteroid{ bubbleShield = true},
                                                                        offset = -10
                                                                        }
            ],
            Upgrade.A => [
                new AStatus
                {
                    targetPlayer  = false,
                    status = Status.heat,
                    statusAmount = 2
                },
                new AAttack
                {
                targetPlayer  = false,
                status = Status.heat,
                statusAmount = 2,
                stunEnemy = true,
                piercing = true,
                shardcost = 2,
                weaken = true
                },
                                    new AStatus
                                    {
                                        targetPlayer  = false,
                                        status = Status.tempShield,
                                        statusAmount = 4,
                                        shardcost = 6
                                    },
                                                new AStatus {
                                                            targetPlayer  = false,
                                                            status = Status.engineStall,
                                                            statusAmount = 5
                                                },
                                                            new AStatus {
                                                                        targetPlayer  = false,
                                                                        status = Status.lockdown,
                                                                        statusAmount = 6
                                                            },
                                                                        new ASpawn{
                                                                        thing = new Asteroid{ bubbleShield = true},
                                                                        offset = -11
                                                                        }
            ],
            Upgrade.B => [],
        };
}

/// <summary>
/// All three upgrades play the same move of 2 followed by AFlipHand; only the cost changes, being 1
/// for None and B and 0 for A.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true, rarity = Rarity.common, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class RerollCardTestReplacement : Card
{
    public override string Name()
        => "Reroll Alt";
    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1,
            },
            art = Spr.cards_Desktop
        };

    // The three arms are identical, but the switch still has no fallback, so an upgrade outside
    // None, A and B throws here.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => [
                new AMove
                {
                    targetPlayer = true,
                    dir = 2
                },
                new AFlipHand()
            ],
            Upgrade.A => [
                new AMove
                {
                    targetPlayer = true,
                    dir = 2
                },
                new AFlipHand()
            ],
            Upgrade.B => [
                new AMove
                {
                    targetPlayer = true,
                    dir = 2
                },
                new AFlipHand()
            ],
        };
}

/// <summary>
/// extraGlossary adds the cardtrait.temporary entry to this card's tooltips, beside the traits that
/// GetData sets.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true, rarity = Rarity.rare, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B }, extraGlossary = new[] { "cardtrait.temporary" })]
public class FlashFirmware : Card
{
    public override string Name()
        => "Flash Firmware";

    // Every version retains. singleUse and exhaust are set as opposites per upgrade, so each
    // version carries exactly one of them: None and A are single use, and B exhausts. Cost is 1, 0
    // and 2 for None, A and B.
    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 2,
            },
            retain = true,
            singleUse = upgrade switch
            {
                Upgrade.None => true,
                Upgrade.A => true,
                Upgrade.B => false,
            },
            exhaust = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true,
            },
            art = Spr.cards_Desktop
        };
    
    // Only A adds a draw of 3 cards. It is listed before AFlashFirmware, so the draw comes first
    // in the action order; None and B play AFlashFirmware alone.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => [
                            new AFlashFirmware{}
            ],
            Upgrade.A => [
                new ADrawCard
                {
                    count = 3
                },
                            new AFlashFirmware{}
            ],
            Upgrade.B => [
                            new AFlashFirmware{}
            ],
        };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestDeleteACharacterCard : Card
{
    public override string Name()
        => "Delete Dizzy From Time";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            description = "delete the boy and get a free Drake for your trouble"
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

/// <summary>
/// Offers a choice of two cards drawn only from the peri deck, inside combat. The offer cannot be
/// skipped, every offered card is made temporary and discounted by 1, and overrideUpgradeChances is
/// false.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZExpensiveCardMaker : Card
{
    public override string Name()
        => "please. sir. my dollars";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
                new ACardOffering {
                    amount = 2,
                    limitDeck = Deck.peri,
                    makeAllCardsTemporary = true,
                    overrideUpgradeChances = false,
                    canSkip = false,
                    inCombat = true,
                    discount = 1
                },
        ];
}

/// <summary>
/// Mixes a disabled status between dummy actions to show how a card lays out and runs a greyed-out
/// entry. The order is corrode 2, a dummy with halfAction set, heat 1 flagged disabled, a plain
/// dummy, then temp shield 3.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestDisabledAction : Card
{
    public override string Name()
        => "The Heat Is Disabled";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
            new AStatus {
            targetPlayer  = false,
            status = Status.corrode,
            statusAmount = 2
            },
                        new ADummyAction {
                            halfAction = true
                        },
                        new AStatus {
                                    targetPlayer  = false,
                                    status = Status.heat,
                                    statusAmount = 1,
                                    disabled = true
                        },
                        new ADummyAction {
                        },
                                    new AStatus {
                                                targetPlayer  = false,
                                                status = Status.tempShield,
                                                statusAmount = 3
                                    }
        ];
}

/// <summary>
/// Applies shield 2, then two Set-mode entries with amount 0, first for the enemy and then for the
/// player. The Set entries come after the add, so they act on a value that has just been raised.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestStatusSet : Card
{
    public override string Name()
        => "The Shield Is Set";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
                        new AStatus {
                 // This entry leaves targetPlayer unset, so its target is whatever AStatus
                 // defaults to.
                 status = Status.shield,
                 statusAmount = 2
                        },
                        new AStatus {
                            targetPlayer  = false,
                            status = Status.shield,
                            statusAmount = 0,
                            mode = AStatusMode.Set
                        },
                        new AStatus {
                            targetPlayer  = true,
                            status = Status.shield,
                            statusAmount = 0,
                            mode = AStatusMode.Set
                        }
        ];
}

/// <summary>
/// A single AOverheat aimed at the player, on a card flagged infinite with cost 1.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZOverheatTest : Card
{
    public override string Name()
        => "dont play this";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            infinite = true
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
                new AOverheat {
                    targetPlayer = true
                }
        ];

}

/// <summary>
/// Moves the ship by 2 and then the drones by the same 2 with timer 0.0, so the two shifts can be
/// compared side by side in one play.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestShiftCard : Card
{
    public override string Name()
        => "do this look right";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
                new AMove
                {
                    targetPlayer = true,
                    dir = 2
                },
                new ADroneMove {
                    dir = 2,
                    timer = 0.0
                }
        ];

}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZSilverTest : Card
{
    public override string Name()
        => "do this look right";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            description = "À Â Æ Ç È É Ê Ë Î Ï Ô Ù Û Ü à â æ ç è é ê ë\n… … …\ntest of unbreakable\u00A0space"
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

/// <summary>
/// Moves the player and then the enemy by 1, then runs an ADelay with zero time and timer. It then
/// repeats both moves with isRandom set.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZMoveEnemyTest : Card
{
    public override string Name()
        => "lets move around, yahoo";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            infinite = true
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
                new AMove
                {
                    targetPlayer = true,
                    dir = 1
                },
                new AMove
                {
                    targetPlayer = false,
                    dir = 1
                },
        new ADelay
        {
            time = 0.0,
            timer = 0.0
        },
                new AMove
                {
                    targetPlayer = true,
                    dir = 1,
                    isRandom = true
                },
                new AMove
                {
                    targetPlayer = false,
                    dir = 1,
                    isRandom = true
                },
        ];
}

/// <summary>
/// Queues five AEndTurn actions in a row at cost 0, to see how repeated end-turn requests within
/// one play are handled.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestCardEndTurnFiveTimes : Card
{
    public override string Name()
        => "Pointless Overkill";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
                new AEndTurn(),
                new AEndTurn(),
                new AEndTurn(),
                new AEndTurn(),
                new AEndTurn()
        ];
}

/// <summary>
/// Spawns two DualDrone objects. None and A place them at offsets -1 and 1, while B places them at
/// 0 and 2 and makes the card flippable; A also gives the player 1 temp shield after the spawns.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true, rarity = Rarity.common, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class DualDroneCard : Card
{
    public override string Name()
        => "Dual Drone";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            flippable = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true,
            },
            artTint = "9944de"
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => [
                            new ASpawn{
                            thing = new DualDrone(),
                            offset = -1
                            },
                                        new ASpawn{
                                        thing = new DualDrone(),
                                        offset = 1
                                        },
            ],
            Upgrade.A => [
                            new ASpawn{
                            thing = new DualDrone(),
                            offset = -1
                            },
                                        new ASpawn{
                                        thing = new DualDrone(),
                                        offset = 1
                                        },
                                                    new AStatus {
                                                    targetPlayer = true,
                                                    status = Status.tempShield,
                                                    statusAmount = 1
                                                    }
            ],
            Upgrade.B => [
                            new ASpawn{
                            thing = new DualDrone(),
                            offset = 0
                            },
                                        new ASpawn{
                                        thing = new DualDrone(),
                                        offset = 2
                                        },
            ],
        };

}

/// <summary>
/// Plays a single AMirrorMatchChangeTarget at no cost; the description is the only text shown.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestMirrorMatchCard : Card
{
    public override string Name()
        => "mirror mirror";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            description = "mirror test time"
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
            new AMirrorMatchChangeTarget()
        ];
}

/// <summary>
/// Spawns two shaker missiles in one play. The first sits at offset 0 with targetPlayer left unset,
/// and the second at offset 1 with targetPlayer true, so both directions appear together.
/// </summary>
[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true, rarity = Rarity.rare)]
public class TestShakerMissileCard : Card
{
    public override string Name()
        => "shaker";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [
                        new ASpawn{
thing = new Missile{
            yAnimation = 0,
            missileType = MissileType.shaker
},
offset = 0
            },
                        new ASpawn{
thing = new Missile{
            yAnimation = 0,
            missileType = MissileType.shaker,
            targetPlayer = true
},
offset = 1
            }
        ];
}
