/// <summary>
/// A card as it stands now: cost, traits and the look of its face.
/// </summary>
public struct CardData
{
	public int cost;

	/// <summary>
	/// Played, it leaves the fight (exhaust pile) instead of the discard pile.
	/// </summary>
	public bool exhaust;

	/// <summary>
	/// Stays in hand at the end of the turn.
	/// </summary>
	public bool retain;

	/// <summary>
	/// Played, it goes back into the draw pile instead of the discard pile.
	/// </summary>
	public bool recycle;

	/// <summary>
	/// Leaves the deck when the fight ends.
	/// </summary>
	public bool temporary;

	/// <summary>
	/// Played, it is removed from the deck for good.
	/// </summary>
	public bool singleUse;

	/// <summary>
	/// Played, it stays in hand.
	/// </summary>
	public bool infinite;

	public bool unplayable;

	/// <summary>
	/// Discarded at the end of the turn, it goes on top of the draw pile.
	/// </summary>
	public bool buoyant;

	/// <summary>
	/// May be flipped: its moves go the other way.
	/// </summary>
	public bool flippable;

	/// <summary>
	/// May be flopped: the other half of its actions run.
	/// </summary>
	public bool floppable;

	public bool unremovableAtShops;

	public string? description;

	public Spr? art;

	public string? artTint;

	public Spr? artOverlay;
}
