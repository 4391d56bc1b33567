/// <summary>
/// The bandit of the forest demo event: a small raider over the forest.
/// </summary>
public class ForestBandit : AI
{
    /// <summary>
    /// Post-incremented on each PickNextIntent call, so the first decision passes step 0 to
    /// MoveSet, the next step 1, and so on.
    /// </summary>
    public int aiCounter = 0;

    public override string Name() => "Forest Bandit";

    /// <summary>
    /// The bandit's forest backdrop, shown unless a fight modifier's BGOverride supplies another.
    /// </summary>
    public override BG MakeBG() => new BGForest();

    public override Ship BuildShipForSelf(State s)
    {
        // Sets this AI's character as a side effect before the ship is built.
        character = new Character { type = "bandit" };
        // The part keys here must match the intent keys in PickNextIntent: "cannon" is aimed at
        // and fires, "missiles" launches, and "cockpit" grants the shield. Renaming a part without
        // its intent would leave that intent with no part.
        return new Ship
        {
            x = 7,
            hull = 10,
            hullMax = 10,
            shieldMaxBase = 3,
            ai = this,
            chassisUnder = "chassis_lawless",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_lawless", key = "wing1" },
                new Part { type = PType.cannon, skin = "cannon_lawless", key = "cannon" },
                new Part { type = PType.cockpit, skin = "cockpit_lawless", key = "cockpit" },
                new Part { type = PType.missiles, skin = "missiles_lawless", key = "missiles" },
                new Part { type = PType.wing, skin = "wing_lawless", key = "wing2", flip = true }
            }
        };
    }

    /// <summary>
    /// Alternates an aimed 2-damage shot with a missile plus 1 shield.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(aiCounter++,
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon"),
                intents = new() { new IntentAttack { damage = 2, key = "cannon" } }
            },
            () => new EnemyDecision
            {
                intents = new()
                {
                    new IntentMissile { missileType = MissileType.normal, key = "missiles" },
                    new IntentStatus { status = Status.shield, amount = 1, targetSelf = true, key = "cockpit" }
                }
            });
}
