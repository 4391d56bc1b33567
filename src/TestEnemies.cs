/// <summary>
/// Defines two test enemies with small eight-hull ships. The first replaces the player's crew with
/// three fixed characters when combat starts and then declares no intents on any turn. The second
/// only builds a five-part ship and overrides no turn logic here.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless), omitFromScreenshots = true)]
public class ZTestForceSpecificCharacter : AI
{
    public int aiCounter = 0;

    public override string Name() => "Vengeance";

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "scrap" };
        return new Ship
        {
            x = 7,
            hull = 8,
            hullMax = 8,
            shieldMaxBase = 4,
            ai = this,
            chassisUnder = "chassis_cicada",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_cicada" },
                new Part { type = PType.cockpit, skin = "cockpit_cicada" },
            }
        };
    }

    public override void OnCombatStart(State s, Combat c)
    {
        // Clearing first makes the crew exactly these three characters, rather than adding them to
        // the ones already there.
        s.characters.Clear();
        s.characters.Add(new Character { type = Deck.dracula.Key(), deckType = Deck.dracula });
        s.characters.Add(new Character { type = Deck.tooth.Key(), deckType = Deck.tooth });
        s.characters.Add(new Character { type = Deck.soggins.Key(), deckType = Deck.soggins });
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // Only one option is supplied, so every turn yields an empty intent list. The
        // post-increment hands MoveSet the counter's old value, which is 0 on the first call.
        return MoveSet(aiCounter++,
            () => new EnemyDecision
            {
                intents = new List<Intent>()
            }
        );
    }
}
[AIMeta(omitFromScreenshots = true)]
public class FakeCombatForCardRewards : AI
{
    public int aiCounter = 0;

    public override string Name() => "FakeCombat";

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "scrap" };

        return new Ship
        {
            x = 7,
            hull = 8,
            hullMax = 8,
            shieldMaxBase = 4,
            ai = this,
            parts = new List<Part>
            {
                new Part
                {
                    // Only the cannon part gets a key; the other parts are told apart by their
                    // position.
                    type = PType.wing
                },
                new Part
                {
                    type = PType.cockpit
                },
                new Part
                {
                    type = PType.cannon,
                    key = "cannon"
                },
                new Part
                {
                    type = PType.missiles
                },
                new Part
                {
                    type = PType.wing,
                    flip = true
                }
            }
        };
    }
}
