/// <summary>
/// Base enemy with overridable fight hooks: background, ship construction, combat start, intent
/// choice, per-frame update, hit reactions, music, modifier and display name. The base versions do
/// nothing or return empty, null or fixed values, so a subclass overrides only what it needs.
/// </summary>
public class AI
{
    public virtual bool DontLoc() => false;

    public virtual BG MakeBG() => new BGVanilla { showPlanets = true };

    public virtual string Name() => "Enemy";

    /// <summary>
    /// Uses the runtime class name, so each subclass gets its own key without overriding.
    /// </summary>
    public virtual string Key() => GetType().Name;

    public Character character = new Character { type = "enemy" };

    public virtual Ship BuildShipForSelf(State s) => new();

    public virtual void OnCombatStart(State s, Combat c) {
    }
    public virtual EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) {
        return new EnemyDecision();
    }

    public virtual void Update(G g, State s, Combat c, Ship ownShip) {
    }

    public virtual void OnHitByAttack(State s, Combat c, int worldX, AAttack attack) {
    }

    public virtual Song? GetSong(State s) => null;
    public virtual MusicState? GetMusicState(State s) => null;
    public virtual FightModifier? GetModifier(State s, Combat c) => null;
    public virtual void AfterWasHit(State s, Combat c, Ship selfShip, int? localX) { }
    public virtual void DrawUnderPart(G g, Ship ship, int partIdx, Vec v) { }
    public virtual bool HasCoolerExplosion() => false;
    public virtual bool DoWarpInAnimation() => true;
    /// <summary>
    /// With localization on, a subclass named Foo looks up enemy.Foo.name, passing Name() as the
    /// second argument.
    /// </summary>
    public virtual string GetLocName() => DontLoc() ? Name() : Loc.T($"enemy.{Key()}.name", Name());
    
    /// <summary>
    /// Picks one generator through GetModulo on counter and invokes only that one, so the others
    /// never build a decision.
    /// </summary>
    protected static EnemyDecision MoveSet(int counter, params Func<EnemyDecision>[] generators) =>
        generators.GetModulo(counter).Invoke();
    
    /// <summary>
    /// Same as above, except each call draws one value from rngSource.
    /// </summary>
    protected static EnemyDecision MoveSet(Rand rngSource, params Func<EnemyDecision>[] generators) =>
        generators.GetModulo(rngSource.NextInt()).Invoke();

    public virtual void OnSurvived(State s, Combat c) {
    }
}

/// <summary>
/// Both lists start null; the default PickNextIntent returns this empty decision.
/// </summary>
public class EnemyDecision
{
    public List<CardAction>? actions;
    public List<Intent>? intents;
}
