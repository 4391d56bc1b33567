/// <summary>
/// Trash an enemy slips into the discard pile: drawn, it jolts the ship 1 space in a random
/// direction. Playing it for 1 energy gets rid of it for the fight.
/// </summary>
[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class EngineMisfireCard : Card
{
	public override string Name() => "Engine Misfire";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		temporary = true,
		exhaust = true,
		art = Spr.cards_Trash,
		description = Loc.T("card.EngineMisfireCard.desc", "<c=downside>On draw, your ship moves 1 space in a random direction.</c>")
	};

	public override void OnDraw(State s, Combat c)
	{
		c.QueueImmediate(new AMove { dir = 1, isRandom = true, targetPlayer = true });
	}
}
