/*
 * Builds and drives a tower-shaped enemy with an empty scaffolding slot and one cannon. With the
 * weird-with-it setting it rolls one of four equally likely fight modifiers. Each turn aiCounter
 * picks through AI.MoveSet between a plain cannon shot and a hex turn. On the hex turn the player
 * gets a random crew-based status plus trash and toxic cards. The miasma card is upgraded on
 * harder enemies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[AIMeta(homeZone = typeof(MapFirst))]
public class Wizard : AI
{
	/// <summary>
	/// Post-incremented index for AI.MoveSet.
	/// </summary>
	public int aiCounter = 0;
	public override string Name()
	{
		return "The Tower";
	}

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character { type = "wizard" };

		return new Ship
		{
			x = 7,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_wizard",
			parts = new List<Part>
			{
				new Part { type = PType.cockpit, skin = "cockpit_wizard", key = "cockpit" },
				new Part { type = PType.empty, skin = "scaffolding", key = "empty" },
				new Part { type = PType.wing, skin = "wing_wizard", key = "wing1" },
				new Part { type = PType.cannon, skin = "cannon_wizard", key = "cannon" },
				new Part { type = PType.wing, skin = "wing_wizard", key = "wing2", flip=true },
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (s.GetWeirdWithIt())
		{
			// Four equal 0.25 chances: no modifier, solar flare, an asteroid field with 0.15 fill,
			// or solar wind with dir = 1.
			return Mutil.Roll<FightModifier>(
				s.rngAi.Next(),
				 (0.25,  null),
				 (0.25,  new MSolarFlare()),
				 (0.25,  new MAsteroidField { asteroidFillChance = 0.15 }),
				 (0.25,  new MSolarWind { dir = 1 })
			);
		}
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGWizard();
	}

	/// <summary>
	/// Maps each crew member's deck to a matching status, one list entry per character, so two
	/// characters with the same deck yield the same status twice. Any deck not listed falls back to
	/// heat. With no characters the list is empty.
	/// </summary>
	public List<Status> GetAssignableStatuses(State s)
	{
		return s.characters.Select(c =>
			c.deckType switch
			{
				Deck.dizzy => Status.missingDizzy,
				Deck.peri => Status.missingPeri,
				Deck.riggs => Status.missingRiggs,
				Deck.goat => Status.missingIsaac,
				Deck.eunice => Status.missingDrake,
				Deck.hacker => Status.missingMax,
				Deck.shard => Status.missingBooks,
				Deck.colorless => Status.missingCat,
				_ => Status.heat
			}
		).ToList();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// With harder enemies, the TrashMiasma card given this turn carries Upgrade.A.
		var miasmaUpgrade = s.GetHarderEnemies() ? Upgrade.A : Upgrade.None;
		var possibleStatuses = GetAssignableStatuses(s);
		// An empty crew list would leave nothing to pick, so heat is used instead. Otherwise one
		// status is drawn with rngAi, before MoveSet runs, so it is rolled even on turns that take
		// the cannon option.
		var nextStatus = possibleStatuses.Count() > 0 ? possibleStatuses.Random(s.rngAi) : Status.heat;
		return AI.MoveSet(
			aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon"),
				intents = new List<Intent>
				{
					new IntentAttack { damage = 2, key = "cannon", },
				}
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "wing1"),
				intents = new List<Intent>
				{
					new IntentStatus { status = nextStatus, amount = 1, targetSelf = false, key = "cockpit", dialogueTag="wizardMagic" },
					new IntentGiveCard { card = new TrashMiasma { upgrade = miasmaUpgrade, }, destination = CardDestination.Discard, key = "wing1" },
					new IntentGiveCard { card = new Toxic(), destination = CardDestination.Discard, key = "wing2" },
				}
			}
		);
	}
}
