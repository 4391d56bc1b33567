/// <summary>
/// Defines a large enemy with a 40-hull, eleven-part ship and a custom background that is set when
/// combat begins. Every turn it moves three steps in a direction chosen by comparing the centres of
/// the two ships, and it fires from several parts at once. The first turn uses a fixed five-damage
/// opening. Each later turn hands the growing counter to MoveSet with three patterns, which add a
/// trash card, a heavy missile, or heavier right-side cannon fire.
/// </summary>
[AIMeta(homeZone = typeof(MapThree), omitFromScreenshots = true)]
public class TimelineEnder : AI
{
    public int aiCounter = 0;
    /// <summary>
    /// Step size for every movement. The sign is chosen each turn, so 3 means a move of either -3
    /// or +3.
    /// </summary>
    public int moveDistance = 3;

    public override string Name() => "Timeline Ender";

    public override void OnCombatStart(State s, Combat c)
    {
        // Replaces the combat background with a jagged-rock midground, no planets, no nebula and
        // an overridden primary colour.
        c.bg = new BGVanilla
        {
            midgroundArt = MidgroundArt.JaggedRocks,
            showPlanets = false,
            renderNebula = false,
            overridePrimaryColor = new Color("034f47")
        };
    }

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "timelineEnder" };
        return new Ship
        {
            x = 3,
            hull = 40,
            hullMax = 40,
            shieldMaxBase = 10,
            chassisUnder = "chassis_cobalt",
            ai = this,
            parts = new List<Part>
            {
                new Part
                {
                    // The order of parts matters. Counting from 0, the fromX values used by the
                    // intents land on index 0 (this wing), 1 (the first cannon), 5 and 6 (the two
                    // right-hand cannons) and 8 (the missiles part).
                    type = PType.wing,
                    skin = "wing_ancient"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_ancient"
                },
                new Part
                {
                    type = PType.empty,
                    skin = "empty"
                },
                new Part
                {
                    type = PType.empty,
                    skin = "scaffolding_ancient"
                },
                new Part
                {
                    type = PType.empty,
                    skin = "empty",
                    stunModifier = PStunMod.stunnable,
                    damageModifier = PDamMod.armor
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_cobalt",
                    damageModifier = PDamMod.weak
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_ancient",
                    stunModifier = PStunMod.stunnable,
                    damageModifier = PDamMod.armor,
                    flip = true
                },
                new Part
                {
                    type = PType.empty,
                    skin = "scaffolding_ancient"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "cockpit_ancient"
                },
                new Part
                {
                    type = PType.empty,
                    skin = "empty"
                },
                new Part
                {
                    type = PType.empty,
                    skin = "empty",
                    flip = true
                }
            }
        };
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // Incremented before the check, so starting from 0 the first call sees 1 and takes the
        // opening pattern below.
        aiCounter++;

        // Movement compares the player's centre plus one with this ship's centre, using integer
        // division. For example, a player at x 5 with 5 parts gives 5 + 2 + 1 = 8, and this ship
        // at x 3 with 11 parts gives 3 + 5 = 8. Since 8 <= 8, it moves -3; otherwise it would move
        // +3. Every option below repeats the same test.
        if (aiCounter == 1)
            return
                MoveSet(aiCounter,
                    () => new EnemyDecision
                    {
                        actions = AIHelpers.Move(s.ship.x + s.ship.parts.Count / 2 + 1 <=
                                                 ownShip.x + ownShip.parts.Count / 2
                            ? moveDistance * -1
                            : moveDistance),
                        intents = new List<Intent>
                        {
                            new IntentAttack
                            {
                                // Opening volley: 2 + 1 + 2 = 5 damage from positions 0, 1 and 6.
                                // The weak cobalt cannon at 5 and the missiles part stay idle.
                                damage = 2,
                                fromX = 0
                            },
                            new IntentAttack
                            {
                                damage = 1,
                                fromX = 1,
                            },
                            new IntentAttack
                            {
                                damage = 2,
                                fromX = 6
                            }
                        }
                    });

        // From the second call on, MoveSet picks among three patterns using the counter (2, 3, and
        // so on). This class only ever increments the counter, so the opening pattern never comes
        // back.
        return MoveSet(aiCounter,
            () => new EnemyDecision
            {
                actions = AIHelpers.Move(s.ship.x + s.ship.parts.Count / 2 + 1 <=
                                         ownShip.x + ownShip.parts.Count / 2
                    ? moveDistance * -1
                    : moveDistance),
                intents = new List<Intent>
                {
                    new IntentAttack
                    {
                        // Attacks total 2 + 1 + 3 + 1 = 7, with the heaviest shot coming from the
                        // weak cobalt cannon. The missiles part also puts a trash card into the
                        // deck.
                        damage = 2,
                        fromX = 0
                    },
                    new IntentAttack
                    {
                        damage = 1,
                        fromX = 1,
                    },
                    new IntentAttack
                    {
                        damage = 3,
                        fromX = 5
                    },
                    new IntentAttack
                    {
                        damage = 1,
                        fromX = 6
                    },
                    new IntentGiveCard
                    {
                        card = new ColorlessTrash(),
                        destination = CardDestination.Deck,
                        fromX = 8
                    },
                }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.Move(s.ship.x + s.ship.parts.Count / 2 + 1 <=
                                         ownShip.x + ownShip.parts.Count / 2
                    ? moveDistance * -1
                    : moveDistance),
                intents = new List<Intent>
                {
                    new IntentAttack
                    {
                        // Same 7 damage as the first pattern, but the missiles part launches a
                        // heavy missile instead of giving a card.
                        damage = 2,
                        fromX = 0
                    },
                    new IntentAttack
                    {
                        damage = 1,
                        fromX = 1,
                    },
                    new IntentAttack
                    {
                        damage = 3,
                        fromX = 5
                    },
                    new IntentAttack
                    {
                        damage = 1,
                        fromX = 6
                    },
                    new IntentMissile
                    {
                        missileType = MissileType.heavy,
                        fromX = 8
                    },
                }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.Move(s.ship.x + s.ship.parts.Count / 2 + 1 <=
                                         ownShip.x + ownShip.parts.Count / 2
                    ? moveDistance * -1
                    : moveDistance),
                intents = new List<Intent>
                {
                    new IntentAttack
                    {
                        // No extra effect here. Damage shifts to the right, totalling 1 + 1 + 4 +
                        // 2 = 8, with 6 of it from positions 5 and 6.
                        damage = 1,
                        fromX = 0
                    },
                    new IntentAttack
                    {
                        damage = 1,
                        fromX = 1,
                    },
                    new IntentAttack
                    {
                        damage = 4,
                        fromX = 5
                    },
                    new IntentAttack
                    {
                        damage = 2,
                        fromX = 6
                    },
                }
            }
        );
    }
}
