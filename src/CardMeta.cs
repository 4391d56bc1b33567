/// <summary>
/// What a card class is, read by reflection into DB.cardMetas: its deck, rarity and upgrade paths,
/// and whether rewards may offer it.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class CardMeta : Attribute
{
	public Deck deck = Deck.colorless;

	public Rarity rarity = Rarity.common;

	public Upgrade[] upgradesTo = [];

	/// <summary>
	/// The name and text are written in the class; no locale keys.
	/// </summary>
	public bool dontLoc;

	public bool unreleased;

	public bool dontOffer;

	public string[] extraGlossary = [];

	/// <summary>
	/// The card class's name, set when DB reads the metas.
	/// </summary>
	public string key = "";
}
