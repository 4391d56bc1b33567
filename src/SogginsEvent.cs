/// <summary>
/// The toad's event fight: the player "helps" a confused toad whose ship fires wildly for a few
/// turns and then flies off. If it gets away alive, the story rewards the player (SogginsLivedReward).
/// </summary>
public class SogginsEvent : AI
{
    public int aiCounter = 0;

    public override string Name() => "Soggins";

    public bool livedTalkQueued = false;

    /// <summary>
    /// Once the toad is on its way out alive, it thanks the crew (the soggins_lived talk).
    /// </summary>
    public override void Update(G g, State s, Combat c, Ship ownShip)
    {
        if (ownShip.escapeTimer.HasValue && ownShip.hull > 0 && !livedTalkQueued)
        {
            livedTalkQueued = true;
            c.Queue(new AMidCombatDialogue { script = ".soggins_lived", canRunAfterKill = true });
        }
    }

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = Deck.soggins.Key() };
        return new Ship
        {
            x = 8,
            hull = 6,
            hullMax = 6,
            shieldMaxBase = 2,
            ai = this,
            chassisUnder = "chassis_fish",
            parts = new List<Part>
            {
                new Part { type = PType.missiles, skin = "missiles_boat", key = "missiles" },
                new Part { type = PType.cockpit, skin = "cockpit_fish", key = "cockpit" },
                new Part { type = PType.wing, skin = "wing_fish", key = "wing", flip = true }
            }
        };
    }

    /// <summary>
    /// Two turns of a missile and 1 shield, then the toad escapes.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        if (aiCounter++ >= 2)
            return new EnemyDecision
            {
                intents = new() { new IntentEscape { key = "wing", dialogueTag = "sogginsEscapes" } }
            };
        return new EnemyDecision
        {
            actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "missiles"),
            intents = new()
            {
                new IntentMissile { missileType = MissileType.normal, key = "missiles" },
                new IntentStatus { status = Status.shield, amount = 1, targetSelf = true, key = "cockpit" }
            }
        };
    }
}
