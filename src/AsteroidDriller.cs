/// <summary>
/// Defines an enemy whose ship has two drill cannons, a cockpit and a wing, and which fights inside
/// an asteroid field to the elite song. Each turn it passes the AI random source and three
/// candidate decisions to MoveSet: two identical drill volleys, and one turn that shields itself
/// and fires the wing. The part keys set in BuildShipForSelf are the names the intents and aiming
/// helpers refer to, so they must stay in sync. The drill hit count is kept in a field, so it keeps
/// rising across turns.
/// </summary>
[AIMeta(homeZone = typeof(MapFirst))]
public class AsteroidDriller : AI
{
    public int aiCounter = 0;
    /// <summary>
    /// Number of hits each drill lands. It goes up by one whenever a drill option is built, so the
    /// first drill turn hits 3 times per drill.
    /// </summary>
    public int drillAttackCount = 2;

    public override string Name() => "00-A Mining Drill";

    public override Ship BuildShipForSelf(State s)
    {
        // When harder enemies are on, the wing takes plain damage; otherwise it is marked weak.
        PDamMod defMod = s.GetHarderEnemies() ? PDamMod.none : PDamMod.weak;
        character = new Character { type = "skunk" };
        return new Ship
        {
            x = 7,
            hull = 18,
            hullMax = 18,
            shieldMaxBase = 10,
            ai = this,
            chassisUnder = "chassis_drill",
            parts = new List<Part>
            {
                new Part
                {
                    // The shield intent uses the "cockpit" key, and PickNextIntent also refers to
                    // the drill1, drill2 and wing keys below.
                    type = PType.cockpit,
                    key = "cockpit"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_drill",
                    key = "drill1",
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_drill",
                    key = "drill2",
                },
                new Part
                {
                    type = PType.empty,
                    skin = "scaffolding_ancient",
                    key = "empty",
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_pirate",
                    flip = true,
                    key = "wing",
                    damageModifier = defMod
                },
            }
        };
    }

    public override Song? GetSong(State s) => Song.Elite;

    public override FightModifier GetModifier(State s, Combat c)
        => new MAsteroidField
        {
            asteroidFillChance = 0.8
        };

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        int shieldAmt = s.GetHarderEnemies() ? 4 : 3;
        // The cap is applied before the increment inside the option, so once it takes effect a
        // drill turn turns 8 into 9 hits per drill.
        if (drillAttackCount > 8)
            drillAttackCount = 8;
        return MoveSet(s.rngAi,
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "drill1", 99, false, null, false, false, false),
                intents = new List<Intent>
                {
                    new IntentAttack
                    {
                        // This is a pre-increment, so drill1 takes the new value first. drill2 is
                        // built next in the same list and reads that same value, so both drills
                        // share one count; for example, 2 becomes 3 for each.
                        damage = 1,
                        key = "drill1",
                        multiHit = ++drillAttackCount
                    },
                    new IntentAttack
                    {
                        damage = 1,
                        key = "drill2",
                        multiHit =drillAttackCount
                    },
                }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "drill1", 99, false, null, false, false, false),
                intents = new List<Intent>
                {
                    new IntentAttack
                    {
                        damage = 1,
                        key = "drill1",
                        multiHit = ++drillAttackCount
                    },
                    new IntentAttack
                    {
                        damage = 1,
                        key = "drill2",
                        multiHit = drillAttackCount
                    },
                }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "wing", 99, false, null, false, false, false),
                intents = new List<Intent>
                {
                    new IntentStatus
                    {
                        // Gives itself 4 shield with harder enemies, or 3 otherwise, while
                        // MoveToAimAt lines up the wing for a 2-damage shot.
                        amount = shieldAmt,
                        key = "cockpit",
                        status = Status.shield,
                        targetSelf = true,
                        dialogueTag = "skunkCooldown"
                    },
                    new IntentAttack
                    {
                        damage = 2,
                        key = "wing"
                    }
                }
            }
        );
    }
}
