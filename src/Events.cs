/*
 * Builds the option lists that narrative events, shops and mid-combat dialogues show to the
 * player. Each public method reads the current State and returns a fresh List<Choice>. Each Choice
 * has a localized label, a story key and a list of actions that are only constructed here, not
 * run. Where an event needs randomness, the method seeds a local Rand from s.rngCurrentEvent.seed
 * plus its own constant offset, so the same event seed always yields the same pick or shuffle.
 * GetHardEvents() switches many amounts, odds and labels. IsSafeToOfferUpgradeCardSelect is a
 * guard shared by the shop and upgrade events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class Events
{
	/// <summary>
	/// Two options. Repairing has two outcomes: the plain key/actions pair heals half of max hull,
	/// and the keyChance/actionsChance pair heals 1 and then starts a fight. The chance value is
	/// attached to that option.
	/// </summary>
	public static List<Choice> AbandonedShipyard(State s)
	{
		// Integer division rounds down, so a hullMax of 15 gives 7. It is computed once when the
		// list is built.
		int hullHeal = (s.ship.hullMax / 2);
		return new List<Choice>() {
			new Choice() {
				// The odds are 0.67 when GetHardEvents() is true and 0.50 otherwise.
				chance = (s.GetHardEvents() ? 0.67 : 0.50),
                label = Loc.T("AbandonedShipyard_Yes", "Try to repair the ship."),
				key = "AbandonedShipyard_Repaired",
				actions = {
					new AShipUpgrades() {
						// The heal is wrapped in AShipUpgrades, the same wrapper the other
						// permanent ship changes here use.
						actions = {
							new AHeal() {
								healAmount = hullHeal,
								targetPlayer = true
							},
						}
					},
				},
				keyChance = "AbandonedShipyard_Attacked",
				actionsChance = {
					new AShipUpgrades() {
						// This outcome only patches 1 hull before the LightFighterZone2 combat is
						// queued behind it.
						actions = {
							new AHeal() {
								healAmount = 1,
								targetPlayer = true
							},
						}
					},
					new AStartCombat() {
						ai = new LightFighterZone2()
					},
				}
			},
			new Choice() {
				label = Loc.T("AbandonedShipyard_Leave", "Let's keep moving."),
				key = "AbandonedShipyard_Leave"
			}
		};
	}

	/// <summary>
	/// Offers to insert an empty "scaffolding" part near the middle of the player's ship, or to
	/// decline.
	/// </summary>
	public static List<Choice> AddScaffold(State s)
	{
		// A part with PType.empty and a scaffolding skin. The label calls it unshootable.
		Part part = new Part()
		{
			type = PType.empty,
			skin = "scaffolding"
		};
		// Only the skin changes for the "boat" ship. The part type stays empty.
		if (s.ship.key == "boat")
			part = new Part()
			{
				type = PType.empty,
				skin = "scaffolding_boat"
			};
		
        return new List<Choice>()
        {
            new Choice()
            {
                // The label depends on the parity of the part count, because the insert index
                // below lands either exactly in the middle or just right of the centre part.
                label = (
                    s.ship.parts.Count % 2 == 0 ? 
                    Loc.T("AddScaffold_Middle", "Sure!\n<c=choiceBold> - Add an unshootable scaffold in the middle of the ship</c>") : 
                    Loc.T("AddScaffold_MiddleRight","Sure!\n<c=choiceBold> - Add an unshootable scaffold to the right of the middle ship part</c>")
                ),
                key = "AddScaffold_Yes",
                actions = {
                    new AShipUpgrades ()
                    {
                        actions = {
                            new AInsertPart()
                            {
                                // The index is ceil(count / 2). With 4 parts it is 2, which splits
                                // them 2|2. With 5 parts it is ceil(2.5) = 3, which places the
                                // scaffold right of the centre part at index 2.
                                targetPlayer = true,
                                x = (int)Math.Ceiling((double)s.ship.parts.Count / 2),
                                part = part
                            }
                        }
                    }
                }
            },
            new Choice()
            {
                label = Loc.T("AddScaffold_No", "No thanks."),
                key = "AddScaffold_No"
            }
        };
	}

	/// <summary>
	/// Trades a random removable artifact for more max hull and a full heal. If the player has no
	/// removable artifact, only the refusal is offered.
	/// </summary>
	public static List<Choice> ArtifactExchangeForHeal(State s)
	{
		// Artifacts whose meta marks them unremovable are excluded, so they can never be the one
		// traded away.
		List<Artifact> allArtifacts = s.EnumerateAllArtifacts().Where((Artifact r) => !r.GetMeta().unremovable).ToList<Artifact>();
		// The max hull gain is 3 when GetHardEvents() is true and 5 otherwise.
		int healthToGain = s.GetHardEvents() ? 3 : 5;
		if (allArtifacts.Count<Artifact> () > 0)
		{
			// The offset differs from the one in ArtifactRansom (1299709U), so the two events draw
			// from different seeds for the same event seed.
			Rand artifactRando = new Rand(s.rngCurrentEvent.seed + 12997709U);
			Artifact artifactToLose = allArtifacts.Random(artifactRando);
            var ret = new List<Choice>();
            ret.Add(new Choice()
			{
				label = Loc.T("ArtifactExchangeForHeal", "<c=downside>Trade away <c=artifact>{0}</c>.</c> Gain {1} max hull and heal to full.", artifactToLose.GetLocName(), healthToGain),
				key = "ArtifactExchangeForHeal_YesPlease",
				actions = {
					new ALoseArtifact() {
						// The artifact is identified by its Key() string, not by object reference.
						artifactType = artifactToLose.Key()
					},
					new AShipUpgrades() {
						actions = {
							new AHullMax() {
								// Max hull rises before the heal, so the heal of 99 fills the ship
								// up to the new, higher maximum.
								amount = healthToGain,
								targetPlayer = true
							},
							new AHeal() {
								healAmount = 99, //fully heal
								targetPlayer = true
							}
						}
					}
				}
			});
            // The refusal uses the same Loc key and story key as the no-artifact branch below.
            ret.Add(new Choice()
            {
                label = Loc.T("ArtifactExchangeForHeal_No","No thanks."),
                key = "ArtifactExchangeForHeal_NoThanks"
            });
            return ret;
		}
        // Reached only when no removable artifact exists. The refusal is the sole option.
        return new List<Choice>() {
			new Choice() {
				// This call passes only the key, with no fallback text.
				label = Loc.T("ArtifactExchangeForHeal_No"),
				key = "ArtifactExchangeForHeal_NoThanks"
			}
		};
	}

	/// <summary>
	/// A ransom demand. Either hand over a random removable artifact, or fight DrakePirate. With no
	/// removable artifacts, the fight is the only option.
	/// </summary>
	public static List<Choice> ArtifactRansom (State s)
	{
		List<Artifact> allArtifacts = s.EnumerateAllArtifacts().Where((Artifact r) => !r.GetMeta().unremovable).ToList<Artifact>();
		// When any crew member uses Deck.eunice, every choice switches to the "WithDrake" story
		// keys, and the refusal switches its label too.
		bool EuniceIsAround = s.characters.Any((Character c) => c.deckType == Deck.eunice);
		if (allArtifacts.Count<Artifact> () > 0)
		{
			// The seed offset is specific to this event, so the artifact picked is stable for a
			// given event seed.
			Rand artifactRando = new Rand(s.rngCurrentEvent.seed + 1299709U);
			Artifact artifactToLose = allArtifacts.Random(artifactRando);
			return new List<Choice>() {
				new Choice() {
					// The label shows the localized name of the exact artifact that ALoseArtifact
					// will remove.
					label = Loc.T("ArtifactRansom_Template", "Give her <c=choiceBold>{0}</c>.", artifactToLose.GetLocName()),
                    key = EuniceIsAround ? "ArtifactRansomWithDrake_Yeah" : "ArtifactRansom_Yeah",
					actions = {
						new ALoseArtifact() {
							artifactType = artifactToLose.Key()
						}
					}
				},
				new Choice() {
					label = EuniceIsAround ? Loc.T("ArtifactRansomWithDrake_No", "Over my dead body!!!") : Loc.T("ArtifactRansom_No","Uh, no???"),
                    key = EuniceIsAround ? "ArtifactRansomWithDrake_No" : "ArtifactRansom_No",
					actions = {
						new AStartCombat() {
							// gotHereFromEvent is always true. noAsteroids follows
							// GetHardEvents(), so hard events remove asteroids from the fight.
							ai = new DrakePirate() { gotHereFromEvent = true, noAsteroids = s.GetHardEvents() }
					    }
					}
				}
			};
		}
		// With nothing to give, the player is sent straight into the same DrakePirate combat. The
		// key still varies with EuniceIsAround.
		return new List<Choice>() {
			new Choice() {
				label = Loc.T("ArtifactRansom_WeHaveNone", "We... don't have any?"),
				key = EuniceIsAround ? "ArtifactRansomWithDrake_WeHaveNone" : "ArtifactRansom_WeHaveNone",
				actions = { 
					new AStartCombat() { 
						// This is built the same way as the refusal's enemy, so both paths start
						// an identical fight.
						ai = new DrakePirate() { gotHereFromEvent = true, noAsteroids = s.GetHardEvents() } 
					} 
				}
			}
		};
	}

	/// <summary>
	/// Both answers heal the player by 1. Only the story key differs, so the effect does not depend
	/// on the answer.
	/// </summary>
	public static List<Choice> BooksShop(State s)
	{
		return new List<Choice>() {
			new Choice() {
				// "Yes" leads to the BooksShop_Yes story key.
				label = Loc.T("BooksShop_Yes","Yes"),
				key = "BooksShop_Yes",
				actions = {
					new AHeal() {
						// A heal of 1 that is not wrapped in AShipUpgrades.
						healAmount = 1,
						targetPlayer = true
					}
				}
			},
			new Choice() {
				label = Loc.T("BooksShop_No","No"),
				key = "BooksShop_No",
				actions = {
					new AHeal() {
						// The same heal as the "Yes" option.
						healAmount = 1,
						targetPlayer = true
					}
				}
			}
		};
	}

	/// <summary>
	/// The start-of-zone reward. Nine fixed choices, plus a tenth when a ShieldPrep artifact is
	/// owned, are shuffled with a seeded Rand and the first three are offered.
	/// </summary>
	public static List<Choice> BootSequence(State s)
	{
		// The offset is specific to this event, so reloading the same event seed shows the same
		// three options.
		Rand bootSequenceRand = new Rand(s.rngCurrentEvent.seed + 1299711U);

		// Every option shares the ".zone_first" key, so the story continues the same way whichever
		// reward is picked.
		string bootSequenceKey = ".zone_first";
		// The order here does not matter, because the list is shuffled before it is cut to three.
		List<Choice> bootSequenceOptions = new List<Choice>()
		{
            // big positive
            new Choice() {
				// canSkip = false makes the player take one of the three uncommon cards. isEvent
				// marks the offering as event-sourced.
				label = Loc.T("BootSequence_Offer3Uncommon","Pick from 3 uncommon cards"),
				key = bootSequenceKey,
				actions = {
					new ACardOffering() {
						amount = 3,
						rarityOverride = Rarity.uncommon,
						canSkip = false,
						isEvent = true
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequence_Offer3Rare","Gain 1 random rare card"),
				key = bootSequenceKey,
				actions = {
					new ACardOffering() {
						// amount 1 combined with the rare override yields a single rare card,
						// matching the "Gain 1 random rare card" text.
						amount = 1,
						rarityOverride = Rarity.rare,
						canSkip = false,
						isEvent = true
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequence_CommonArtifact","Gain 1 common artifact"),
				key = bootSequenceKey,
				actions = {
					new AArtifactOffering() {
						// The artifact pool is limited to Common.
						amount = 1,
						limitPools = new List<ArtifactPool>() { ArtifactPool.Common }
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequence_Upgrade","Upgrade a card"),
				key = bootSequenceKey,
				actions = {
					new AUpgradeCardSelect()
				}
			},
			new Choice() {
				label = Loc.T("BootSequence_Upgrade2A","Upgrade 2 random cards to type A"),
				key = bootSequenceKey,
				actions = {
					new AUpgradeCardRandom()
					{
						// The random upgrade is forced to path A on two cards. The next option
						// mirrors it with path B.
						upgradePath = Upgrade.A,
						count = 2,
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequence_Upgrade2B","Upgrade 2 random cards to type B"),
				key = bootSequenceKey,
				actions = {
					new AUpgradeCardRandom()
					{
						// This is the B-path twin of the option above. Only upgradePath differs.
						upgradePath = Upgrade.B,
						count = 2,
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequence_Remove2Cards","Remove 2 cards"),
				key = bootSequenceKey,
				actions = {
					new ARemoveCard()
					{
						
					},
					new ARemoveCard()
					{
						omitFromTooltips = true
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequence_Gain1of3Common","Remove a card, then gain 1 of 3 common cards"),
				key = bootSequenceKey,
				actions = {
					new ARemoveCard()
					{
						
					},
					new ACardOffering() {
						amount = 3,
						rarityOverride = Rarity.common,
						canSkip = false,
						isEvent = true
					}
				}
			},
            new Choice()
            {
                label = Loc.T("BootSequence_GainHull","Gain 3 <c=hull>max hull</c>"),
                key = bootSequenceKey,
                actions = {
                    new AShipUpgrades(){
                        // The max hull rise and the matching heal of 3 raise current hull along
                        // with the cap.
                        actions = {
                            new AHullMax()
                            {
                                // The new hull is granted as health as well as capacity by the
                                // AHeal of 3 that follows.
                                amount = 3,
                                targetPlayer = true
                            },
                            new AHeal()
                            {
                                healAmount = 3,
                                targetPlayer = true
                            }
                        }
                    }
                }
            }
		};

        // The filter tests for the ShieldPrep type, which the label displays as WARP PREP.
        var warpPrepArtifacts = s.EnumerateAllArtifacts().Where(r => r is ShieldPrep).ToList();
        // The boss-artifact swap is only possible when there is a ShieldPrep to give up.
        if (warpPrepArtifacts.Count > 0)
		{
            // Adding it before the shuffle gives it the same odds as any other option of landing
            // in the three shown.
            bootSequenceOptions.Add(new Choice()
            {
                label = Loc.T("BootSequence_ReplaceWithBossArtifact","Replace <c=artifact>WARP PREP</c> with a boss artifact"),
                key = bootSequenceKey,
                actions = {
                    new ALoseArtifact() {
                        // Removal is by the type's key string "ShieldPrep", which must match
                        // ShieldPrep's Key() for the removal to hit the right artifact.
                        artifactType = "ShieldPrep"
                    },
                    new AArtifactOffering()
                    {
						amount = 1,
						canSkip = false,
						limitPools = new List<ArtifactPool>() { ArtifactPool.Boss }
                    }
                }
            });
        }

		// The list is shuffled deterministically by bootSequenceRand and then cut. With 9 or 10
		// options, exactly 3 are shown.
		return bootSequenceOptions.Shuffle(bootSequenceRand).Take(3).ToList();
	}

	/// <summary>
	/// The penalty counterpart of BootSequence. The player must pick one of three drawbacks: a
	/// Debris card, 2 less max hull, or 1 less max shield.
	/// </summary>
	public static List<Choice> BootSequenceDownside(State s)
	{
		// This offset differs from BootSequence's, so the order here is independent of the reward
		// draw.
		Rand bootSequenceRand = new Rand(s.rngCurrentEvent.seed + 439591285U);

		// All penalties share the "BootSequence" story key.
		string bootSequenceKey = "BootSequence";
		// There are exactly three options, so the Take(3) below keeps all of them. The shuffle
		// only changes their order.
		List<Choice> bootSequenceOptions = new List<Choice>()
		{
			// big negative
            new Choice() {
				label = Loc.T("BootSequenceDownsideDebris","<c=downside>Gain 1 <c=trash>Debris</c></c>"),
				key = bootSequenceKey,
				actions = {
					new AAddCard()
					{
						// NonTempTrash is added once to the deck.
						amount = 1,
						card = new NonTempTrash()
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequenceDownsideMaxHull","<c=downside>Lose 2 <c=hull>max hull</c></c>"),
				key = bootSequenceKey,
				actions = {
					new AHullMax()
					{
						// This AHullMax is queued directly rather than inside AShipUpgrades,
						// unlike the max hull gains elsewhere.
						amount = -2,
						targetPlayer = true
					}
				}
			},
			new Choice() {
				label = Loc.T("BootSequenceDownsideMaxShield","<c=downside>Lose 1 <c=keyword>max shield</c></c>"),
				key = bootSequenceKey,
				actions = {
					new AShieldMax()
					{
						// The negative amount lowers max shield by 1.
						amount = -1,
						targetPlayer = true
					}
				}
			},
		};

		// The shuffle reorders the three penalties. Nothing is dropped.
		return bootSequenceOptions.Shuffle(bootSequenceRand).Take(3).ToList();
	}
	
	/// <summary>
	/// Accepting always yields one forced artifact pick. Its alternative outcome (keyChance) also
	/// queues ADanger. Declining does nothing.
	/// </summary>
	public static List<Choice> CafeSmuggler(State s)
	{
		return new List<Choice>() {
			new Choice() {
                // The chance on the accepting option is 0.75 when GetHardEvents() is true and 0.5
                // otherwise.
                label = Loc.T("CafeSmuggler_Yes","Sure!"),
				chance = s.GetHardEvents() ? 0.75 : 0.5,
				key = "CafeSmuggler_Yes_NoFight",
				actions = {
					new AArtifactOffering()
					{
						// canSkip = false means the artifact must be taken in either outcome.
						amount = 1,
						canSkip = false
					}
				},
				keyChance = "CafeSmuggler_Yes_YesFight",
				actionsChance = {
					new AArtifactOffering()
					{
						// This is the same offering as the safe outcome. ADanger follows it in
						// this outcome only.
						amount = 1,
						canSkip = false
					},
					new ADanger()
				}
			},
			new Choice() {
				label = Loc.T("CafeSmuggler_No","Nah."),
				key = "CafeSmuggler_No"
			}
		};
	}

	/// <summary>
	/// The single follow-up choice for the smuggler's fight branch. It starts combat against a
	/// HeavyFighter.
	/// </summary>
	public static List<Choice> CafeSmugglerEnterCombat(State s) {
		// A one-element list, so the player has no way to avoid the fight here.
		return new List<Choice> {
			new Choice() {
				// The label is localized under the CafeSmuggler_EnterCombat key.
				label = Loc.T("CafeSmuggler_EnterCombat","I knew it!!!"),
				key = "CafeSmuggler_EnterCombat",
				actions = {
					new AStartCombat() {
						// A new HeavyFighter is constructed for each call.
						ai = new HeavyFighter()
					}
				}
			}
		};
	}

	/// <summary>
	/// Builds one card-offer choice per crew member, each limited to that member's deck, followed
	/// by a refusal.
	/// </summary>
	public static List<Choice> ChoiceCardRewardOfYourColorChoice(State s)
	{
		// The offer shows 2 cards when GetHardEvents() is true, otherwise 3.
		int offeringAmount = s.GetHardEvents() ? 2 : 3;
		// The label colours the crew name with the deck key, or with "ffffff" when deckType is
		// null.
		List<Choice> cardReward = s.characters.Select(ch => new Choice() { 
			label = Loc.T("ChoiceCardRewardOfYourColorChoice_Yes",
				"Obtain one of {2} <c={0}>{1}</c> cards.",	ch.deckType?.Key() ?? "ffffff",  Character.GetDisplayName(ch.type,s).ToUpperInvariant(), offeringAmount),
			key = ("ChoiceCardRewardOfYourColorChoice_"+ch.deckType?.Key())
				        is var k && DB.story.all.ContainsKey(k)
				        ? k : "ChoiceCardRewardOfYourColorChoice_colorless",
			actions = {
				new ACardOffering() {
					// limitDeck takes the crew member's deckType directly, which can be null.
					amount = offeringAmount,
					limitDeck = ch.deckType,
					canSkip = false,
					isEvent = true
				} }
		 }).ToList();
		// The refusal is appended after the per-character choices, so it is always last.
		cardReward.Add(new Choice() { 
			label = Loc.T("ChoiceCardRewardOfYourColorChoice_No", "I don't trust this!"),
			key = "ChoiceCardRewardOfYourColorChoice_No"
		});
		// With no crew the list holds only the refusal.
		return cardReward;
	}

	/// <summary>
	/// Trades hull for artifacts. Lose 1 HP for one common artifact, or 3 HP for a pick among 3
	/// (hard) or 4 common artifacts.
	/// </summary>
	public static List<Choice> ChoiceHPForArtifact(State s)
	{ 
		// The cost of the quick grab.
		int smallHP = 1;
		// The cost of the longer search.
		int bigHP = 3;
        // The number of artifacts offered in the longer search: 3 when GetHardEvents() is true,
        // otherwise 4.
        int artifactAmount = s.GetHardEvents() ? 3 : 4;
		// The order is fixed: small trade, large trade, then refusal.
		List<Choice> items = new List<Choice>();
		// With amount 1, the player receives the single common artifact offered.
		items.Add(new Choice()
			{
				label = Loc.T("ChoiceHPForArtifact_YesSmall",
                           "Grab the first thing you can find!\n<c=hurt> - Lose {0} HP,</c> <c=heal>Gain 1 artifact</c>", smallHP),
				key = "ChoiceHPForArtifact_YesSmall",
				actions = {
					new AHurt()
					{
						// The hurt is queued before the offering, so the HP loss lands first.
						hurtAmount = smallHP,
						targetPlayer = true
					},
					new AArtifactOffering() {
						amount = 1,
						limitPools = new List<ArtifactPool>() { ArtifactPool.Common }
					}
				}
			});
		// Both amounts are passed to the label, so the text always matches the values the actions
		// use.
		items.Add(new Choice()
			{
				label = Loc.T("ChoiceHPForArtifact_YesLarge",
                           "Let's look around for a bit.\n<c=hurt> - Lose {0} HP,</c> <c=heal>Gain 1 of {1} artifacts</c>", bigHP, artifactAmount),
				key = "ChoiceHPForArtifact_YesLarge",
				actions = {
					new AHurt()
					{
						// This uses the bigHP cost with the wider artifact pick.
						hurtAmount = bigHP,
						targetPlayer = true
					},
					new AArtifactOffering() {
						amount = artifactAmount,
						limitPools = new List<ArtifactPool>() { ArtifactPool.Common }
					}
				}
			});
		// The refusal carries no actions.
		items.Add(new Choice()
			{
				label = Loc.T("ChoiceHPForArtifact_No", "It's not worth it. Let's go."),
				key = "ChoiceHPForArtifact_No"
			});
		// All three options are always present.
		return items;
	}

	/// <summary>
	/// Offers to swap any current crew member for a random unlocked character who is not on the
	/// crew. With no such character, only the refusal appears.
	/// </summary>
	public static List<Choice> CrystallizedFriendEvent(State s)
	{
		// A fixed offset to the event seed, so the same friend is found for the same event.
		Rand crystallizedFriendRand = new Rand(s.rngCurrentEvent.seed + 40455781U);
		// Candidates are the unlocked decks not already used by any crew member. Duplicates of
		// current crew can't be picked.
		List<Deck> possibleCharacters = s.storyVars.GetUnlockedChars().Where(dt => !s.characters.Any(ch => ch.deckType == dt)).ToList();

		List<Choice> crystallizedFriendOptions = new List<Choice>();
		// If every unlocked character is already aboard, the replacement choices are skipped
		// entirely.
		if (possibleCharacters.Count > 0)
		{
			// Random draws one deck from the candidate list using the seeded Rand.
			Deck foundCharacter = possibleCharacters.Random(crystallizedFriendRand);
			
			// The key is "CrystallizedFriendEvent_" plus the found deck's key when DB.story.all
			// contains it, otherwise the "_colorless" fallback.
			string choiceKey = ("CrystallizedFriendEvent_" + foundCharacter.Key()) is var k && DB.story.all.ContainsKey(k)
					        ? k : "CrystallizedFriendEvent_colorless";

			// One choice per crew member. Every replacement shares choiceKey and the same found
			// character.
			crystallizedFriendOptions.AddRange(s.characters.Select(ch => new Choice()
			{
				label = Loc.T("CrystallizedFriendEvent_{1}","Replace <c={0}>{1}</c> with <c={2}>{3}</c>", ch.deckType?.Key() ?? "ffffff" ,
					             Character.GetDisplayName(ch.type,s).ToUpperInvariant(), foundCharacter.Key(), Character.GetDisplayName(foundCharacter, s).ToUpperInvariant()),
                key = choiceKey,
                actions = {
					new ARemoveCharacter()
					{
                        // The crew member must have a deck type. The null-forgiving Value throws
                        // while the list is being built if deckType is null.
                        deck = ch.deckType!.Value
					},
					new AAddCharacter()
					{
                        deck = foundCharacter
					},
					new CrystalizeFriendBgPoof() { }
				}
			}));
		}

		// The refusal is always appended last, so the list is never empty.
		crystallizedFriendOptions.Add(new Choice()
			{
				label = Loc.T("CrystallizedFriendEvent_Refuse","They'll be fine."),
				key = "CrystallizedFriendEvent_Refuse"
			});

		// The result has at most crew count + 1 entries.
		return crystallizedFriendOptions;
	}

	/// <summary>
	/// Offers one of two crystal ship parts, a cannon or missiles, appended to the right end of the
	/// player's ship, or to decline.
	/// </summary>
	public static List<Choice> CrystalPartEvent(State s)
	{
		// The options are added in a fixed order: cannon, missiles, decline.
		List<Choice> crystalPartOptions = new List<Choice>();
		// On hard events both crystal parts are brittle (the tooltips say so). Both are always
		// breakable by stun.
		var CrystalCannonPart = new Part()
		{
			type = PType.cannon,
			skin = "cannon_freezeB",
			key = "freddyCannon",
			damageModifier = s.GetHardEvents() ? PDamMod.brittle : PDamMod.none,
			stunModifier = PStunMod.breakable
		};
		// This part mirrors the cannon except for type, skin and key.
		var CrystalMissilePart = new Part()
		{
			type = PType.missiles,
			skin = "missiles_freezeB",
			key = "freddyMissiles",
			damageModifier = s.GetHardEvents() ? PDamMod.brittle : PDamMod.none,
			stunModifier = PStunMod.breakable
		};
		// The tooltip action comes before the ship upgrade, and receives the same hard-mode flag
		// that set the part modifiers.
		crystalPartOptions.Add(new Choice()
            {
                label = "give me cannon also this isn't loc'd",
				key = "CrystalPartEvent_Cannon",
                actions =
                {
                    new ACrystalPartEventTooltipsAction()
                    {
                        // This flag is evaluated from the same GetHardEvents() call pattern as
                        // damageModifier, so the tooltip and the part agree.
                        hardMode = s.GetHardEvents(),
                    },
                    new AShipUpgrades()
                    {
                        actions =
                        {
                            new AInsertPart()
                            {
                                // Inserting at parts.Count appends the part after the current
                                // rightmost part.
                                targetPlayer = true,
                                x = s.ship.parts.Count,
                                part = CrystalCannonPart
                            }
                        }
                    }
                }
            });
		// The missile option is built the same way with CrystalMissilePart.
		crystalPartOptions.Add(new Choice()
			{
                label = "give me missiles also this isn't loc'd",
				key = "CrystalPartEvent_Missiles",
                actions =
                {
                    new ACrystalPartEventTooltipsAction()
                    {
                        // As with the cannon, this reflects whether the part is brittle.
                        hardMode = s.GetHardEvents(),
                    },
                    new AShipUpgrades()
                    {
                        actions =
                        {
                            new AInsertPart()
                            {
                                // This insert also lands at the right end of the ship.
                                targetPlayer = true,
                                x = s.ship.parts.Count,
                                part = CrystalMissilePart
                            }
                        }
                    }
                }
			});
		// The decline option carries no actions.
		crystalPartOptions.Add(new Choice()
			{
				label = "nah also this isn't loc'd",
				key = "CrystalPartEvent_No"
			});
		// The result always has exactly three entries.
		return crystalPartOptions;
	}

	/// <summary>
	/// Offers Leech cards. One is free. Two cost a fraction of current hull. The player can also
	/// decline.
	/// </summary>
	public static List<Choice> DraculaTime(State s)
	{
		// Math.Round uses banker's rounding. Hull 5 at 0.3 gives 1.5, which rounds to 2. Hull 15
		// at 0.3 gives 4.5, which rounds to 4. On hard, hull 10 at 0.6 gives 6.
		int hullDrainAmount = (int)Math.Round(s.ship.hull * (s.GetHardEvents() ? 0.6 : 0.3));

		// Both accept options share the "DraculaTime_After" key.
		List<Choice> draculaTimeOptions = new List<Choice>();
		// The free option adds one card.
		draculaTimeOptions.Add(new Choice()
			{
				label = Loc.T("DraculaTime_ALittle","Just a little.\n<c=heal> - Gain a <c=card>Leech</c></c>"),
				key = "DraculaTime_After",
				actions = {
					new AAddCard()
					{
						// One DraculaCard is added with callItTheDeckNotTheDrawPile set.
						card = new DraculaCard(),
						callItTheDeckNotTheDrawPile = true
					}
				}
			});
		// The label picks the hard or normal text so the stated percentage matches the multiplier
		// used above.
		draculaTimeOptions.Add(new Choice()
			{
				label =  s.GetHardEvents() ? 
		                Loc.T("DraculaTime_ALotHard","Ok, I'll take a lot.\n<c=heal> - Gain two <c=card>Leeches</c></c>, </c><c=hurt>lose 60% hull ({0})</c>",hullDrainAmount) :
		                Loc.T("DraculaTime_ALot","Ok, I'll take a lot.\n<c=heal> - Gain two <c=card>Leeches</c></c>, </c><c=hurt>lose 30% hull ({0})</c>",hullDrainAmount),
				key = "DraculaTime_After",
				actions = {
					new AHurt()
					{
						// The drain is fixed when the list is built from current hull, not
						// recomputed when chosen.
						hurtAmount = hullDrainAmount,
						targetPlayer = true
					},
					new AAddCard()
					{
						card = new DraculaCard(),
						callItTheDeckNotTheDrawPile = true
					},
					new AAddCard()
					{
						card = new DraculaCard(),
						omitFromTooltips = true
					}
				}
			});
		// The refusal has its own key, "DraculaTime_No".
		draculaTimeOptions.Add(new Choice()
			{
				label = Loc.T("DraculaTime_NoThanks","No thanks, Dracula!"),
				key = "DraculaTime_No"
			});
		// Three options are always returned.
		return draculaTimeOptions;
	}

	/// <summary>
	/// Offers to duplicate a chosen deck card once for free, or four times at a max hull cost.
	/// </summary>
	public static List<Choice> DupeEvent(State s)
	{
		// The cost is stored as a negative number so it can be passed straight to AHullMax: -4
		// when GetHardEvents() is true, otherwise -3.
		int dupExtraCost = s.GetHardEvents() ? -4 : -3;
		
		// The options are built in order: one copy, four copies, refuse.
		List<Choice> dupeOptions = new List<Choice>();
		// A free single duplicate.
		dupeOptions.Add(new Choice()
		{
			label = Loc.T("DupeEvent_One","Duplicate a card in your deck."),
			key = "DupeEvent_One",
			actions = new List<CardAction>()
			{
				new ACardSelect()
				{
					// CardSelectDuplicate is run on the card the player selects from the deck.
					browseAction = new CardSelectDuplicate()
					{
						count = 1
					},
					browseSource = CardBrowse.Source.Deck
				}
			}
		});
		// The label negates the cost, so -3 is displayed as "Lose 3 max hull."
		dupeOptions.Add(new Choice()
			{
				label = Loc.T("DupeEvent_Four","Duplicate a card in your deck <c=keyword>four times</c>. <c=downside>Lose {0} max hull.</c>",dupExtraCost*-1),
				key = "DupeEvent_Four",
				actions = new List<CardAction>()
				{
					new ACardSelect()
					{
						// count = 4 makes four copies of the one selected card.
						browseAction = new CardSelectDuplicate()
						{
							count = 4
						},
						browseSource = CardBrowse.Source.Deck
					},
					new AShipUpgrades()
					{
						actions = {
							new AHullMax()
							{
								// This passes the negative cost, lowering max hull by 3 or 4.
								amount = dupExtraCost,
								targetPlayer = true
							}
						}
					}
				}
			});
		// The refusal uses an explicitly empty action list.
		dupeOptions.Add(new Choice()
			{
				label = Loc.T("DupeEvent_No","Mmm... no thanks."),
				key = "DupeEvent_No",
				actions = new List<CardAction>() {}
			});
		// Three options are always returned.
		return dupeOptions;
	}

	/// <summary>
	/// Three options, each adding one ephemeral card: repairs, cannon or dodge. All lead to the
	/// same story key, and there is no way to decline.
	/// </summary>
	public static List<Choice> EphemeralCardGift(State s)
	{
		return new List<Choice>() {
			new Choice()
			{
				// Healing adds EphemeralRepairs.
				label = Loc.T("EphemeralCardGift_Healing","Healing."),
				key = "EphemeralCardGift_After",
				actions = {
					new AAddCard()
					{
						// showCardTraitTooltips is set on every option here, presumably so the
						// ephemeral trait is explained.
						card = new EphemeralRepairs(),
						showCardTraitTooltips = true,
						callItTheDeckNotTheDrawPile = true
					},
				}
			},
			new Choice()
			{
				label = Loc.T("EphemeralCardGift_Damage","Damage."),
				key = "EphemeralCardGift_After",
				actions = {
					new AAddCard()
					{
						// Damage adds EphemeralCannon.
						card = new EphemeralCannon(),
						showCardTraitTooltips = true,
						callItTheDeckNotTheDrawPile = true
					},
				}
			},
			new Choice()
			{
				label = Loc.T("EphemeralCardGift_Evasion","Evasion."),
				key = "EphemeralCardGift_After",
				actions = {
					new AAddCard()
					{
						// Evasion adds EphemeralDodge.
						card = new EphemeralDodge(),
						showCardTraitTooltips = true,
						callItTheDeckNotTheDrawPile = true
					},
				}
			}
		};
	}

    /// <summary>
    /// True when at least one deck card reports IsUpgradable(). An empty deck gives false. NewShop
    /// and UpgradeRandomAOrB only add a pick-a-card upgrade when this holds.
    /// </summary>
    private static bool IsSafeToOfferUpgradeCardSelect(State s)
    {
        // Any stops at the first upgradable card.
        return s.deck.Any(c => c.IsUpgradable());
    }

	/// <summary>
	/// Offers card picks from up to three characters who are unlocked but not on the crew, plus a
	/// refusal.
	/// </summary>
	public static List<Choice> ForeignCardOffering(State s)
	{
		// The seed offset is specific to this event, so the three decks shown are stable for a
		// given event seed.
		Rand foreignCardOfferingRand = new Rand(s.rngCurrentEvent.seed + 2345897U); 
		// The offer shows 2 cards when GetHardEvents() is true, otherwise 3.
		int offeringAmount = s.GetHardEvents() ? 2 : 3;
		// Three or fewer deck choices come first, then the refusal.
		List<Choice> foreignCardOptions = new List<Choice>();

		// The pipeline filters out crew decks, maps each remaining deck to a choice, shuffles, and
		// takes at most three. With one eligible deck, only one choice is added.
		foreignCardOptions.AddRange(s.storyVars.GetUnlockedChars()
		                            .Where(dt => !s.characters.Any(ch => ch.deckType == dt))
		                            .Select(deckType => new Choice() {
				label = Loc.T("ForeignCardOffering_Yes","Take one of {2} <c={0}>{1}</c> cards.",deckType, Character.GetDisplayName(deckType, s).ToUpperInvariant(), offeringAmount),
				key = "ForeignCardOffering_After",
				actions = {
					new ACardOffering() {
						// canSkip is not set here, unlike most other card offerings in these
						// events.
						amount = offeringAmount,
						limitDeck = deckType,
						isEvent = true
					}
				}
			})
		                            .ToList()
		                            .Shuffle(foreignCardOfferingRand)
		                            .Take(3));

		// The refusal is always present, so the list has 1 to 4 entries.
		foreignCardOptions.Add(new Choice() {
			label = Loc.T("ForeignCardOffering_Refuse","No thanks."),
			key = "ForeignCardOffering_Refuse"
		});
		// Returns the foreign deck choices followed by the refusal.
		return foreignCardOptions;
	}

	/// <summary>
	/// A single choice that starts combat against ForestBandit. The label is not passed through
	/// Loc.T.
	/// </summary>
	public static List<Choice> ForestDemo(State s)
	{
		// A one-element list, so there is no alternative to the fight.
		return new List<Choice>() {
			new Choice() {
				// A literal label with key "...".
				label = "Okay let's do this",
				key = "...",
				actions = {
					new AStartCombat() {
						// A new ForestBandit is built per call.
						ai = new ForestBandit()
					}
				}
			}
		};
	}

	/// <summary>
	/// One rare-card offer per crew member, limited to that member's deck, plus a refusal.
	/// </summary>
	public static List<Choice> FreddyMerchantry(State s)
	{
		// The offer shows 2 cards when GetHardEvents() is true, otherwise 3.
		int offeringAmount = s.GetHardEvents() ? 2 : 3;
		// The label's colour falls back to "ffffff" when the crew member has no deck type.
		List<Choice> freddyMerchantryChoices = s.characters.Select(ch => new Choice() {
			label = Loc.T("FreddyMerchantry_Item","Obtain one of {0} rare <c={1}>{2}</c> cards.", offeringAmount, ch.deckType?.Key() ?? "ffffff", Character.GetDisplayName(ch.type,s).ToUpperInvariant()),
			key = "FreddyMerchantry_Yes",
			actions = {
				new ACardOffering() {
					// rarityOverride forces rare cards, and canSkip = false forces a pick.
					amount = offeringAmount,
					limitDeck = ch.deckType,
					canSkip = false,
					rarityOverride = Rarity.rare,
					isEvent = true
				} }
		 }).ToList();
		// The refusal is appended after all crew options.
		freddyMerchantryChoices.Add(new Choice() {
			label = Loc.T("FreddyMerchantry_No", "No thanks."),
			key = "FreddyMerchantry_No"
		});
		// Returns crew count + 1 choices.
		return freddyMerchantryChoices;
	}

	/// <summary>
	/// Two options and no refusal: the ScrapArmor artifact, or a repair of half max hull.
	/// </summary>
	public static List<Choice> GarboGirlShop(State s) {
		// Integer half of max hull, rounded down. 13 gives 6.
		int hullHeal = (s.ship.hullMax / 2);

		return new List<Choice>() {
			new Choice() {
				// This option grants the ScrapArmor artifact directly, with no offering screen.
				label = Loc.T("GarboGirlShop_ScrapArmor", "Extra spicy!!!"),
				key = "GarboGirlShop_ScrapArmor",
				actions = {
					new AAddArtifact()
					{
						// A new ScrapArmor instance is added.
						artifact = new ScrapArmor()
					}
				}
			},
			new Choice() {
                label = Loc.T("GarboGirlShop_Heal", "Uh, regular please."),
				key = "GarboGirlShop_Heal",
				actions = {
					new AShipUpgrades() {
						// The heal is wrapped in AShipUpgrades like the other permanent repairs
						// here.
						actions = {
							new AHeal()
							{
								// extraArt is set to "garbogirl" on this heal only.
								healAmount = hullHeal,
								targetPlayer = true,
								extraArt = "garbogirl"
							}
						}
					}
				}
			}
		};
	}

	/// <summary>
	/// Two options and no refusal: one forced rare card, or removing a card.
	/// </summary>
	public static List<Choice> GrandmaShop(State s)
	{
		return new List<Choice>() {
			new Choice() {
				// The label drops "upgraded" on hard, matching overrideUpgradeChances below.
				label = s.GetHardEvents() ?
		                Loc.T("GrandmaShop_RareHard","One treat please!\n<c=heal>-Gain one random rare card</c>") :
		                Loc.T("GrandmaShop_Rare","One treat please!\n<c=heal>-Gain one random upgraded rare card</c>"),
				key = "GrandmaShop_Rare",
				actions = {
					new ACardOffering()
					{
						// A single forced rare card. overrideUpgradeChances is true only when
						// GetHardEvents() is false.
						amount = 1,
						canSkip = false,
						rarityOverride = Rarity.rare,
						overrideUpgradeChances = !s.GetHardEvents(),
						isEvent = true
					}
				}
			},
			new Choice() {
                label = Loc.T("GrandmaShop_Trash","Can we use your trash can?\n<c=heal>-Remove a card"),
				key = "GrandmaShop_Trash",
				actions = {
					new ARemoveCard()
					{
						
					}
				}
			}
		};
	}

	/// <summary>
	/// A mid-combat duel offer. Both answers queue AKnightHonor and differ only in acceptedADuel.
	/// </summary>
	public static List<Choice> KnightCombatChoices(State s) {
		// Two choices, with no option to ignore the offer.
		return new List<Choice> {
			new Choice() {
                // Accepting sets acceptedADuel = true.
                label = Loc.T("Knight_Midcombat_YesPlease","We accept!"),
				key = "Knight_Midcombat_Yes",
				actions = {
					new AKnightHonor()
					{
						// The flag is what separates the outcomes. The actions are otherwise
						// identical.
						acceptedADuel = true
					}
				}
			},
			new Choice() {
                label = Loc.T("Knight_Midcombat_NoThanks","No way!"),
				key = "Knight_Midcombat_No",
				actions = {
					new AKnightHonor()
					{
						// Refusing still runs AKnightHonor, just with false.
						acceptedADuel = false
					}
				}
			}
		};
	}

	/// <summary>
	/// For each crew member who has cards of their deck, offers to destroy one random such card.
	/// The alternative is losing half the current hull.
	/// </summary>
	public static List<Choice> LoseCharacterCard(State s) {
		// At most one choice per crew member, then the jettison option.
		List<Choice> loseCharacterCardChoices = new List<Choice>();
		// Crew are visited in list order, which sets the order of the choices.
		foreach (Character character in s.characters)
		{
			// A card belongs to a character when its meta deck equals that character's deckType.
			var characterCards = s.deck.Where(card => card.GetMeta().deck == character.deckType).ToList();

			// Characters without any matching card get no option.
			if (characterCards.Count() > 0)
			{
				// A fresh Rand with the same seed is built per character, so each pick does not
				// depend on how many earlier characters drew.
				Rand loseCharacterCardRand = new Rand(s.rngCurrentEvent.seed + 82347501U);
				// Random picks one card from this character's cards.
				Card cardToLose = characterCards.Random(loseCharacterCardRand);
				
				// The key is "LoseCharacterCard_" plus the card's deck key when DB.story.all
				// contains it, otherwise "LoseCharacterCard_colorless".
				string cardKey = ("LoseCharacterCard_" + cardToLose.GetMeta().deck.Key()) is var k && DB.story.all.ContainsKey(k)
						        ? k : "LoseCharacterCard_colorless";
				
				// The label colours the card's full display name with its deck key.
				loseCharacterCardChoices.Add(new Choice() {
					label = Loc.T("LoseCharacterCard_Yes","Lose <c={0}>{1}</c>.", cardToLose.GetMeta().deck.Key(), cardToLose.GetFullDisplayName()),
					key = cardKey,
					actions = {
						new ADestroyCard()
						{
							// The card is targeted by uuid, so the exact copy shown is destroyed
							// even if duplicates exist.
							uuid = cardToLose.uuid
						}
					}
				});
			}
		}

		// Integer half of current hull, rounded down. Hull 7 costs 3.
		int throwAwayCost = s.ship.hull / 2;
		// The jettison option is always appended, so the list is never empty.
		loseCharacterCardChoices.Add(new Choice() {
            label = Loc.T("LoseCharacterCard_No","Jettison part of the hull!\n<c=downside>-Lose half your hull ({0}).", throwAwayCost),
			key = "LoseCharacterCard_No",
			actions = {
				new AHurt()
				{
					// The hurt amount is fixed at build time from the current hull.
					hurtAmount = throwAwayCost,
					targetPlayer = true //true, cuz it's your ship. And target self causes you to hit yourself with your own shots.
				}
			}
		});
		return loseCharacterCardChoices;
	}

	/// <summary>
	/// Builds the shop menu. Each service is added only when it can apply, and a skip option always
	/// comes last.
	/// </summary>
	public static List<Choice> NewShop(State s) {
		List<Choice> items = new List<Choice>();
		// The actual heal is half of max hull, rounded down.
		int hullHeal = s.ship.hullMax / 2;

		// shownHullHeal is used only for the label. The queued AHeal still receives hullHeal.
		int shownHullHeal = hullHeal;
		// Each artifact adds its delta to the running total and sees the amounts added before it.
		// With base 6, an artifact returning 2 makes it 8, and the next artifact is asked about 8.
		foreach(Artifact artifact in s.EnumerateAllArtifacts())
		{
			// The final true argument is passed to every artifact's ModifyHealAmount.
			shownHullHeal += artifact.ModifyHealAmount(shownHullHeal, s, true);
		}

		// Repair is offered only when the ship is damaged.
		if (s.ship.hull < s.ship.hullMax)
		{
			// The label shows the adjusted number, while the action carries the base amount.
			items.Add(new Choice() {
				label = Loc.T("NewShop_Heal","Repair <c=heal>{0}</c> hull", shownHullHeal),
				key = ".shopHeal",
				actions = {
					new AShipUpgrades() {
						actions = {
							new AHeal()
							{
								// This is the unadjusted half of max hull.
								healAmount = hullHeal,
								targetPlayer = true
							}
						}
					}
				}
			});
		}

		// Card removal needs at least one card in the deck.
		if (s.deck.Count > 0)
		{
			// A single removal.
			items.Add(new Choice() {
				label = Loc.T("NewShop_RemoveCard","Remove a card"),
				key = ".shopRemoveCard",
				actions = {
					new ARemoveCard()
					{
						
					}
				}
			});
		}

		// The two-card removal needs at least two cards.
		if (s.deck.Count > 1)
		{
			// Exact type match against s.artifacts, so subclasses of JettisonHatch do not qualify.
			if (s.artifacts.Any(a => a.GetType() == typeof(JettisonHatch)))
			{
				// Two removal actions are queued back to back.
				items.Add(new Choice() {
					label = Loc.T("NewShop_RemoveTwoCards","Remove two cards"),
					key = ".shopRemoveTwoCards",
					actions = {
						new ARemoveCard()
						{
							
						},
						new ARemoveCard()
						{
							
						}
					}
				});
			}
		}

		// The upgrade service appears only if some card can still be upgraded.
		if (IsSafeToOfferUpgradeCardSelect(s))
		{
			// AUpgradeCardSelect lets the player pick the card.
			items.Add(new Choice() {
				label = Loc.T("NewShop_UpgradeCard","Upgrade a card"),
				key = ".shopUpgradeCard",
				actions = {
					new AUpgradeCardSelect()
				}
			});
		}
		// Needs runCount of 3 or more and winCount of 2 or more.
		if (s.storyVars.runCount > 2 && s.storyVars.winCount > 1)
		{
			// The colour tag wraps the localized text rather than being part of it. There are no
			// actions. The key leads to the ShopFightBackOut confirmation, which reuses
			// ".shopAboutToDestroyYou".
			items.Add(new Choice()
			{
                label = "<c=textFightShopkeep>" + Loc.T("NewShop_Fight","Fight me") + "</c>",
				key = ".shopAboutToDestroyYou"
			});
		}
		// Skipping goes through a confirmation step whose "yes" in ShopSkipConfirm uses
		// ".shopSkip".
		items.Add(new Choice() {
			label = Loc.T("NewShop_Skip","No thanks."),
			key = ".shopSkip_Confirm"
		});
		// Always ends with the skip option.
		return items;
	}

	/// <summary>
	/// Confirms leaving the shop. "Yes" uses ".shopSkip", and "No" uses its own key.
	/// </summary>
	public static List<Choice> ShopSkipConfirm(State s) {
		// Two options in a fixed order.
		return new List<Choice>() {
			new Choice() {
                // This key differs from NewShop's ".shopSkip_Confirm", which presents this prompt.
                label = Loc.T("ShopSkipConfirm_Yes","Yeah, see ya!"),
				key = ".shopSkip"
			},
			new Choice() {
                label = Loc.T("ShopSkipConfirm_No","On second thought..."),
				key = "ShopSkipConfirm_No"
			}
		};
	}

	/// <summary>
	/// Confirms the shopkeeper fight. Only the "yes" option starts combat against Shopkeep.
	/// </summary>
	public static List<Choice> ShopFightBackOut(State s) {
		// Two options.
		return new List<Choice> {
			new Choice() {
                // Same key as NewShop's fight option, now with the combat attached.
                label = Loc.T("ShopFightBackOut_Yes","Let's do this."),
				key = ".shopAboutToDestroyYou",
				actions = {
					new AStartCombat()
					{
						// A new Shopkeep enemy is built per call.
						ai = new Shopkeep()
					}
				}
			},
			new Choice() {
                label = Loc.T("ShopFightBackOut_No","Mmmmaybe not."),
				key = "ShopFightBackOut_No"
			}
		};
	}

	/// <summary>
	/// A single reward after beating the shopkeeper. It has no key and grants BrokenGlasses.
	/// </summary>
	public static List<Choice> DefeatedShopkeep(State s) {
		// A one-element list.
		return new List<Choice>() {
			new Choice() {
				// Only the label and actions are set on this choice.
				label = Loc.T("DefeatedShopkeep_TakeThese","Take these..."),
				actions = {
					new AAddArtifact()
					{
						// The artifact is added directly.
						artifact = new BrokenGlasses()
					}
				}
			}
		};
	}

	/// <summary>
	/// Mid-combat naming choice. George and Spike Two queue ARenameSpike with a name value. Riggs
	/// carries no action.
	/// </summary>
	public static List<Choice> RenameSpikeCombatChoices(State s) {
		// Three choices.
		return new List<Choice> {
			new Choice() {
                // The George choice.
                label = Loc.T("Spike_Midcombat_George","George."),
				key = "Spike_Midcombat_George",
				actions = {
					new ARenameSpike()
					{
						// This sets StoryVars.SpikeNames.george.
						spikeName = StoryVars.SpikeNames.george
					}
				}
			},
			new Choice() {
                label = Loc.T("Spike_Midcombat_Riggs","Riggs."),
				key = "Spike_Midcombat_Riggs"
			},
			new Choice() {
                label = Loc.T("Spike_Midcombat_SpikeTwo","Spike Two."),
				key = "Spike_Midcombat_SpikeTwo",
				actions = {
					new ARenameSpike()
					{
						// This sets StoryVars.SpikeNames.spiketwo.
						spikeName = StoryVars.SpikeNames.spiketwo
					}
				}
			}
		};
	}

	/// <summary>
	/// Offers to shuffle the player's ship parts for extra max hull, or to refuse.
	/// </summary>
	public static List<Choice> ReorganizeShip(State s) {
		// Two options.
		List<Choice> items = new List<Choice>();
		// The conditional picks between two full AShipUpgrades blocks rather than varying single
		// fields.
		items.Add(new Choice() {
			label = s.GetHardEvents() ?
	                Loc.T("ReorganizeShip_Yeah","Shuffle me!\n<c=choiceBold> - Shuffle your ship parts and gain 1 max hull</c>") :
	                Loc.T("ReorganizeShip_Yeah_AndHull","Shuffle me!\n<c=choiceBold> - Shuffle your ship parts and gain 2 max hull</c>"),
			key = "ReorganizeShip_Yeah",
			actions = {
				s.GetHardEvents() ? new AShipUpgrades()
				{
					actions = {
							new AShuffleShip()
							{
								// Shuffle first, then grow max hull, then heal by the same amount
								// so current hull rises with the cap. On hard the amounts are 1/1.
								targetPlayer = true
							},
							new AHullMax()
							{
								targetPlayer = true,
								amount = 1
							},
							new AHeal()
							{
								healAmount = 1,
								targetPlayer = true
							}
						}
				} : new AShipUpgrades()
				{
					actions = {
							new AShuffleShip()
							{
								// Without hard events the amounts are 2/2.
								targetPlayer = true
							},
							new AHullMax()
							{
								targetPlayer = true,
								amount = 2
							},
							new AHeal()
							{
								healAmount = 2,
								targetPlayer = true
							}
						}
				}
			}
		});
		// The refusal has no actions.
		items.Add(new Choice() {
			label = Loc.T("ReorganizeShip_No", "Absolutely not."),
			key = "ReorganizeShip_No"
		});
		// Always two entries.
		return items;
	}

	/// <summary>
	/// Uses the choices from RunWinHelpers. If it returns none, a single keyless farewell choice is
	/// added so the list is never empty.
	/// </summary>
	public static List<Choice> RunWinWho(State s) {
		// The list comes from RunWinHelpers.GetChoices and is added to in place.
		List<Choice> items = RunWinHelpers.GetChoices(s);
		// This guard prevents returning an empty choice list.
		if (items.Count == 0)
		{
			// The farewell choice has no key or actions.
			items.Add(new Choice() {
                label = Loc.T("RunWin_NoOneLeft", "See ya next time!")
			});
		}
		return items;
	}
	
	/// <summary>
	/// A card action that makes the enemy ship escape, but only when the enemy AI is a FootballFoe.
	/// </summary>
	public class AFootballEscape : CardAction
	{
		/// <summary>
		/// Zeroes timer and, only against FootballFoe, queues one AEscape targeting the enemy.
		/// Otherwise it does nothing else.
		/// </summary>
		public override void Begin(G g, State s, Combat c)
		{
			// The timer is cleared before the AI check, so it is reset even when no escape is
			// queued.
			timer = 0.0;
			// A type check on the current enemy's AI.
			if (c.otherShip.ai is FootballFoe) {
				// targetPlayer = false points the escape at the other ship.
				c.Queue(new AEscape() {
					targetPlayer = false
				});
			}
		}
	}
	
	/// <summary>
	/// Offers a football match against FootballFoe, or to decline with no actions.
	/// </summary>
	public static List<Choice> SashaFootballChoices(State s) {
		// Two options.
		return new List<Choice> {
			new Choice() {
                // Accepting starts the FootballFoe combat.
                label = Loc.T("Sasha_Midcombat_Choice_Yes", "Sure, why not."),
				key = "Sasha_Midcombat_Yes",
				actions = {
					new AStartCombat() {
						// A new FootballFoe is built per call.
						ai = new FootballFoe()
					}
				}
			},
			new Choice() {
                label = Loc.T("Sasha_Midcombat_Choice_No", "We're kind of busy right now."),
				key = "Sasha_Midcombat_No"
			}
		};
	}
	
	/// <summary>
	/// After winning, the player picks one of three forced common artifacts or the soccer card.
	/// </summary>
	public static List<Choice> SashaYouWin(State s) {
		// Two options and no refusal.
		return new List<Choice> {
			new Choice() {
                // Trophies yield a forced pick from three common artifacts.
                label = Loc.T("Sasha_YouWin_Artifact_Label","Got any trophies?"),
				key = "Sasha_YouWin_Artifact",
				actions = {
					new AArtifactOffering()
					{
						// Limited to the Common pool, with amount 3 and canSkip = false.
						limitPools = new List<ArtifactPool>() { ArtifactPool.Common },
						amount = 3, canSkip = false
					}
				}
			},
			new Choice() {
                label = Loc.T("Sasha_YouWin_Ball_Label","We'll take the ball."),
				key = "Sasha_YouWin_Ball",
				actions = {
					new AAddCard() {
						// The ball adds a SashaSoccerCard to the deck.
						card = new SashaSoccerCard(),
						callItTheDeckNotTheDrawPile = true
					}
				}
			}
		};
	}
	
	/// <summary>
	/// After losing, the player may still take the soccer card or leave.
	/// </summary>
	public static List<Choice> SashaYouLose(State s) {
		// Two options.
		return new List<Choice> {
			new Choice() {
				// This reuses the winning ball key "Sasha_YouWin_Ball" with the same card action.
				label = Loc.T("Sasha_YouLose_Ball_Label","Can we have the ball?"),
				key = "Sasha_YouWin_Ball",
				actions = {
					new AAddCard() {
						// This is identical to the win reward's card.
						card = new SashaSoccerCard(),
						callItTheDeckNotTheDrawPile = true
					}
				}
			},
			new Choice() {
				label = Loc.T("Sasha_YouLose_No_Label","No thanks."),
				key = "Sasha_YouLose_Leave"
			}
		};
	}

	/// <summary>
	/// Helping starts combat with SogginsEvent. Refusing does nothing.
	/// </summary>
	public static List<Choice> Soggins(State s) {
		// Two options.
		return new List<Choice> {
			new Choice() {
				// The help option starts the SogginsEvent combat.
				key = "Soggins_Yeah",
				actions = { 
					new AStartCombat() {
						// A new SogginsEvent enemy is built per call.
						ai = new SogginsEvent()
					}
				},
				label = Loc.T("Soggins_Yeah","Help the toad.\n<c=choiceBold> - Enter... combat?</c>") 
			},
			new Choice() { 
				key = "Soggins_No",
				label = Loc.T("Soggins_No","Do not help.") 
			}
		};
	}
	/// <summary>
	/// Four rewards: a MissileMalware card, a SeekerMissileCard, one common artifact, or nothing.
	/// </summary>
	public static List<Choice> SogginsLivedReward(State s) {
		// The options are in a fixed order.
		return new List<Choice> {
			new Choice() { 
				// The hard drive option adds MissileMalware.
				key = "SogginsLivedReward_HardDrive",
				actions = {
					new AAddCard()
					{
						// The card is added to the deck.
						card = new MissileMalware(),
						callItTheDeckNotTheDrawPile = true
					}
				},
				label = Loc.T("SogginsLivedReward_HardDrive","This hard drive I found earlier!") 
			},
			new Choice() { 
				key = "SogginsLivedReward_Missiles",
				actions = {
					new AAddCard()
					{
						// This option adds SeekerMissileCard.
						card = new SeekerMissileCard(),
						callItTheDeckNotTheDrawPile = true
					}
				},
				label = Loc.T("SogginsLivedReward_Missiles","My precious seeker missiles!") 
			},
			new Choice() { 
				key = "SogginsLivedReward_Artifact",
				actions = {
					new AArtifactOffering()
					{
						// A common artifact offering. canSkip is not set here.
						limitPools = new List<ArtifactPool>() { ArtifactPool.Common },
						amount = 1
					}
				},
				label = Loc.T("SogginsLivedReward_Artifact","An artifact I found!") 
			},
			new Choice() { 
				key = "SogginsLivedReward_Nevermind",
				label = Loc.T("SogginsLivedReward_Nevermind","Nevermind.") 
			},
		};
	}

	
	/// <summary>
	/// Offers one of four fixed cards. On hard, a seeded shuffle keeps three of them. Declining
	/// shares the same story key.
	/// </summary>
	public static List<Choice> ToothCardOffering(State s)
	{
		// This Rand is only consumed on hard events.
		Rand toothCardsRand = new Rand(s.rngCurrentEvent.seed + 4682101U);
		// Every option, refusal included, continues to this one key.
		string toothCardOfferingAfter = "ToothCardOffering_After";
		// The four cards: Buckshot, Waltz, Bruise and Lightning in a Bottle.
		List<Choice> toothCardOptions = new List<Choice>() {
			new Choice() {
				label = Loc.T("ToothCardOffering_Buckshot","Let's try <c=card>Buckshot</c>."),
				key = toothCardOfferingAfter,
				actions = {
					new AAddCard()
					{
						// Each option adds its card to the deck.
						card = new Buckshot(),
						callItTheDeckNotTheDrawPile = true
					}
				}
			},
			new Choice() {
				label = Loc.T("ToothCardOffering_Waltz","Give me <c=card>Waltz</c>."),
				key = toothCardOfferingAfter,
				actions = {
					new AAddCard()
					{
						// This adds WaltzCard.
						card = new WaltzCard(),
						callItTheDeckNotTheDrawPile = true
					}
				}
			},
			new Choice() {
				label = Loc.T("ToothCardOffering_Bruise","How about <c=card>Bruise</c>?"),
				key = toothCardOfferingAfter,
				actions = {
					new AAddCard()
					{
						// This adds BruiseCard.
						card = new BruiseCard(),
						callItTheDeckNotTheDrawPile = true
					}
				}
			},
			new Choice() {
				label = Loc.T("ToothCardOffering_Lightning","<c=card>Lightning in a Bottle</c>, please!"),
				key = toothCardOfferingAfter,
				actions = {
					new AAddCard()
					{
						// This adds LightningBottle.
						card = new LightningBottle(),
						callItTheDeckNotTheDrawPile = true
					}
				}
			}
		};

		// On hard, three of the four are shown in shuffled order. Otherwise all four are shown in
		// the order written.
		List<Choice> toothCardFinalChoicesList = s.GetHardEvents() ? toothCardOptions.Shuffle(toothCardsRand).Take(3).ToList() : toothCardOptions;
		// The refusal is always last, giving 4 entries on hard and 5 otherwise.
		toothCardFinalChoicesList.Add(new Choice() {
			label = Loc.T("ToothCardOffering_No","Yeah, no."),
			key = toothCardOfferingAfter
		});
		// Returns the offered cards followed by the refusal.
		return toothCardFinalChoicesList;
	}
	
	/// <summary>
	/// Two random-upgrade options, path A and path B on two cards each. A pick-a-card upgrade is
	/// added only when the deck has an upgradable card.
	/// </summary>
	public static List<Choice> UpgradeRandomAOrB(State s)
	{
		// These two options are always present.
		List<Choice> upgradeRandomOptions = new List<Choice>() {
			new Choice() {
				label = Loc.T("UpgradeRandomAOrB_A","2 random cards gain Upgrade A"),
				key = "UpgradeRandomAOrB_After",
				actions = {
					new AUpgradeCardRandom()
					{
						// Two random cards take path A.
						upgradePath = Upgrade.A,
						count = 2
					}
				}
			},
			new Choice() {
				label = Loc.T("UpgradeRandomAOrB_B","2 random cards gain Upgrade B"),
				key = "UpgradeRandomAOrB_After",
				actions = {
					new AUpgradeCardRandom()
					{
						// Two random cards take path B.
						upgradePath = Upgrade.B,
						count = 2
					}
				}
			}
		};
		// This guard ensures the selection screen has at least one valid card.
		if (IsSafeToOfferUpgradeCardSelect(s)) {
			// All three options share the "UpgradeRandomAOrB_After" key.
			upgradeRandomOptions.Add(new Choice() {
				label = Loc.T("UpgradeRandomAOrB_Choose","Choose a card to upgrade"),
				key = "UpgradeRandomAOrB_After",
				actions = {
					new AUpgradeCardSelect()
				}
			});
		}
		// Returns two or three choices.
		return upgradeRandomOptions;
	}

	/// <summary>
	/// Offers to flip a card's upgrade from A to B or from B to A, each at the price of a
	/// TrashAnnoyance card. Each direction appears only if the deck holds a card with the matching
	/// upgrade.
	/// </summary>
	public static List<Choice> UpgradeShiftEvent(State s)
	{
		// The refusal is always added last.
		List<Choice> cardUpgradeShiftOptions = new List<Choice>();
		// The A-to-B offer needs at least one deck card currently on Upgrade.A.
		if (s.deck.Any(c => c.upgrade == Upgrade.A))
		{
			// The label names the TrashAnnoyance that will be added. On hard it is the Upgrade.A
			// variant, so its name matches the card queued below.
			cardUpgradeShiftOptions.Add(new Choice() {
				label = Loc.T(
					"UpgradeShiftEvent_A",
					         "Turn an <c=keyword>Upgrade A</c> card into a <c=keyword>B</c>.\n<c=downside>      Gain an <c=card>{0}</c>.",
					         s.GetHardEvents() ? new TrashAnnoyance() { upgrade = Upgrade.A }.GetLocName() : new TrashAnnoyance().GetLocName()),
				key = "UpgradeShiftEventRepeat",
				actions = {
					new ACardSelect()
					{
						// Filters restrict selection to cards on A that have a B upgrade
						// available. allowCancel lets the player back out of the selection.
						browseAction = new ConvertUpgradeAtoB()
						{
							omitFromTooltips = true
						},
						browseSource = CardBrowse.Source.Deck,
						filterUpgrade = Upgrade.A,
						filterAvailableUpgrade = Upgrade.B,
						allowCancel = true,
						omitFromTooltips = true
					},
					new AAddCard()
					{
						card = new TrashAnnoyance() { upgrade = s.GetHardEvents() ? Upgrade.A : Upgrade.None },
						destination = CardDestination.Deck,
						showCardTraitTooltips = true
					}
				}
			});

		}
		// The B-to-A offer mirrors the above, keyed on Upgrade.B cards.
		if (s.deck.Any(c => c.upgrade == Upgrade.B))
		{
			// This also uses the "UpgradeShiftEventRepeat" key.
			cardUpgradeShiftOptions.Add(new Choice() {
				label = Loc.T(
					"UpgradeShiftEvent_B",
					         "Turn an <c=keyword>Upgrade B</c> card into an <c=keyword>A</c>.\n<c=downside>      Gain an <c=card>{0}</c>.",
					         s.GetHardEvents() ? new TrashAnnoyance() { upgrade = Upgrade.A }.GetLocName() : new TrashAnnoyance().GetLocName()),
				key = "UpgradeShiftEventRepeat",
				actions = {
					new ACardSelect()
					{
						// Only cards on B with an A path available can be picked.
						browseAction = new ConvertUpgradeBtoA()
						{
							omitFromTooltips = true
						},
						browseSource = CardBrowse.Source.Deck,
						filterUpgrade = Upgrade.B,
						filterAvailableUpgrade = Upgrade.A,
						allowCancel = true,
						omitFromTooltips = true
					},
					new AAddCard()
					{
						card = new TrashAnnoyance() { upgrade = s.GetHardEvents() ? Upgrade.A : Upgrade.None },
						destination = CardDestination.Deck,
						showCardTraitTooltips = true
					}
				}
			});
		}
		// The refusal uses "UpgradeShiftEvent_After" rather than the repeat key.
		cardUpgradeShiftOptions.Add(new Choice() {
			label = Loc.T("UpgradeShiftEvent_No","No, thanks."),
			key = "UpgradeShiftEvent_After"
		});

		// Returns one to three choices.
		return cardUpgradeShiftOptions;
	}
	
	/// <summary>
	/// Replace a selected card with a rarer random card or with a same-rarity card from another
	/// deck, or decline.
	/// </summary>
	public static List<Choice> WrenTreat(State s) {
		// Three options.
		return new List<Choice>() {
			new Choice() {
                // Upcycling lets the player pick the card to replace.
                label = Loc.T("WrenTreat_Yeah_Upcycle","Replace a card with a random rarer card."),
				key = "WrenTreat_Yeah_Upcycle",
				actions = { 
					new ACardSelect() {
						// Rare cards are filtered out, since there is no rarer tier to upcycle
						// into. Cards unremovable at shops are hidden. Cancelling is allowed.
						browseAction = new AUpcycle(),
						filterUnremovableAtShops = true,
						allowCancel = true,
						filterOutTheseRarities = new List<Rarity>() { Rarity.rare }
					}
				}
			},
			new Choice() {
                label = Loc.T("WrenTreat_Yeah_Sidecycle","Replace a card with a same-rarity card from another deck."),
				key = "WrenTreat_Yeah_Sidecycle",
				actions = {
					new ACardSelect() {
						// Sidecycling applies the same shop-removability filter and allows
						// cancelling, but has no rarity filter.
						browseAction = new ASidecycle(),
						filterUnremovableAtShops = true,
						allowCancel = true
					}
				}
			},
			new Choice() {
				label = Loc.T("WrenTreat_No","No thanks!"),
                key = "WrenTreat_No"
			}
		};
	}
}
