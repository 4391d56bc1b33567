/// <summary>
/// A deck's look (DB.decks): the colour of its cards and of its crew member's name.
/// </summary>
public class DeckDef
{
	/// <summary>
	/// Each deck's single colour, given to the Color constructor as a six-digit hex string with no
	/// leading '#'.
	/// </summary>
	public Color color;

	/// <summary>
	/// Builds a new table with one entry for each of the fifteen Deck values. DB.decks holds the
	/// table made when DB is first used. A Deck value added to the enum without a line here would
	/// have no entry in DB.decks.
	/// </summary>
	public static Dictionary<Deck, DeckDef> MakeAll()
	{
		return new Dictionary<Deck, DeckDef>
		{
			{ Deck.dizzy, new DeckDef { color = new Color("6d9bff") } },
			{ Deck.riggs, new DeckDef { color = new Color("ffcf4a") } },
			{ Deck.peri, new DeckDef { color = new Color("ff7eb6") } },
			{ Deck.goat, new DeckDef { color = new Color("7bff8a") } },
			{ Deck.eunice, new DeckDef { color = new Color("ff5a4a") } },
			{ Deck.hacker, new DeckDef { color = new Color("c47bff") } },
			{ Deck.shard, new DeckDef { color = new Color("a0e0ff") } },
			{ Deck.colorless, new DeckDef { color = new Color("b0b0c0") } },
			{ Deck.trash, new DeckDef { color = new Color("8a7a60") } },
			{ Deck.corrupted, new DeckDef { color = new Color("a03060") } },
			{ Deck.jupiter, new DeckDef { color = new Color("ffa040") } },
			{ Deck.tooth, new DeckDef { color = new Color("e0e0a0") } },
			{ Deck.dracula, new DeckDef { color = new Color("c01030") } },
			{ Deck.soggins, new DeckDef { color = new Color("60c0a0") } },
			{ Deck.test, new DeckDef { color = new Color("ffffff") } }
		};
	}
}
