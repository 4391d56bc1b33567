/*
 * Holds the static data for statuses: which "missing" status goes with each deck, the tooltips
 * that explain a status and amount, and the sound played when a status rises or falls.
 */
using System.Collections.Generic;
using FMOD;
using FSPRO;

public static class StatusMeta
{
	/// <summary>
	/// Each of the eight decks maps to its own missing status; colorless maps to missingCat.
	/// </summary>
	public static Dictionary<Deck, Status> deckToMissingStatus = new Dictionary<Deck, Status>
	{
		{
			Deck.dizzy,
			Status.missingDizzy
		},
		{
			Deck.riggs,
			Status.missingRiggs
		},
		{
			Deck.peri,
			Status.missingPeri
		},
		{
			Deck.goat,
			Status.missingIsaac
		},
		{
			Deck.eunice,
			Status.missingDrake
		},
		{
			Deck.hacker,
			Status.missingMax
		},
		{
			Deck.shard,
			Status.missingBooks
		},
		{
			Deck.colorless,
			Status.missingCat
		}
	};

	public static List<Tooltip> GetTooltips(Status status, int amt)
	{
		// The first tooltip is always the status glossary entry, with the amount shown in a
		// boldPink colour tag; only the three statuses below add one more.
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary("status." + status.Key(), "<c=boldPink>" + amt + "</c>")
		};
		switch (status)
		{
		case Status.endlessMagazine:
			tooltips.Add(new TTCard
			{
				card = new ChipShot()
			});
			break;
		case Status.stunCharge:
			tooltips.Add(new TTGlossary("action.stun"));
			break;
		case Status.bubbleJuice:
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
			break;
		}
		return tooltips;
	}

	public static GUID GetSound(Status status, bool isIncrease)
	{
		switch (status)
		{
		case Status.shield:
			if (!isIncrease)
			{
				return Event.Status_ShieldDown;
			}
			return Event.Status_ShieldUp;
		case Status.evade:
			if (!isIncrease)
			{
				return Event.Status_EvadeDown;
			}
			return Event.Status_EvadeUp;
		case Status.tempShield:
			if (!isIncrease)
			{
				return Event.Status_TempshieldDown;
			}
			return Event.Status_TempshieldUp;
		case Status.corrode:
			return Event.Status_CorrodeApply;
		default:
			// XOR picks PowerUp for a rise in a good status or a fall in a bad one. Example: a bad
			// status falling gives false ^ true = true, so PowerUp.
			if (isIncrease ^ !DB.statuses[status].isGood)
			{
				return Event.Status_PowerUp;
			}
			return Event.Status_PowerDown;
		}
	}
}
