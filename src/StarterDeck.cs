/*
 * Lists the two cards each character deck adds at the start of a run; the colorless entry adds
 * nothing.
 */
using System.Collections.Generic;

public class StarterDeck
{
	/// <summary>
	/// Built once when the class is first used; every entry is a single shared instance, and the
	/// colorless deck has empty card and artifact lists.
	/// </summary>
	public static Dictionary<Deck, StarterDeck> starterSets = new Dictionary<Deck, StarterDeck>
	{
		{
			Deck.dizzy,
			new StarterDeck
			{
				cards = 
				{
					new BlockShot(),
					new BlockParty()
				}
			}
		},
		{
			Deck.riggs,
			new StarterDeck
			{
				cards = 
				{
					new Scramble(),
					new DrawCannon()
				}
			}
		},
		{
			Deck.peri,
			new StarterDeck
			{
				cards = 
				{
					new Lunge(),
					new MultiShot()
				}
			}
		},
		{
			Deck.goat,
			new StarterDeck
			{
				cards = 
				{
					new AttackDroneCard(),
					new DroneShiftCard()
				}
			}
		},
		{
			Deck.eunice,
			new StarterDeck
			{
				cards = 
				{
					new EMPSlug(),
					new HeatSink()
				}
			}
		},
		{
			Deck.hacker,
			new StarterDeck
			{
				cards = 
				{
					new AdminDeployCard(),
					new RerollCard()
				}
			}
		},
		{
			Deck.shard,
			new StarterDeck
			{
				cards = 
				{
					new UnpoweredShardCard(),
					new MageHand()
				}
			}
		},
		{
			Deck.colorless,
			new StarterDeck()
		}
	};

	public List<Card> cards = new List<Card>();

	/// <summary>
	/// No entry here sets artifacts, so every list stays empty.
	/// </summary>
	public List<Artifact> artifacts = new List<Artifact>();
}
