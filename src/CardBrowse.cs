using FSPRO;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// A screen of cards from a pile. Browse just shows them, or with a browseAction runs it on the
/// card picked; UpgradeCard picks a card and then one of its upgrades; RemoveCard removes the card
/// picked from the deck.
/// </summary>
public class CardBrowse : Route, OnMouseDown
{
	public enum Mode
	{
		Browse,
		UpgradeCard,
		RemoveCard
	}

	public enum Source
	{
		Deck
	}

	private const int COLS = 6;

	private const int ROWS = 2;

	public Mode mode;

	public Source browseSource = Source.Deck;

	public CardAction? browseAction;

	public bool allowCancel;

	public Upgrade? filterUpgrade;

	public Upgrade? filterAvailableUpgrade;

	public List<Rarity>? filterOutTheseRarities;

	public bool filterUnremovableAtShops;

	public int page;

	/// <summary>
	/// The card picked for an upgrade, while its upgrade choices show.
	/// </summary>
	public int? upgradingUuid;

	public override bool GetShowCockpit() => false;

	/// <summary>
	/// Whether the screen may be left without picking: when allowed, or when nothing waits on a pick.
	/// </summary>
	public bool CanClose() => allowCancel || (mode == Mode.Browse && browseAction == null);

	public List<Card> GetCards(State s)
	{
		// During a fight the deck is all of its piles.
		IEnumerable<Card> cards = (s.route is Combat c) ? s.deck.Concat(c.hand).Concat(c.discard).Concat(c.exhausted) : s.deck;
		return cards.Where((Card card) => Passes(s, card)).ToList();
	}

	/// <summary>
	/// Whether a card may be picked here: the mode's own rule, then the filters.
	/// </summary>
	public bool Passes(State s, Card card)
	{
		CardMeta meta = card.GetMeta();
		CardData data = card.GetDataWithOverrides(s);
		if (mode == Mode.UpgradeCard && !card.IsUpgradable())
		{
			return false;
		}
		if ((mode == Mode.RemoveCard || filterUnremovableAtShops) && data.unremovableAtShops)
		{
			return false;
		}
		if (filterUpgrade.HasValue && card.upgrade != filterUpgrade.Value)
		{
			return false;
		}
		if (filterAvailableUpgrade.HasValue && !meta.upgradesTo.Contains(filterAvailableUpgrade.Value))
		{
			return false;
		}
		return filterOutTheseRarities == null || !filterOutTheseRarities.Contains(meta.rarity);
	}

	public string GetTitle(State s) => mode switch
	{
		Mode.UpgradeCard => Loc.T("cardBrowse.upgrade", "Select a card to upgrade."),
		Mode.RemoveCard => Loc.T("cardBrowse.remove", "Select a card to remove."),
		_ => browseAction?.GetCardSelectText(s) ?? Loc.T("cardBrowse.deck", "Deck")
	};

	public override void Render(G g)
	{
		State s = g.state;
		Draw.Fill(Colors.black.fadeAlpha(0.85));
		Card? upgrading = upgradingUuid.HasValue ? GetCards(s).FirstOrDefault((Card c) => c.uuid == upgradingUuid.Value) : null;
		if (upgrading != null)
		{
			RenderUpgradeChoice(g, upgrading);
			return;
		}
		Draw.Text(GetTitle(s), G.screenSize.x / 2.0, 12.0, null, Colors.textBold, null, null, 440.0, TAlign.Center);
		List<Card> cards = GetCards(s);
		int pages = Math.Max(1, (cards.Count + COLS * ROWS - 1) / (COLS * ROWS));
		page = Math.Clamp(page, 0, pages - 1);
		bool canPick = mode != Mode.Browse || browseAction != null;
		for (int i = page * COLS * ROWS; i < Math.Min(cards.Count, (page + 1) * COLS * ROWS); i++)
		{
			int slot = i - page * COLS * ROWS;
			Vec v = new Vec(G.screenSize.x / 2.0 - COLS * 66.0 / 2.0 + 3.5 + slot % COLS * 66.0, 28.0 + slot / COLS * 90.0);
			cards[i].Render(g, v, key: new UIKey(UK.card, cards[i].uuid), onMouseDown: canPick ? this : null);
		}
		if (cards.Count == 0)
		{
			Draw.Text(Loc.T("cardBrowse.empty", "No cards."), G.screenSize.x / 2.0, 100.0, null, Colors.textFaint, null, null, null, TAlign.Center);
		}
		if (page > 0)
		{
			SharedArt.ButtonText(g, new Vec(20.0, 210.0), new UIKey(UK.card_screen_button, 1), "<", onMouseDown: this, width: 20.0);
		}
		if (page < pages - 1)
		{
			SharedArt.ButtonText(g, new Vec(440.0, 210.0), new UIKey(UK.card_screen_button, 2), ">", onMouseDown: this, width: 20.0);
		}
		if (CanClose() || cards.Count == 0)
		{
			SharedArt.ButtonText(g, new Vec(G.screenSize.x / 2.0 - 30.0, 250.0), new UIKey(UK.card_screen_button, 0), Loc.T("cardBrowse.back", "Back"), onMouseDown: this, width: 60.0);
			if (Input.GetKeyDown(Keys.Escape))
			{
				g.CloseRoute(this);
			}
		}
	}

	/// <summary>
	/// The card as it is beside each of its upgrades; clicking one upgrades it.
	/// </summary>
	private void RenderUpgradeChoice(G g, Card card)
	{
		Draw.Text(Loc.T("cardBrowse.upgradeChoice", "Choose an upgrade."), G.screenSize.x / 2.0, 20.0, null, Colors.textBold, null, null, null, TAlign.Center);
		Upgrade[] paths = card.GetMeta().upgradesTo;
		card.Render(g, new Vec(60.0, 80.0), fake: true);
		Draw.Text(">", 140.0, 118.0, DB.stapler, Colors.textMain);
		for (int i = 0; i < paths.Length; i++)
		{
			Card preview = Mutil.DeepCopy(card);
			preview.upgrade = paths[i];
			preview.Render(g, new Vec(170.0 + i * 80.0, 80.0), key: new UIKey(UK.card_screen_button, 10 + (int)paths[i]), onMouseDown: this);
		}
		SharedArt.ButtonText(g, new Vec(G.screenSize.x / 2.0 - 30.0, 230.0), new UIKey(UK.card_screen_button, 3), Loc.T("cardBrowse.back", "Back"), onMouseDown: this, width: 60.0);
	}

	public void OnMouseDown(G g, Box b)
	{
		State s = g.state;
		if (b.key is not UIKey key)
		{
			return;
		}
		Audio.Play(Event.Click);
		if (key.k == UK.card)
		{
			Card? card = GetCards(s).FirstOrDefault((Card c) => c.uuid == key.v);
			if (card != null)
			{
				Pick(g, card);
			}
			return;
		}
		switch (key.v)
		{
		case 0:
			g.CloseRoute(this);
			break;
		case 1:
			page--;
			break;
		case 2:
			page++;
			break;
		case 3:
			upgradingUuid = null;
			break;
		default:
			if (key.v >= 10 && upgradingUuid.HasValue)
			{
				Card? card = GetCards(s).FirstOrDefault((Card c) => c.uuid == upgradingUuid.Value);
				if (card != null)
				{
					card.upgrade = (Upgrade)(key.v - 10);
					card.flipAnim = 1.0;
				}
				g.CloseRoute(this);
			}
			break;
		}
	}

	/// <summary>
	/// What picking a card does in this mode.
	/// </summary>
	public void Pick(G g, Card card)
	{
		State s = g.state;
		switch (mode)
		{
		case Mode.UpgradeCard:
			upgradingUuid = card.uuid;
			break;
		case Mode.RemoveCard:
			s.RemoveCardFromWhereverItIs(card.uuid);
			g.CloseRoute(this);
			break;
		default:
			if (browseAction != null)
			{
				CardAction action = Mutil.DeepCopy(browseAction);
				action.selectedCard = card;
				g.CloseRoute(this);
				s.GetCurrentQueue().QueueImmediate(action);
			}
			break;
		}
	}
}
