/// <summary>
/// Where a card given during a fight goes: the draw pile (the deck), the hand, or the discard.
/// </summary>
public enum CardDestination
{
	Deck,
	Hand,
	Discard
}
