/// <summary>
/// Runs a boss enemy that builds its own ship: a chassis, three tentacle parts and an armored mouth
/// part, in an asteroid field, with elite music. Each call to PickNextIntent counts a turn and
/// picks this turn's move. While the boss is in phase 1 and its hull is above half, it picks at
/// random between two easy moves. The first time the hull is at or below half, it switches to phase
/// 2, plays a sound and swaps the chassis art. From then on it always uses the single harder move.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class AsteroidBoss : AI {
    public int phase = 1;
    public override string Name() => "Rogue Starnacle";
    public int turnCounter = 0;
    public bool keepBeakBrittle = false;
    public override Ship BuildShipForSelf(State s) {
        character = new Character() {type = "tentacle"};
        return new Ship() {
            x = 8,
            hull = 30,
            hullMax = 30,
            shieldMaxBase = 0,
            chassisUnder = null,
            chassisOver = "asteroidBossChassis",
            ai = this,
            parts = new List<Part> {
                new Part() { type = PType.special, skin = "tentacle", flip = true, key = "tentacle1"},
                new Part() { type = PType.special, skin = "tentacle", flip = true, key = "tentacle2"},
                new Part() { type = PType.special, skin = "octoMouth", key = "mouth", damageModifier = PDamMod.armor},
                new Part() { type = PType.special, skin = "tentacle", key = "tentacle3"}
                }
            };
        }

    public override Song? GetSong(State s)
        => Song.Elite;

    public override FightModifier GetModifier(State s, Combat c) =>
        new MAsteroidField { asteroidFillChance = 0.4 };
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) {
        turnCounter++;
        // The mouth is found by key, and every move changes this same part object, so its skin and
        // modifier carry over from one turn to the next.
        Part mouth = ownShip.parts.Find(p => p.key == "mouth");
        // If the mouth part is gone, the boss returns an empty decision with no intents.
        if (mouth == null) return new EnemyDecision();
        List<Func<EnemyDecision>> easyModeMoves = new List<Func<EnemyDecision>> {
                ()=> {
                    // keep beak brittle enabled!
                    if (mouth.skin == "octoMouth" && mouth.damageModifier == PDamMod.brittle)
                        keepBeakBrittle = true;
                    // Once keepBeakBrittle is set, it is never cleared, so later easy moves stop
                    // putting armor back on the mouth.
                    if (keepBeakBrittle)
                        mouth.skin = "octoMouth";
                    else{
                        mouth.damageModifier = PDamMod.armor;
                        mouth.skin = "octoMouth";
                        }
                    return new EnemyDecision() {
                        actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship),
                        intents = new List<Intent> {
                                    new IntentAttack() {damage = 2, key = "tentacle1"},
                                    new IntentAttack() {damage = 2, key = "tentacle2"},
                                    new IntentGiveCard() {card = new AbyssalVisions(), destination = CardDestination.Discard, key = "mouth"},
                                    new IntentAttack() {damage = 2, key = "tentacle3"},
                                    }
                        };
                    },
                // Medium attack! charge mouth!!
                ()=> {
                    // This check runs before the line below makes the mouth brittle. After this
                    // move the skin is "octoMouthCharging", so a following easy move does not set
                    // the flag from this move's change alone.
                    if (mouth.skin == "octoMouth" && mouth.damageModifier == PDamMod.brittle)
                        keepBeakBrittle = true;
                    mouth.damageModifier = PDamMod.brittle;
                    mouth.skin = "octoMouthCharging";
                    // On the boss's first turn (turnCounter is 1), this attack is 4 damage and has
                    // no move action. Later turns move to aim and attack for 5.
                    if (turnCounter == 1)
                        return new EnemyDecision() {
                        intents = new List<Intent> {
                                    new IntentAttack() {damage = 4, key = "mouth"},
                                    }
                            };
                    return new EnemyDecision() {
                        actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 4),
                        intents = new List<Intent> {
                                    new IntentAttack() {damage = 5, key = "mouth"},
                                    }
                        };
                }
                };
        bool isHarder = s.GetHarderElites();
        // Each part's 3-damage roll must beat this threshold, so harder elites get that outcome
        // more often (above 0.7 instead of above 0.85).
        double bigDamageChance = isHarder? 0.7 : 0.85;
        List<Func<EnemyDecision>> harderModeMoves = new List<Func<EnemyDecision>>
        {
                ()=> {
                    List<Intent> attackList = new List<Intent>();
                    int index = 0;
                    // The mouth is in parts too, so it gets a random intent here and then a second
                    // one below.
                    foreach (Part p in ownShip.parts){
                        if (s.rngAi.Next() > 0.5) p.flip = true;
                        else p.flip = false;
                        // Each else-if draws a new random number, so the later outcomes depend on
                        // more than one roll.
                        if (s.rngAi.Next() > bigDamageChance)
                            attackList.Add(new IntentAttack() {damage = 3, key = ownShip.parts[index].key, dialogueTag = "cracked"});
                        else if(s.rngAi.Next() > 0.35)
                            attackList.Add(new IntentAttack() {damage = 2, key = ownShip.parts[index].key, dialogueTag = "cracked"});
                        else if (s.rngAi.Next() > 0.1)
                            attackList.Add(new IntentSpawn() {key = ownShip.parts[index].key, thing = new Asteroid(), dialogueTag = "cracked"});
                        else
                            attackList.Add(new IntentSpawn() {key = ownShip.parts[index].key, thing = new SpaceMine(), dialogueTag = "cracked"});
                        // index follows the foreach position, so parts[index] is the same part as
                        // p.
                        index++;
                        }
                    // always ready mouth attack
                    mouth.damageModifier = PDamMod.brittle;
                    // The mouth stays a cannon after this, because nothing here sets its type
                    // back.
                    mouth.type = PType.cannon;
                    mouth.skin = "octoMouthCharging";
                    // This overrides the random flip the loop gave the mouth.
                    mouth.flip = false;
                    attackList.Add(new IntentAttack() {damage = 4, key = "mouth", dialogueTag = "cracked"});
                    return new EnemyDecision() {
                        actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 7),
                        intents = attackList
                        };
                },
        };
        // when its on the main part
        if (phase == 1 && ownShip.hull > ownShip.hullMax * 0.5) return easyModeMoves.Random(s.rngAi)();

        // This is reached only on the turn the hull first drops to half or less, so the phase
        // change happens once.
        if (phase == 1) {
            // Phase 2 part is to add the barnacles!!
            phase = 2;
            Audio.Play(FSPRO.Event.Status_CorrodeHurt, true);
            // Add the barnacle sprite
            ownShip.chassisOver = "asteroidBossChassisPhase2";
            return harderModeMoves.Random(s.rngAi)();
        }

        // harderModeMoves has one entry, so Random always returns that move.
        return harderModeMoves.Random(s.rngAi)();

        }

        }
