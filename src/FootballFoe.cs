/// <summary>
/// The sports match: a ball and two goals in the middle row. The player scores by kicking the ball
/// into the good goal on the left (player shots kick it left), the foe by kicking it right.
/// </summary>
public class FootballFoe : AI
{
    public int aiCounter = 0;

    public override string Name() => "Sports Rival";

    public override FightModifier? GetModifier(State s, Combat c) => new MSports();

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "sasha" };
        return new Ship
        {
            x = 7,
            hull = 12,
            hullMax = 12,
            shieldMaxBase = 4,
            ai = this,
            chassisUnder = "chassis_stinger",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_stinger", key = "wing1" },
                new Part { type = PType.cannon, skin = "cannon_stinger", key = "cannon" },
                new Part { type = PType.cockpit, skin = "cockpit_stinger", key = "cockpit" },
                new Part { type = PType.wing, skin = "wing_stinger", key = "wing2", flip = true }
            }
        };
    }

    /// <summary>
    /// The ball starts in front of the player's middle; the player's goal is 4 columns left of it and
    /// the foe's goal 4 columns right.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        int ballX = s.ship.x + s.ship.parts.Count / 2;
        c.stuff[ballX] = new Football { x = ballX };
        c.stuff[ballX - 4] = new FootballGoal { x = ballX - 4, isPlayerGoal = true };
        c.stuff[ballX + 4] = new FootballGoal { x = ballX + 4, isPlayerGoal = false };
    }

    /// <summary>
    /// Called by a goal when the ball goes in: the match is over and the foe leaves after its talk.
    /// </summary>
    public void SomeoneGotAGoal(State s, Combat c, bool isPlayerGoal)
    {
        c.Queue(new AMidCombatDialogue { script = isPlayerGoal ? ".sasha_youWin" : ".sasha_youLose" });
        c.Queue(new Events.AFootballEscape());
    }

    /// <summary>
    /// Lines its cannon up with the ball to kick it right (toward its goal), every other turn with
    /// shield.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        int? ballX = c.stuff.Values.OfType<Football>().FirstOrDefault()?.x;
        return MoveSet(aiCounter++,
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon", 99, false, ballX, true),
                intents = new() { new IntentAttack { damage = 1, key = "cannon" } }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon", 99, false, ballX, true),
                intents = new()
                {
                    new IntentAttack { damage = 2, key = "cannon" },
                    new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, key = "cockpit" }
                }
            });
    }
}
