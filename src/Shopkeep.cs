/// <summary>
/// The shopkeeper, fought when the player picks "Fight me" at the shop. A tough ship that can't be
/// destroyed: brought down to its last hull point, it gives up (the DefeatedShopkeep talk) and leaves.
/// </summary>
public class Shopkeep : AI
{
    public int aiCounter = 0;

    public override string Name() => "The Shopkeeper";

    public override Song? GetSong(State s) => Song.Boss;

    public override void OnCombatStart(State s, Combat c)
        => c.otherShip.Add(Status.survive, 1);

    /// <summary>
    /// Beaten: its talk (the player takes its goods) comes right away, then it flees.
    /// </summary>
    public override void OnSurvived(State s, Combat c)
        => c.QueueImmediate(new List<CardAction>
        {
            new AMidCombatDialogue { script = ".defeatedShopkeep", canRunAfterKill = true },
            new AEscape { targetPlayer = false }
        });

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "shopkeep" };
        return new Ship
        {
            x = 5,
            hull = 40,
            hullMax = 40,
            shieldMaxBase = 10,
            ai = this,
            chassisUnder = "chassis_shopkeep",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_stag", key = "wing1" },
                new Part { type = PType.cannon, skin = "cannon_stag", key = "cannon1" },
                new Part { type = PType.missiles, skin = "missiles_stag", key = "missiles1" },
                new Part { type = PType.cockpit, skin = "cockpit_gemini", key = "cockpit", damageModifier = PDamMod.armor },
                new Part { type = PType.missiles, skin = "missiles_stag", key = "missiles2" },
                new Part { type = PType.cannon, skin = "cannon_stag", key = "cannon2" },
                new Part { type = PType.wing, skin = "wing_stag", key = "wing2", flip = true }
            }
        };
    }

    /// <summary>
    /// Three moves in turn: a 3+3 volley, two heavy missiles with shield, and a 2x2 volley that puts
    /// trash in the discard pile.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(aiCounter++,
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cockpit"),
                intents = new()
                {
                    new IntentAttack { damage = 3, key = "cannon1" },
                    new IntentAttack { damage = 3, key = "cannon2" }
                }
            },
            () => new EnemyDecision
            {
                intents = new()
                {
                    new IntentMissile { missileType = MissileType.heavy, key = "missiles1" },
                    new IntentStatus { status = Status.shield, amount = 3, targetSelf = true, key = "cockpit" },
                    new IntentMissile { missileType = MissileType.heavy, key = "missiles2" }
                }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, aimAt: "cannon1"),
                intents = new()
                {
                    new IntentAttack { damage = 2, key = "cannon1", multiHit = 2 },
                    new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Discard, key = "cockpit" },
                    new IntentAttack { damage = 2, key = "cannon2", multiHit = 2 }
                }
            });
}
