/*
 * Card behaviour checks that drive a real combat and the screens around it. Most checks start a
 * fight through the local Fight wrapper, put cards straight into the hand with InHand, and play
 * them by clicking their UI boxes or by calling TryPlayCard. Settle then runs before assertions on
 * energy, statuses, piles, hull and the current route. Reward, upgrade and offering checks work on
 * the run State and its rewardsQueue, reading the route that each step switches to. The private
 * Traits card returns whatever CardData a check assigns, so one class can carry any mix of traits.
 */
using static TestGame;

/// <summary>
/// Cards as a run plays them: the starter deck in a fight, the reward and card screens after it,
/// every card class played, and the rules cards rest on (traits, upgrades, trash, offerings,
/// artifacts).
/// </summary>
public class CardTests
{
	/// <summary>
	/// GetData hands back the assigned data untouched, so each instance behaves exactly as the
	/// CardData it is given; the meta keeps the class in the test deck and marks it unreleased.
	/// </summary>
	[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
	private class Traits : Card
	{
		public CardData data;

		public override CardData GetData(State state) => data;
	}

	/// <summary>
	/// Every fight here is against the same OneGun, with 30 hull and 1 damage, so hull changes can
	/// be read off directly; any artifacts given are passed through.
	/// </summary>
	private static (G, Combat) Fight(params Artifact[] artifacts) => TestGame.Fight(new OneGun { hull = 30, damage = 1 }, 11, artifacts);

	/// <summary>
	/// The card is inserted at the front of the hand without going through a draw, so no OnDraw
	/// runs unless the caller invokes it. Returning the card lets calls chain, as in InHand(c,
	/// card).OnDraw.
	/// </summary>
	private static Card InHand(Combat c, Card card)
	{
		c.hand.Insert(0, card);
		return card;
	}

	/// <summary>
	/// Clicks the last box registered with the key; Enumerable.Last throws if no box carries it,
	/// which fails the check rather than clicking nothing.
	/// </summary>
	private static void Click(G g, UIKey key)
	{
		// Cards slide into place first, so the click lands where the card is.
		for (int i = 0; i < 60; i++)
		{
			TestGame.Frame(g);
		}
		TestGame.Click(g, g.boxes.Last(b => b.key == key));
	}

	[Fact]
	public void StarterCardsDoWhatTheySayThenTheRewardIsTakenAndAnUpgradeScreenUpgrades()
	{
		(G g, Combat c) = Fight();
		State s = g.state;
		// Deck and hand are both searched because the opening draw may already have moved
		// BlockShot into the hand.
		Assert.Contains(s.deck.Concat(c.hand), k => k is BlockShot);
		// With an empty hand and exactly 3 energy, each 1-cost play can be counted: block takes it
		// to 2, dodge to 1.
		c.hand.Clear();
		c.energy = 3;
		Ship enemy = c.otherShip;
		// Sets the ship's x so its cannon sits in column enemy.x + 1. For example, with the enemy
		// at x 8 and the cannon at part index 1, the ship goes to x 8 and the cannon to 9.
		s.ship.x = enemy.x + 1 - s.ship.parts.FindIndex(p => p.type == PType.cannon);
		int x = s.ship.x, shield = s.ship.Get(Status.shield), hull = enemy.hull;
		Card dodge = InHand(c, new DodgeColorless());
		// Inserted after dodge, block ends up at index 0 of the hand.
		Card block = InHand(c, new BlockShot());
		Click(g, new UIKey(UK.card, block.uuid));
		Settle(g, c);
		Assert.Equal(2, c.energy);
		Assert.Equal(shield + 1, s.ship.Get(Status.shield));
		Assert.Equal(hull - 1, enemy.hull);
		Assert.Contains(block, c.discard);
		Click(g, new UIKey(UK.card, dodge.uuid));
		Settle(g, c);
		Assert.Equal(x + 1, s.ship.x);
		Assert.Equal(1, c.energy);
		// Win: the fight ends and the map offers the card reward.
		enemy.hull = 1;
		s.ship.x = enemy.x + 1 - s.ship.parts.FindIndex(p => p.type == PType.cannon);
		Card cannon = InHand(c, new CannonColorless());
		Click(g, new UIKey(UK.card, cannon.uuid));
		// Up to 200 frames of 0.1 s for the win to reach the reward screen; the loop stops as soon
		// as it does.
		for (int i = 0; i < 200 && s.route is not CardReward; i++)
		{
			TestGame.Frame(g, 0.1);
		}
		CardReward reward = Assert.IsType<CardReward>(s.route);
		Assert.NotEmpty(reward.cards);
		Assert.All(reward.cards, k => Assert.Contains(k.GetMeta().deck, new[] { Deck.dizzy, Deck.riggs, Deck.peri }));
		int deckSize = s.deck.Count;
		Card taken = reward.cards[0];
		// Reward cards are keyed by their position in the offer, not by uuid as cards in combat
		// are.
		Click(g, new UIKey(UK.card, 0));
		Assert.Equal(deckSize + 1, s.deck.Count);
		Assert.Contains(taken, s.deck);
		// An upgrade screen: pick a card, then its A path.
		s.rewardsQueue.Queue(new AUpgradeCardSelect());
		for (int i = 0; i < 5 && s.route is not CardBrowse; i++)
		{
			TestGame.Frame(g);
		}
		Assert.IsType<CardBrowse>(s.route);
		// First throws if the deck holds no CannonColorless.
		Card target = s.deck.First(k => k is CannonColorless);
		Click(g, new UIKey(UK.card, target.uuid));
		// The upgrade path buttons use key 10 plus the Upgrade value, so path A is 10 +
		// (int)Upgrade.A.
		Click(g, new UIKey(UK.card_screen_button, 10 + (int)Upgrade.A));
		Assert.Equal(Upgrade.A, target.upgrade);
		// The cast throws unless the upgraded card's first action is an AAttack.
		Assert.Equal(2, ((AAttack)target.GetActions(s, c)[0]).damage);
		Assert.IsType<MapRoute>(s.route);
	}

	[Fact]
	public void EveryCardClassCanBeDrawnAndPlayedWithEachUpgrade()
	{
		(G g, Combat c) = Fight();
		// Only public classes with a parameterless constructor can go through
		// Activator.CreateInstance, which also leaves out private nested cards such as Traits.
		foreach ((string key, Type type) in DB.cards.Where(kv => kv.Value.GetConstructor(Type.EmptyTypes) != null && kv.Value.IsPublic))
		{
			// Prepending None plays each card un-upgraded first and then once per upgrade path.
			foreach (Upgrade upgrade in DB.cardMetas[key].upgradesTo.Prepend(Upgrade.None))
			{
				// A card may end the fight, so a fresh one starts whenever the route has left this
				// combat.
				if (g.state.route != c)
				{
					(g, c) = Fight();
				}
				// Both hulls are refilled so damage piled up by earlier cards doesn't end the
				// fight part-way through the sweep.
				c.otherShip.hull = c.otherShip.hullMax;
				g.state.ship.hull = g.state.ship.hullMax;
				Card card = (Card)Activator.CreateInstance(type)!;
				card.upgrade = upgrade;
				InHand(c, card).OnDraw(g.state, c);
				Settle(g, c);
				c.energy = 999;
				// Unplayable cards are skipped, and so is any card whose OnDraw or queued actions
				// already took it out of the hand.
				if (!card.GetDataWithOverrides(g.state).unplayable && c.hand.Contains(card))
				{
					Assert.True(c.TryPlayCard(g.state, card), key + " " + upgrade);
				}
				Settle(g, c);
			}
		}
	}

	[Fact]
	public void TraitsDecideWhereAPlayedCardGoesAndWhatOutlastsTheFight()
	{
		(G g, Combat c) = Fight();
		State s = g.state;
		c.hand.Clear();
		// Eight energy pays exactly for the seven plays: six cards at 1 plus the offered card at 3
		// − 1 = 2, so 0 is left.
		c.energy = 8;
		Card plain = InHand(c, new Traits { data = new CardData { cost = 1 } });
		Card exhaust = InHand(c, new Traits { data = new CardData { cost = 1, exhaust = true } });
		Card recycle = InHand(c, new Traits { data = new CardData { cost = 1, recycle = true } });
		Card single = InHand(c, new Traits { data = new CardData { cost = 1, singleUse = true } });
		Card infinite = InHand(c, new Traits { data = new CardData { cost = 1, infinite = true } });
		Card retain = InHand(c, new Traits { data = new CardData { cost = 1, retain = true } });
		Card temporary = InHand(c, new Traits { data = new CardData { cost = 1, temporary = true } });
		Card unplayable = InHand(c, new Traits { data = new CardData { unplayable = true } });
		Card dear = InHand(c, new Traits { data = new CardData { cost = 5 } });
		// The discount lowers the cost to 2, and temporaryOverride keeps the card out of the deck
		// once the fight ends.
		Card offered = InHand(c, new Traits { data = new CardData { cost = 3 }, discount = 1, temporaryOverride = true });
		// Retain, unplayable and dear stay unplayed, so end of turn and failed plays can be
		// checked on them.
		foreach (Card card in new[] { plain, exhaust, recycle, single, infinite, temporary, offered })
		{
			Assert.True(c.TryPlayCard(s, card));
		}
		Assert.Equal(0, c.energy);
		Assert.False(c.TryPlayCard(s, unplayable));
		Assert.False(c.TryPlayCard(s, dear));
		Assert.Contains(plain, c.discard);
		Assert.Contains(exhaust, c.exhausted);
		Assert.Contains(recycle, s.deck);
		Assert.Contains(infinite, c.hand);
		// A single-use card leaves every pile once it has been played.
		Assert.DoesNotContain(single, s.deck.Concat(c.hand).Concat(c.discard).Concat(c.exhausted));
		Settle(g, c);
		c.Queue(new AEndTurn());
		Settle(g, c);
		Assert.Contains(retain, c.hand);
		// After the discard, dear may already have been shuffled back into the deck, so either
		// pile counts.
		Assert.Contains(dear, c.discard.Concat(s.deck));
		// Zero enemy hull ends the fight; exhausted and retained cards come back to the deck,
		// while temporary, offered and single-use cards do not.
		c.otherShip.hull = 0;
		Settle(g, c);
		Assert.IsType<MapRoute>(s.route);
		Assert.Contains(exhaust, s.deck);
		Assert.Contains(retain, s.deck);
		Assert.DoesNotContain(temporary, s.deck);
		Assert.DoesNotContain(offered, s.deck);
		Assert.DoesNotContain(single, s.deck);
	}

	[Fact]
	public void FlippingAndFloppingChangeWhatACardDoes()
	{
		(G g, Combat c) = Fight();
		State s = g.state;
		Card dodge = new DodgeColorless { flipped = true };
		Assert.Equal(-1, ((AMove)dodge.GetActionsOverridden(s, c)[0]).dir);
		// Flipped, the floppable card only runs its other half: 4 shard buy 1 powerdrive.
		s.ship.Set(Status.maxShard, 4);
		s.ship.Set(Status.shard, 4);
		c.energy = 3;
		Card flop = InHand(c, new OverflowingPowerAlt { flipped = true });
		Assert.True(c.TryPlayCard(s, flop));
		Settle(g, c);
		Assert.Equal(1, s.ship.Get(Status.powerdrive));
		Assert.Equal(0, s.ship.Get(Status.shard));
		Assert.Equal(4, s.ship.Get(Status.maxShard));
	}

	[Fact]
	public void TrashCardsDoTheirHarm()
	{
		(G g, Combat c) = Fight();
		State s = g.state;
		c.energy = 3;
		int corrode = s.ship.Get(Status.corrode);
		int enemyHull = c.otherShip.hull;
		s.ship.x = c.otherShip.x + 1 - s.ship.parts.FindIndex(p => p.type == PType.cannon);
		// The three trash cards go in at index 0, ahead of the rest of the deck, and the checks
		// after the 3 draws expect each one's harm on draw.
		s.deck.InsertRange(0, new Card[] { new OxygenLeak(), new Toxic(), new TrashAutoShoot() });
		c.DrawCards(s, 3);
		Settle(g, c);
		// The draws cost one energy, add one corrode and hit the enemy for 1, and the auto-shoot
		// card then refuses to be played.
		Assert.Equal(2, c.energy);
		Assert.Equal(corrode + 1, s.ship.Get(Status.corrode));
		Assert.Equal(enemyHull - 1, c.otherShip.hull);
		Assert.False(c.TryPlayCard(s, c.hand.First(k => k is TrashAutoShoot)));
		// An anchor in hand holds the ship in place.
		int x = s.ship.x;
		InHand(c, new TrashAnchor());
		// A 2-column move for the player is queued, and the anchor in hand keeps x unchanged.
		c.Queue(new AMove { dir = 2, targetPlayer = true });
		Settle(g, c);
		Assert.Equal(x, s.ship.x);
	}

	[Fact]
	public void OfferingsKeepToTheirDecksRaritiesAndRules()
	{
		G g = new G();
		State s = g.state;
		s.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.goat }, 0, 5);
		// Offers are random, so 20 draws of 3 cards are each checked for duplicate keys, foreign
		// decks and flags that bar offering.
		for (int i = 0; i < 20; i++)
		{
			List<Card> cards = ACardOffering.GetOffering(s, 3, null, BattleType.Normal, null, false, false, 0);
			Assert.Equal(cards.Count, cards.Select(k => k.Key()).Distinct().Count());
			Assert.All(cards, k => Assert.Contains(k.GetMeta().deck, new[] { Deck.dizzy, Deck.goat }));
			Assert.All(cards, k => Assert.False(k.GetMeta().dontOffer || k.GetMeta().unreleased));
		}
		// This call must include DroneTurnCard and give only uncommon cards that are upgraded and
		// temporary.
		List<Card> rare = ACardOffering.GetOffering(s, 3, Deck.goat, BattleType.Normal, Rarity.uncommon, true, true, 1);
		Assert.Contains(rare, k => k is DroneTurnCard);
		Assert.All(rare, k => Assert.True(k.GetMeta().rarity == Rarity.uncommon && k.upgrade != Upgrade.None && k.GetDataWithOverrides(s).temporary));
		// A crew member who is missing offers none of their cards.
		s.ship.Set(StatusMeta.deckToMissingStatus[Deck.goat], 1);
		Assert.DoesNotContain(Deck.goat, ACardOffering.GetDecks(s, null));
		// Artifacts: only the pools asked for, never one the player has.
		List<Artifact> common = AArtifactOffering.GetOffering(s, 10, [ArtifactPool.Common]);
		Assert.All(common, a => Assert.Contains(ArtifactPool.Common, a.GetMeta().pools));
		// Once ChaffEmitters is owned, a 10-artifact common offer never includes it.
		s.artifacts.Add(new ChaffEmitters());
		Assert.DoesNotContain(AArtifactOffering.GetOffering(s, 10, [ArtifactPool.Common]), a => a is ChaffEmitters);
	}

	[Fact]
	public void UpgradeSelectionsOfferOnlyCardsThatCanTakeThem()
	{
		G g = new G();
		State s = g.state;
		// Index 0 is an A-upgraded cannon, 1 a plain cannon, 2 an A-upgraded trash card, 3
		// colorless trash and 4 a corrupted core.
		s.deck = [new CannonColorless { upgrade = Upgrade.A }, new CannonColorless(), new TrashMiasma { upgrade = Upgrade.A }, new ColorlessTrash(), new CorruptedCore()];
		CardBrowse upgrade = new CardBrowse { mode = CardBrowse.Mode.UpgradeCard };
		// Only the plain cannon qualifies for an upgrade; the upgraded card and the trash cards
		// are left out.
		Assert.Equal([s.deck[1]], upgrade.GetCards(s));
		CardBrowse aToB = new CardBrowse { filterUpgrade = Upgrade.A, filterAvailableUpgrade = Upgrade.B, browseAction = new ConvertUpgradeAtoB() };
		// The A-to-B browse matches only the upgraded cannon; TrashMiasma, also at A, is left out.
		Assert.Equal([s.deck[0]], aToB.GetCards(s));
		Assert.DoesNotContain(s.deck[4], new CardBrowse { mode = CardBrowse.Mode.RemoveCard }.GetCards(s));
		s.route = aToB;
		// The conversion is applied once a frame has run after Pick, leaving the cannon at B with
		// a cost of 0.
		aToB.Pick(g, s.deck[0]);
		TestGame.Frame(g);
		Assert.Equal(Upgrade.B, s.deck[0].upgrade);
		Assert.Equal(0, s.deck[0].GetData(s).cost);
	}

	[Fact]
	public void StarterArtifactsFireOnTheFirstTurn()
	{
		(G g, Combat c) = Fight(new ControlRods());
		State s = g.state;
		// ControlRods adds 1 energy; the shield is capped by the ship's maximum, and the 2 extra
		// cards are counted over hand, discard and exhausted in case some already left the hand.
		Assert.Equal(s.ship.baseEnergy + 1, c.energy);
		Assert.Equal(Math.Min(2, s.ship.GetMaxShield()), s.ship.Get(Status.shield));
		Assert.Equal(s.ship.baseDraw + 2, c.hand.Count + c.discard.Count + c.exhausted.Count);
	}

	[Fact]
	public void TheGeminiCoreSwapsTheActiveCannonFromTheSecondTurn()
	{
		G g = new G();
		g.state.StartRun("gemini", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 11);
		g.state.ChangeRoute(() => Combat.Make(g.state, new OneGun { hull = 30 }));
		Combat c = Assert.IsType<Combat>(g.state.route);
		Settle(g, c);
		// One EndTurn brings the second turn, on which the blue cannon is active and the red one
		// is not.
		EndTurn(g, c);
		Assert.True(g.state.ship.GetPart("cannonBlue")!.active);
		Assert.False(g.state.ship.GetPart("cannonRed")!.active);
		// With no cannon active, the toggle's tooltip marks the first one as the next.
		g.state.ship.GetPart("cannonBlue")!.active = false;
		// GetTooltips is called only for its side effect of setting hilightToggle on the cannon
		// that would be toggled next.
		new ATogglePart { partType = PType.cannon }.GetTooltips(g.state);
		Assert.True(g.state.ship.GetPart("cannonRed")!.hilightToggle);
	}

	[Fact]
	public void AnArtifactsIconPulsesWhileTheActionItQueuedRuns()
	{
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 11);
		g.state.ChangeRoute(() => Combat.Make(g.state, new OneGun { hull = 30 }));
		Combat c = Assert.IsType<Combat>(g.state.route);
		ShieldPrep prep = g.state.artifacts.OfType<ShieldPrep>().Single();
		double pulse = 0.0;
		// Keeps the highest pulse seen while the current action is ShieldPrep's AStatus; once the
		// player can act, the pulse must be back to 0.
		for (int i = 0; i < 600 && !c.PlayerCanAct(g.state); i++)
		{
			Frame(g);
			if (c.currentCardAction is AStatus { artifactPulse: "ShieldPrep" })
			{
				pulse = Math.Max(pulse, prep.pulse);
			}
		}
		Assert.True(pulse > 0.0);
		Assert.Equal(0.0, prep.pulse);
	}
}
