/*
 * Defines a fast scout that dodges with autododge statuses and hits harder each time its heavy
 * shot is built. On the first PickNextIntent call, tracked by firstTurn, it offers MoveSet a
 * choice through rngAi between two openers. Each opener is a 2-damage shot plus a left or right
 * autododge. Later calls add a third option whose damage climbs through extraDamageCounter. Update
 * keeps the chassis art in step with whether any autododge is active, and GetMusicState switches
 * to an alternate track during the fight.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapFirst))]
public class LightScouter : AI
{
    /// <summary>
    /// Bonus damage for the heavy shot. It rises by one each time that builder runs, so successive
    /// runs deal 4, 5, 6 and so on.
    /// </summary>
    public int extraDamageCounter = 0;
    /// <summary>
    /// Cleared by the first PickNextIntent call, so the opening set is used only once per instance.
    /// </summary>
    public bool firstTurn = true;

    public override string Name() => "GN-11 \"GNAT\" Scout";

	public override MusicState? GetMusicState(State s)
	{
		// No override outside combat, or once the enemy hull has reached 0 or below.
		if (!(s.route is Combat combat) || combat.otherShip.hull <= 0)
		{
			return null;
		}
		return new MusicState
		{
			scene = Song.EpochAlt,
			combat = 0.0
		};
	}

    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGNebulaLightning();

        // Harder enemies start the fight with one autododgeLeft already queued on this ship.
        if (s.GetHarderEnemies())
            c.Queue(new AStatus { status = Status.autododgeLeft, statusAmount = 1, targetPlayer = false });
    }

    public override void Update(G g, State s, Combat c, Ship ownShip)
    {
        // Show on the chassis whether autododge is active
        bool autododgeActive = ownShip.Get(Status.autododgeLeft) > 0 ||
                               ownShip.Get(Status.autododgeRight) > 0;
        // The chassis is rewritten on each Update, so it turns back to chassis_gnat as soon as
        // both statuses are gone.
        ownShip.chassisUnder = $"chassis_gnat{(autododgeActive ? "_on" : "")}";
    }

    public override Ship BuildShipForSelf(State s)
    {
        // Harder enemies get 6 hull instead of 5; shields stay at 3 either way.
        int hullMax = s.GetHarderEnemies() ? 6 : 5;

        character = new Character { type = "scrap" };
        return new Ship
        {
            x = 8,
            hull = hullMax,
            hullMax = hullMax,
            shieldMaxBase = 3,
            ai = this,
            chassisUnder = "chassis_gnat",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_scout", key = "wing1" },
                new Part { type = PType.cannon, skin = "cannon_gnat", key = "cannon" },
                new Part { type = PType.wing, skin = "wing_scout", key = "wing2", flip = true }
            }
        };
    }

    public override FightModifier? GetModifier(State s, Combat c)
    {
        // Only under weird-with-it: rngAi picks no modifier 85 percent of the time and a sparse
        // minefield, with fill chance 0.1, the other 15 percent.
        if (s.GetWeirdWithIt()) return
            Mutil.Roll(s.rngAi.Next(), new()
            {
                (0.85, null),
                (0.15, new MMinefield { mineFillChance = 0.1 })
            });
        return null;
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        if (firstTurn)
        {
            firstTurn = false;
            // Both openers move to aim the cannon first. They differ only in which wing grants
            // autododge and in which direction.
            return MoveSet(
                s.rngAi,
                () =>
                    new EnemyDecision
                    {
                        actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                        intents = new()
                        {
                            new IntentAttack { damage = 2, key = "cannon" },
                            new IntentStatus { status = Status.autododgeLeft, targetSelf = true, amount = 1, key = "wing1" }
                        }
                    },
                () =>
                    new EnemyDecision
                    {
                        actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                        intents = new()
                        {
                            new IntentAttack { damage = 2, key = "cannon" },
                            new IntentStatus { status = Status.autododgeRight, targetSelf = true, amount = 1, key = "wing2" }
                        }
                    }
            );
        }

        // Later turns keep the same two dodge options and add the heavy shot, which carries no
        // dodge.
        return MoveSet(
            s.rngAi,
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                    intents = new()
                    {
                        new IntentAttack { damage = 4 + extraDamageCounter++, key = "cannon" }
                    }
                },
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                    intents = new()
                    {
                        new IntentAttack { damage = 2, key = "cannon" },
                        new IntentStatus { status = Status.autododgeLeft, targetSelf = true, amount = 1, key = "wing1" }
                    }
                },
            () =>
                new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                    intents = new()
                    {
                        new IntentAttack { damage = 2, key = "cannon" },
                        new IntentStatus { status = Status.autododgeRight, targetSelf = true, amount = 1, key = "wing2" }
                    }
                }
        );
    }
}
