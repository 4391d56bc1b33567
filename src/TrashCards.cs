/*
 * Defines fourteen junk cards: thirteen in the trash deck plus AbyssalVisions in the corrupted
 * deck, all with dontOffer set in CardMeta. Most return an empty action list, so their weight lies
 * in GetData's cost and traits such as exhaust, temporary, retain, singleUse or unplayable. The
 * rest act through actions or OnDraw: Miasma adds heat to the player when played, Toxic adds
 * corrode on draw and takes it back on play, OxygenLeak costs one energy on draw, and Safety
 * Override attacks on draw. Localized text comes from Loc.T calls given a key and English text.
 */
using System.Collections.Generic;

/// <summary>
/// Costs 1, does nothing when played, and is both exhaust and temporary. NonTempTrash below is the
/// same card without temporary.
/// </summary>
[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class ColorlessTrash : Card
{
    public override string Name()
        => "Trash";
    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            exhaust = true,
            temporary = true,
            art = Spr.cards_Trash
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class NonTempTrash : Card
{
    public override string Name()
        => "Debris";
    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            exhaust = true,
            art = Spr.cards_Trash
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

/// <summary>
/// Upgrades raise its cost from 0 to 1 (A) or 2 (B); every version is single use and has no
/// actions.
/// </summary>
[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.uncommon, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class TrashAnnoyance : Card
{
    public override string Name()
        => "Annoyance";
    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 0,
                Upgrade.A => 1,
                Upgrade.B => 2,
            },
            singleUse = true,
            art = Spr.cards_Trash
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class TrashFumes : Card
{
    public override string Name()
        => "Fumes";
    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            temporary = true,
            exhaust = true
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

/// <summary>
/// Reuses the fumes art with a tint. Unlike TrashFumes it has an action, adding heat to the player
/// when played.
/// </summary>
[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common, upgradesTo = new Upgrade[] { Upgrade.A })]
public class TrashMiasma : Card
{
    public override string Name()
        => "Miasma";
    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            temporary = true,
            exhaust = true,
            art = Spr.cards_TrashFumes,
            artTint = "f3506b"
        };

    // Uses a discard arm, so every upgrade other than A, including None, yields 1 heat, while A
    // yields 2; unlike the other switches here it cannot throw.
    private int HeatAmt()
        => upgrade switch
        {
            Upgrade.A => 2,
            _ => 1,
        };
    public override List<CardAction> GetActions(State s, Combat c)
        => [
            new AStatus
            {
                status = Status.heat,
                statusAmount = HeatAmt(),
                targetPlayer = true
            }
        ];
}

[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class TrashUnplayable : Card
{
    public override string Name()
        => "Comm Jam";
    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            temporary = true,
            unplayable = true,
            description = Loc.T("card.TrashUnplayable.desc", "Unplayable."),
            art = Spr.cards_Trash
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

/// <summary>
/// The unremovableAtShops flag carries the rule that the description states. Played, the card only
/// exhausts.
/// </summary>
[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class CorruptedCore : Card
{
    public override string Name()
        => "Corrupted Core";
    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            exhaust = true,
            unremovableAtShops = true,
            description = Loc.T("card.CorruptedCore.desc", "Cannot be permanently removed."),
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

[CardMeta(deck = Deck.corrupted, dontOffer = true, rarity = Rarity.common)]
public class AbyssalVisions : Card
{
    public override string Name()
        => "Abyssal Visions";
    public override CardData GetData(State state)
        => new()
        {
            cost = 2,
            exhaust = true,
            temporary = true,
            art = Spr.cards_AbyssalVisions
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

[CardMeta(deck = Deck.trash, dontOffer = true, extraGlossary = new string[]{"status.corrodeAlt"}, rarity = Rarity.common)]
public class Toxic : Card
{
    public override string Name()
        => "Toxic";
    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            exhaust = true,
            temporary = true,
            description = Loc.T("card.Toxic.desc", "<c=downside>+1 <c=status>corrode</c> on draw.</c> -1 <c=status>corrode</c> when played."),
            art = Spr.cards_Corrode,
            artTint = "559955"
        };

    // QueueImmediate puts the corrode gain ahead of pending actions, so it lands as the card is
    // drawn. A copy that is drawn and then played nets zero corrode.
    public override void OnDraw(State s, Combat c)
    {
        c.QueueImmediate(new AStatus
        {
            status = Status.corrode,
            statusAmount = 1,
            targetPlayer = true
        });
    }

    // omitFromTooltips keeps this -1 out of the action display, leaving the description to explain
    // it.
    public override List<CardAction> GetActions(State s, Combat c)
       => [
            new AStatus
            {
                status = Status.corrode,
                statusAmount = -1,
                targetPlayer = true,
                omitFromTooltips = true
            }
        ];
}


/// <summary>
/// Has no GetActions override, so play uses what the base Card returns; the card costs 3 and is
/// single use.
/// </summary>
[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.rare)]
public class GenesisCanister : Card
{
    public override string Name()
        => "Genesis Canister";
    public override CardData GetData(State state)
        => new()
        {
            cost = 3,
            singleUse = true,
            description = Loc.T("card.GenesisCanister.desc", "<c=textFaint>Seems like a wasteful amount of packaging, to be honest..."),
            art = Spr.cards_Trash
        };
}

[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class OxygenLeak : Card
{
    public override string Name()
        => "Oxygen Leak";
    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            exhaust = true,
            temporary = true,
            description = Loc.T("card.OxygenLeak.desc", "<c=downside>-1 <c=status>energy</c> on draw."),
        };

    /// <summary>
    /// Queues the energy loss immediately on draw, in the same way as Toxic's corrode. The class
    /// keeps the base GetActions.
    /// </summary>
    public override void OnDraw(State s, Combat c)
    {
        c.QueueImmediate(new AEnergy() { changeAmount = -1 });
    }
}

[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class Fear : Card
{
    public override string Name()
        => "Fear";
    public override CardData GetData(State state)
        => new()
        {
            cost = 2,
            temporary = true,
            retain = true,
            art = Spr.cards_Trash
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

/// <summary>
/// A lowers the cost from 1 to 0 and adds retain. The switches also handle B, giving cost 1 with
/// retain.
/// </summary>
[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common, upgradesTo = new Upgrade[] { Upgrade.A })]
public class TrashAnchor : Card
{
    public override string Name()
        => "Anchor";

    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1,
            },
            retain = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => true,
                Upgrade.B => true,
            },

            temporary = true,
            art = Spr.cards_Anchor,
            artOverlay = Spr.cards_Anchor_Overlay,
            description = Loc.T("card.TrashAnchor.desc", "<c=downside>Your ship cannot move if this card is in your hand.</c>"),
        };


    public override List<CardAction> GetActions(State s, Combat c)
        => [];
}

[CardMeta(deck = Deck.trash, dontOffer = true, rarity = Rarity.common)]
public class TrashAutoShoot : Card
{
    public override string Name()
        => "Safety Override";

    /// <summary>
    /// Both the description and OnDraw call GetDmg with base 1, so the damage shown and the damage
    /// queued come from the same calculation.
    /// </summary>
    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            temporary = true,
            unplayable = true,
            art = Spr.cards_Cannon,
            description = Loc.T("card.TrashAutoShoot.desc", "On draw, <c=downside>immediately</c> attack for {0} damage.", "<c=attack>" + GetDmg(state, 1) + "</c>"),
        };

    /// <summary>
    /// QueueImmediate puts the attack before the pending actions, as Toxic and OxygenLeak do.
    /// </summary>
    public override void OnDraw(State s, Combat c)
    {
        c.QueueImmediate(new AAttack()
        {
            targetPlayer = false,
            damage = GetDmg(s, 1)
        });
    }

    /// <summary>
    /// The card is unplayable with no actions, so its whole effect is the attack queued in OnDraw.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c)
        => [];

}
