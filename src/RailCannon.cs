/// <summary>
/// A cannon riding a rail: it scrunches its rail cars together to brace (taking no corrode damage
/// while scrunched) and stretches back out to fire. Its parts slide fast (Ship lerps them quicker).
/// </summary>
public class RailCannon : AI
{
    public int aiCounter = 0;

    public bool scrunched = false;

    static readonly HashSet<string> railKeys = new() { "rail1", "rail2" };

    public override string Name() => "Rail Cannon";

    public override BG MakeBG() => new BGRail();

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "chunk" };
        return new Ship
        {
            x = 6,
            hull = 18,
            hullMax = 18,
            shieldMaxBase = 4,
            ai = this,
            chassisUnder = "chassis_rust",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_rust", key = "wing1" },
                new Part { type = PType.empty, skin = "scaffolding", key = "rail1" },
                new Part { type = PType.cannon, skin = "cannon_rust", key = "cannon" },
                new Part { type = PType.empty, skin = "scaffolding", key = "rail2" },
                new Part { type = PType.cockpit, skin = "cockpit_rust", key = "cockpit" }
            }
        };
    }

    /// <summary>
    /// Stretched out, it aims the cannon for a 4-damage shot; the turn after, it scrunches and
    /// shields, then stretches out to fire again.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        if (!scrunched && aiCounter++ > 0)
        {
            scrunched = true;
            ownShip.RemoveParts("cannon", railKeys);
            return new EnemyDecision
            {
                intents = new()
                {
                    new IntentStatus { status = Status.shield, amount = 3, targetSelf = true, key = "cockpit" },
                    new IntentAttack { damage = 1, key = "cannon" }
                }
            };
        }
        if (scrunched)
        {
            scrunched = false;
            ownShip.InsertPart(s, "cannon", "cannon", false, new Part { type = PType.empty, skin = "scaffolding", key = "rail1" }, true);
            ownShip.InsertPart(s, "cannon", "cannon", true, new Part { type = PType.empty, skin = "scaffolding", key = "rail2" }, true);
        }
        return new EnemyDecision
        {
            actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon", 99, false, null, true),
            intents = new() { new IntentAttack { damage = 4, key = "cannon" } }
        };
    }
}
