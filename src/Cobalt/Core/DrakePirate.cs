/*
 * Defines an elite enemy with two wing cannons, a central cannon and a cockpit, which hands
 * MoveSet three decision builders along with a rising aiCounter. Every attack it declares carries
 * heat. When the fight is reached through an event, OnCombatStart swaps the normal reward for a
 * queued elite card offering and a common artifact offering. GetModifier adds an asteroid field
 * unless noAsteroids is set.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class DrakePirate : AI
{
    public int aiCounter = 0;

    /// <summary>
    /// When set, GetModifier returns no modifier instead of an asteroid field.
    /// </summary>
    public bool noAsteroids;
	/// <summary>
	/// Set from outside this class. OnCombatStart reads it to decide whether to replace the usual
	/// reward.
	/// </summary>
	public bool gotHereFromEvent;

    public override string Name() => "Fireball";

	public override void OnCombatStart(State s, Combat c)
	{
		if (gotHereFromEvent)
		{
			// Turns off the combat's own reward; the two offerings below are queued in its place.
			c.noReward = true;
			s.rewardsQueue.Queue(new ACardOffering()
			{
				amount = 3,
				battleType = BattleType.Elite
			});
			// Difficulty 2 and above offers 2 artifacts; lower difficulties offer 3.
			s.rewardsQueue.Queue(new AArtifactOffering()
			{
				amount = (s.GetDifficulty() >= 2 ? 2 : 3),
				limitPools = new List<ArtifactPool>()
				{
					ArtifactPool.Common
				}
			});
		}
	}

    public override Ship BuildShipForSelf(State s)
    {
        // The pilot appears as drakebot when any crew member's deck is eunice, and as pirate
        // otherwise.
        character = new Character { type = s.characters.Any(ch => ch.deckType == Deck.eunice) ? "drakebot" : "pirate" };

        return new Ship
        {
            x = 7,
            hull = 10,
            hullMax = 10,
            shieldMaxBase = 4,
            ai = this,
            parts = new List<Part>
            {
                new Part { type = PType.cannon, skin = "wing_pirate", key = "wing1"},
                new Part { type = PType.cockpit, key = "cockpit"},
                new Part { type = PType.cannon, skin = "cannon_lawless", key = "cannon"},
                new Part { type = PType.cannon, skin = "wing_pirate", key = "wing2", flip = true}
            }
        };
    }

    public override Song? GetSong(State s) => Song.Elite;

    /// <summary>
    /// Harder elites halve the asteroid fill chance, from 0.5 to 0.25.
    /// </summary>
    public override FightModifier? GetModifier(State s, Combat c)
        => noAsteroids ? null : new MAsteroidField { asteroidFillChance = (s.GetHarderElites() ? 0.25 : 0.5) };

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(
            aiCounter++,
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "wing1"),
                    intents = new()
                    {
                        new IntentAttack()
                        {
                            // First decision: aim wing1 at the player ship, then fire 3 from wing1
                            // and 1 from wing2, both with heat.
                            damage = 3,
                            key = "wing1",
                            status = Status.heat
                        },
                        new IntentAttack()
                        {
                            damage = 1,
                            key = "wing2",
                            status = Status.heat
                        }
                    }
                },
            () =>
                new EnemyDecision()
                {
                    intents = new()
                    {
                        new IntentStatus
                        {
                            // Second decision has no move. It gives itself 1 shield from the
                            // cockpit and fires a 4-damage heat shot from the central cannon.
                            status = Status.shield,
                            amount = 1,
                            targetSelf = true,
                            key = "cockpit"
                        },
                        new IntentAttack()
                        {
                            damage = 4,
                            key = "cannon",
                            status = Status.heat
                        }
                    }
                },
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon"),
                    intents = new()
                    {
                        new IntentAttack()
                        {
                            // Third decision aims the central cannon and fires all three guns, for
                            // 2 + 1 + 2 = 5 damage with heat.
                            damage = 2,
                            key = "wing1",
                            status = Status.heat
                        },
                        new IntentAttack()
                        {
                            damage = 1,
                            key = "cannon",
                            status = Status.heat
                        },
						new IntentAttack()
						{
							damage = 2,
							key = "wing2",
							status = Status.heat
						}
					}
				}
		);
}
