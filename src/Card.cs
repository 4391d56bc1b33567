using System.Reflection;
using Newtonsoft.Json;

/// <summary>
/// A card in the player's deck. Each card class says what it costs and does (GetData, GetActions);
/// an instance carries its id, upgrade, flip and its place on screen.
/// </summary>
public class Card : OnMouseDownRight
{
	/// <summary>
	/// Size of a card face in game pixels.
	/// </summary>
	public static readonly Vec SIZE = new Vec(59.0, 82.0);

	public int uuid = NewUuid();

	public Upgrade upgrade;

	/// <summary>
	/// Flipped by the player (flippable cards) or by the card itself (floppable cards).
	/// </summary>
	public bool flipped;

	/// <summary>
	/// Set on a card that was offered as temporary; overrides its own temporary trait.
	/// </summary>
	public bool? temporaryOverride;

	/// <summary>
	/// Energy taken off the card's cost (a discounted offering).
	/// </summary>
	public int discount;

	[JsonIgnore]
	public Vec pos;

	[JsonIgnore]
	public Vec targetPos;

	/// <summary>
	/// Counts down to 0 while the card turns over to show its face (1 and more: face down).
	/// </summary>
	[JsonIgnore]
	public double flipAnim;

	private static Combat? fakeCombat;

	public static int NewUuid() => Mutil.NextRandInt();

	/// <summary>
	/// An empty fight to read a card's actions from outside a fight (rewards, deck screens).
	/// </summary>
	public static Combat FakeCombat() => fakeCombat ??= new Combat();

	public virtual string Name() => GetType().Name;

	public virtual CardData GetData(State state) => new CardData();

	public virtual List<CardAction> GetActions(State s, Combat c) => [];

	public virtual void OnDraw(State s, Combat c)
	{
	}

	public virtual void OnOtherCardPlayedWhileThisWasInHand(State s, Combat c, int handPosition)
	{
	}

	public string Key() => GetType().Name;

	public CardMeta GetMeta() => DB.cardMetas.TryGetValue(Key(), out CardMeta? meta) ? meta : (GetType().GetCustomAttribute<CardMeta>() ?? new CardMeta());

	public string GetLocName() => GetMeta().dontLoc ? Name() : Loc.T("card." + Key() + ".name", Name());

	/// <summary>
	/// The name with its upgrade letter, as the player reads it in lists and choices.
	/// </summary>
	public string GetFullDisplayName() => GetLocName() + upgrade switch
	{
		Upgrade.A => " A",
		Upgrade.B => " B",
		_ => ""
	};

	public bool IsUpgradable() => upgrade == Upgrade.None && GetMeta().upgradesTo.Length > 0;

	/// <summary>
	/// GetData with what this copy carries on top: a forced temporary trait and a discount.
	/// </summary>
	public CardData GetDataWithOverrides(State state)
	{
		CardData data = GetData(state);
		if (temporaryOverride.HasValue)
		{
			data.temporary = temporaryOverride.Value;
		}
		data.cost = Math.Max(0, data.cost - discount);
		return data;
	}

	/// <summary>
	/// The actions a play runs: a flipped flippable card moves, shifts and spawns the other way.
	/// Every action learns which deck played it.
	/// </summary>
	public List<CardAction> GetActionsOverridden(State s, Combat c)
	{
		List<CardAction> actions = GetActions(s, c);
		bool flip = flipped && GetDataWithOverrides(s).flippable;
		foreach (CardAction action in actions)
		{
			action.whoDidThis = GetMeta().deck;
			if (flip)
			{
				switch (action)
				{
				case AMove aMove:
					aMove.dir = -aMove.dir;
					break;
				case ADroneMove aDroneMove:
					aDroneMove.dir = -aDroneMove.dir;
					break;
				case ASpawn aSpawn:
					aSpawn.offset = -aSpawn.offset;
					break;
				}
			}
		}
		return actions;
	}

	/// <summary>
	/// An attack's damage as the card shows and deals it: the base plus the player's overdrive
	/// and powerdrive while in a fight.
	/// </summary>
	public int GetDmg(State s, int baseDamage) => (s.route is Combat) ? Math.Max(0, baseDamage + s.ship.Get(Status.overdrive) + s.ship.Get(Status.powerdrive)) : baseDamage;

	public Card CopyWithNewId()
	{
		Card card = Mutil.DeepCopy(this);
		card.uuid = NewUuid();
		return card;
	}

	/// <summary>
	/// Draws the card face with its top-left at pos (or posOverride) and returns its box: cost,
	/// name, art, the action icons or text, traits and upgrade.
	/// </summary>
	public Box Render(G g, Vec? posOverride = null, bool fake = false, UIKey? key = null, OnMouseDown? onMouseDown = null, bool hilight = false, bool dim = false)
	{
		Vec v = posOverride ?? pos;
		State s = g.state;
		CardData data = GetDataWithOverrides(s);
		bool canFlip = !fake && (data.flippable || data.floppable);
		Box box = g.Push(key, new Rect(v.x, v.y, SIZE.x, SIZE.y), null, false, false, false, ReticleMode.Quad, onMouseDown, canFlip ? this : null);
		Rect r = box.rect;
		bool hover = !fake && box.IsHover();
		if (flipAnim > 0.0)
		{
			flipAnim = Math.Max(0.0, flipAnim - g.dt * 4.0);
		}
		if (flipAnim >= 0.5 && !fake)
		{
			Draw.Rect(r.x, r.y, r.w, r.h, Colors.healthBarBorder);
			Draw.Rect(r.x + 2.0, r.y + 2.0, r.w - 4.0, r.h - 4.0, Colors.healthBarBbg);
			g.Pop();
			return box;
		}
		CardMeta meta = GetMeta();
		Color deckColor = DB.decks.TryGetValue(meta.deck, out DeckDef? deckDef) ? deckDef.color : Colors.textFaint;
		double fade = dim ? 0.5 : 1.0;
		Draw.Rect(r.x - 1.0, r.y - 1.0, r.w + 2.0, r.h + 2.0, (hover || hilight ? Colors.textBold : Colors.black).fadeAlpha(fade));
		Draw.Rect(r.x, r.y, r.w, r.h, deckColor.gain(0.55 * fade));
		Draw.Rect(r.x + 2.0, r.y + 12.0, r.w - 4.0, r.h - 14.0, Colors.healthBarBbg.fadeAlpha(fade));
		// Art placeholder behind the name band: the sprite tinted as the card asks.
		Color tint = data.artTint != null ? new Color(data.artTint) : Colors.white;
		Draw.Sprite(data.art ?? Spr.cards_Desktop, r.x + 2.0, r.y + 12.0, flipX: flipped && data.flippable, scale: new Vec((r.w - 4.0) / 16.0, 18.0 / 16.0), color: tint.fadeAlpha(0.5 * fade));
		if (data.artOverlay.HasValue)
		{
			Draw.Sprite(data.artOverlay.Value, r.x + 2.0, r.y + 12.0, scale: new Vec((r.w - 4.0) / 16.0, 18.0 / 16.0), color: Colors.white.fadeAlpha(0.5 * fade));
		}
		// Cost in the top-left corner, name beside it.
		int baseCost = GetData(s).cost;
		Color costColor = data.cost < baseCost ? Colors.heal : (data.cost > baseCost ? Colors.downside : Colors.textBold);
		if (s.route is Combat combat && data.cost > combat.energy && !fake)
		{
			costColor = Colors.downside;
		}
		Draw.Rect(r.x, r.y, 11.0, 11.0, Colors.black.fadeAlpha(0.8 * fade));
		Draw.Text(data.unplayable ? "X" : data.cost.ToString(), r.x + 6.0, r.y + 3.0, null, costColor.fadeAlpha(fade), null, null, null, TAlign.Center);
		Draw.Text(GetLocName(), r.x + 13.0, r.y + 3.0, null, Colors.textBold.fadeAlpha(fade), null, null, r.w - 15.0);
		if (upgrade != Upgrade.None)
		{
			Draw.Text(upgrade.ToString(), r.x + r.w - 2.0, r.y + r.h - 8.0, null, Colors.card.fadeAlpha(fade), null, null, null, TAlign.Right);
		}
		// Body: the card's text if it has one, else one row per action (icon and amount).
		double y = r.y + 33.0;
		if (data.description != null)
		{
			Draw.Text(data.description, r.x + 3.0, y, null, Colors.textMain.fadeAlpha(fade), null, null, r.w - 6.0);
		}
		else
		{
			List<CardAction> actions = (s.route is Combat c) ? GetActionsOverridden(s, c) : GetActionsOverridden(s, FakeCombat());
			foreach (CardAction action in actions)
			{
				if (action.omitFromTooltips && action is not ADummyAction)
				{
					continue;
				}
				y += DrawActionRow(s, action, r.x + 3.0, y, r.w - 6.0, fade);
				if (y > r.y + r.h - 16.0)
				{
					break;
				}
			}
		}
		// Traits along the bottom edge.
		string traits = string.Join(" ", GetTraitNames(data).Select((string t) => t.Substring(0, Math.Min(3, t.Length)).ToUpperInvariant()));
		Draw.Text(traits, r.x + 3.0, r.y + r.h - 8.0, null, Colors.keyword.fadeAlpha(fade), null, null, r.w - 12.0);
		if (hover)
		{
			g.tooltips.Add(new Vec(r.x + r.w + 3.0, r.y), GetAllTooltips(s));
		}
		g.Pop();
		return box;
	}

	/// <summary>
	/// Right-clicking a flippable or floppable card in hand turns it over, while the player may act.
	/// </summary>
	public void OnMouseDownRight(G g, Box b)
	{
		if (g.state.route is Combat c && c.hand.Contains(this) && c.PlayerCanAct(g.state))
		{
			flipped = !flipped;
			flipAnim = 1.0;
			Audio.Play(FSPRO.Event.CardHandling);
		}
	}

	/// <summary>
	/// One action's row on the card face (there is no icon art: the row names the action in short
	/// text, with its amount); returns the height it took.
	/// </summary>
	private static double DrawActionRow(State s, CardAction action, double x, double y, double w, double fade)
	{
		if (action is ADummyAction dummy)
		{
			return dummy.halfAction ? 4.0 : 8.0;
		}
		int? number = (action.GetIcon(s) is Icon icon) ? icon.number : null;
		(string name, string amount) = action switch
		{
			AStatus st => ((st.targetPlayer ? "" : "FOE ") + st.status.GetLocName(), st.mode == AStatusMode.Set ? " =" + st.statusAmount : (st.statusAmount > 0 ? " +" : " ") + st.statusAmount),
			AMove mv => ((mv.targetPlayer ? "" : "FOE ") + "MOVE", " " + (mv.isRandom ? "?" : (mv.dir < 0 ? "<" : ">")) + Math.Abs(mv.dir)),
			ADroneMove dm => ("DRONES", " " + (dm.dir < 0 ? "<" : ">") + Math.Abs(dm.dir)),
			AAttack at => ("ATTACK" + (at.stunEnemy ? " STUN" : "") + (at.weaken ? " WEAK" : ""), " " + at.damage),
			_ => (string.Concat(action.Key().Substring(1).Select((char ch, int i) => (i > 0 && char.IsUpper(ch)) ? " " + ch : ch.ToString())), number is int n ? " " + n : "")
		};
		int room = (int)(w / 4.0) - amount.Length;
		string label = ((name.Length > room) ? name.Substring(0, Math.Max(0, room)) : name).ToUpperInvariant() + amount;
		Color color = action.disabled ? Colors.textFaint : Colors.textMain;
		if (action.shardcost.HasValue)
		{
			Draw.Text(action.shardcost.Value + "*", x + w, y, null, Colors.boldPink.fadeAlpha(fade), null, null, null, TAlign.Right);
		}
		Draw.Text(label, x, y, null, color.fadeAlpha(fade), action.disabled ? Colors.textFaint.fadeAlpha(fade) : null);
		return 8.0;
	}

	public static List<string> GetTraitNames(CardData data)
	{
		List<string> names = new List<string>();
		if (data.unplayable) names.Add("unplayable");
		if (data.temporary) names.Add("temporary");
		if (data.exhaust) names.Add("exhaust");
		if (data.singleUse) names.Add("singleUse");
		if (data.retain) names.Add("retain");
		if (data.recycle) names.Add("recycle");
		if (data.infinite) names.Add("infinite");
		if (data.buoyant) names.Add("buoyant");
		if (data.flippable) names.Add("flippable");
		if (data.floppable) names.Add("floppable");
		return names;
	}

	/// <summary>
	/// The card's tooltips: its traits, extra glossary entries, then what its actions explain.
	/// </summary>
	public List<Tooltip> GetAllTooltips(State s)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		CardData data = GetDataWithOverrides(s);
		foreach (string trait in GetTraitNames(data))
		{
			tooltips.Add(new TTGlossary("cardtrait." + trait));
		}
		foreach (string item in GetMeta().extraGlossary)
		{
			tooltips.Add(new TTGlossary(item));
		}
		tooltips.AddRange(CardAction.GetTooltipsForActions(s, GetActionsOverridden(s, (s.route as Combat) ?? FakeCombat())));
		return tooltips;
	}
}
