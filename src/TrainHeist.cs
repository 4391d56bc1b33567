/// <summary>
/// A heist on an armored train in a rail tunnel: a long train running on its rails (it casts no
/// shadow). The train turns its guns on whoever lines up with its cars.
/// </summary>
public class TrainHeist : AI
{
    public int aiCounter = 0;

    public override string Name() => "Armored Freight Train";

    public override BG MakeBG() => new BGRail();

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "chunk" };
        return new Ship
        {
            x = 3,
            hull = 24,
            hullMax = 24,
            shieldMaxBase = 0,
            ai = this,
            chassisUnder = "chassis_conveyor",
            parts = new List<Part>
            {
                new Part { type = PType.cockpit, skin = "cockpit_conveyor", key = "engine", damageModifier = PDamMod.armor },
                new Part { type = PType.cannon, skin = "cannon_conveyor", key = "cannon1" },
                new Part { type = PType.empty, skin = "scaffolding", key = "car1" },
                new Part { type = PType.missiles, skin = "missiles_conveyor", key = "missiles" },
                new Part { type = PType.empty, skin = "scaffolding", key = "car2" },
                new Part { type = PType.cannon, skin = "cannon_conveyor", key = "cannon2" },
                new Part { type = PType.special, skin = "wing_rust", key = "caboose", damageModifier = PDamMod.brittle }
            }
        };
    }

    /// <summary>
    /// The train runs on rails: it never moves. Its two guns and its missile car take turns.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(aiCounter++,
            () => new EnemyDecision
            {
                intents = new()
                {
                    new IntentAttack { damage = 2, key = "cannon1" },
                    new IntentAttack { damage = 2, key = "cannon2" }
                }
            },
            () => new EnemyDecision
            {
                intents = new()
                {
                    new IntentMissile { missileType = MissileType.normal, key = "missiles" },
                    new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, key = "engine" }
                }
            });
}
