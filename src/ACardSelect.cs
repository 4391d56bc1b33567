/// <summary>
/// Lets the player pick a card (from the source, passing the filters) and runs browseAction on it.
/// </summary>
public class ACardSelect : CardAction
{
	public CardAction? browseAction;

	public CardBrowse.Source browseSource = CardBrowse.Source.Deck;

	public bool allowCancel;

	/// <summary>
	/// Only cards with this upgrade.
	/// </summary>
	public Upgrade? filterUpgrade;

	/// <summary>
	/// Only cards that have this upgrade path.
	/// </summary>
	public Upgrade? filterAvailableUpgrade;

	public List<Rarity>? filterOutTheseRarities;

	/// <summary>
	/// Leaves out cards that cannot be removed at shops.
	/// </summary>
	public bool filterUnremovableAtShops;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		return new CardBrowse
		{
			mode = CardBrowse.Mode.Browse,
			browseSource = browseSource,
			browseAction = browseAction,
			allowCancel = allowCancel,
			filterUpgrade = filterUpgrade,
			filterAvailableUpgrade = filterAvailableUpgrade,
			filterOutTheseRarities = filterOutTheseRarities,
			filterUnremovableAtShops = filterUnremovableAtShops
		};
	}

	public override List<Tooltip> GetTooltips(State s) => browseAction?.GetTooltips(s) ?? [];
}
