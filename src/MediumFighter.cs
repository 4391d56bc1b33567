/*
 * Builds and drives a small early-zone enemy. The ship has six mirrored parts, and its hull is 13
 * when harder enemies are on and 11 otherwise. On combat start it sets a trippy background. Each
 * turn it hands aiCounter to AI.MoveSet to choose between two decisions. One fires both cannons.
 * The other sends trash cards to the player and gives this ship one shield.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class MediumFighter : AI
{
	/// <summary>
	/// Index passed to AI.MoveSet. Only PickNextIntent changes it, by post-increment, so it counts
	/// the intents picked so far in this combat.
	/// </summary>
	public int aiCounter = 0;

	public override string Name()
	{
		return $"PPA-94 \"PUPA\" Interceptor";
	}

	public override Ship BuildShipForSelf(State s)
	{
		// The hull is set to the maximum, so the ship always starts at full health.
		var maxHP = s.GetHarderEnemies() ? 13 : 11;

		this.character = new Character { type = "wasp" };

		return new Ship
		{
			x = 6,
			hull = maxHP,
			hullMax = maxHP,
			shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_pupa",
			parts = new List<Part>
			{
				new Part { type = PType.wing, skin = "wing_sandwich", key = "wing1" },
				new Part { type = PType.missiles, skin = "missiles_sandwich", key = "missiles1" },
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannon1" },
				new Part { type = PType.cannon, skin = "cannon_sandwich", key = "cannon2" },
				new Part { type = PType.missiles, skin = "missiles_sandwich", key = "missiles2" },
				new Part { type = PType.wing, skin = "wing_sandwich", key = "wing2", flip = true },
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGTrippy();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		
		// aiCounter++ passes the old value, so the first call hands MoveSet 0, the next 1, and so
		// on. Each option is a lambda, so its EnemyDecision is built only when MoveSet invokes it.
		return AI.MoveSet(
			aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon1"),
				intents = new List<Intent>
				{
					new IntentAttack { damage = 2, key = "cannon1", },
					new IntentAttack { damage = 2, key = "cannon2", },
				}
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon1"),
				intents = new List<Intent>
				{
					new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Discard, key = "cannon1" },
					new IntentGiveCard { card = new ColorlessTrash(), destination = s.GetHarderEnemies() ? CardDestination.Deck : CardDestination.Hand, key = "cannon2" },
					new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Discard, key = "missiles2" },
					new IntentStatus { status = Status.shield, amount = 1, targetSelf = true, key = "missiles1" },
				}
			}
		);
	}
}
