/// <summary>
/// A card deck: one per crew member, plus the colorless, trash, corrupted, enemy and test decks.
/// DB.decks holds each one's colour.
/// </summary>
public enum Deck
{
	dizzy,
	riggs,
	peri,
	goat,
	eunice,
	hacker,
	shard,
	colorless,
	trash,
	corrupted,
	jupiter,
	tooth,
	dracula,
	soggins,
	test
}
