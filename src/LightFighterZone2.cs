/// <summary>
/// The second zone's cicada drone, sent by the attacked branch of the abandoned shipyard event.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class LightFighterZone2 : AI
{
    /// <summary>
    /// Picks the next move. PickNextIntent passes its current value to MoveSet and then increments
    /// it, so the sequence carries on from turn to turn.
    /// </summary>
    public int aiCounter = 0;

    public override string Name() => "CCD-41 \"CICADA\" Drone Mk2";

    /// <summary>
    /// Builds the ship with this AI attached. The intents in PickNextIntent find parts by the keys
    /// set here (cannon, cockpit, wing1, missiles), so any change to a key must also be made there.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        // Set as a side effect, before the ship is built.
        character = new Character { type = "scrap" };
        // The hull is 14 with harder enemies and 12 otherwise, and the ship starts at full hull.
        var hullMax = s.GetHarderEnemies() ? 14 : 12;
        // Has five parts (wing, cannon, cockpit, missile bay, wing), with the last wing drawn
        // flipped and a shield maximum base of 4.
        return new Ship
        {
            x = 7,
            hull = hullMax,
            hullMax = hullMax,
            shieldMaxBase = 4,
            ai = this,
            chassisUnder = "chassis_cicada",
            parts = new List<Part>
            {
                new Part { type = PType.wing, skin = "wing_cicada", key = "wing1" },
                new Part { type = PType.cannon, skin = "cannon_cicada", key = "cannon" },
                new Part { type = PType.cockpit, skin = "cockpit_cicada", key = "cockpit" },
                new Part { type = PType.missiles, skin = "missiles_pod", key = "missiles" },
                new Part { type = PType.wing, skin = "wing_cicada", key = "wing2", flip = true }
            }
        };
    }

    /// <summary>
    /// Alternates an aimed 3-damage shot with powerdrive plus shield, then a seeker missile with a
    /// 2-damage shot.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => MoveSet(aiCounter++,
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                intents = new() { new IntentAttack { damage = 3, key = "cannon" } }
            },
            () => new EnemyDecision
            {
                intents = new()
                {
                    new IntentStatus { status = Status.powerdrive, amount = 1, targetSelf = true, key = "cockpit" },
                    new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, key = "wing1" }
                }
            },
            () => new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, key: "cannon", forceToEndWithPartKey: true),
                intents = new()
                {
                    new IntentAttack { damage = 2, key = "cannon" },
                    new IntentMissile { missileType = MissileType.seeker, key = "missiles" }
                }
            });
}
