/// <summary>
/// A smaller crystal being: a row of crystals floating higher than other ships (Ship draws it raised
/// with a blue glow). Each solid crystal fires in turn; it regrows shield between volleys.
/// </summary>
public class CrystalMiniboss : AI
{
    public int aiCounter = 0;

    public override string Name() => "Crystal Shard";

    public override Song? GetSong(State s) => Song.Elite;

    public override BG MakeBG() => new BGCrystalNebula();

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "crystal" };
        int hullMax = s.GetHarderElites() ? 20 : 16;
        return new Ship
        {
            x = 7,
            hull = hullMax,
            hullMax = hullMax,
            shieldMaxBase = 6,
            ai = this,
            parts = Enumerable.Range(0, 5).Select(i => new Part
            {
                type = i == 2 ? PType.cockpit : PType.cannon,
                skin = $"crystal_{i % 4}",
                flip = i > 2,
                key = $"crystal{i}"
            }).ToList()
        };
    }

    /// <summary>
    /// The outer pair, then the inner pair fire for 2 each; every third turn the core gains shield.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(aiCounter++,
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "crystal2"),
                intents = new()
                {
                    new IntentAttack { damage = 2, key = "crystal0" },
                    new IntentAttack { damage = 2, key = "crystal4" }
                }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "crystal2"),
                intents = new()
                {
                    new IntentAttack { damage = 2, key = "crystal1" },
                    new IntentAttack { damage = 2, key = "crystal3" }
                }
            },
            () => new EnemyDecision
            {
                intents = new()
                {
                    new IntentStatus { status = Status.shield, amount = 3, targetSelf = true, key = "crystal2" },
                    new IntentAttack { damage = 1, key = "crystal1", multiHit = 2 }
                }
            });
}
