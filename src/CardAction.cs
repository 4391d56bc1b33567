/// <summary>
/// Base for queued card actions. BeginOrRouteHelper starts an action: it pulses the named artifact
/// or status, then calls Begin and then BeginWithRoute, whose route it returns. Update counts timer
/// down by frame time from its 0.4 default.
/// </summary>
public class CardAction
{
    public string Key() => GetType().Name;

    public int? xHint;
    public double timer = TIMER_DEFAULT;
    public const double TIMER_DEFAULT = 0.4;

    public Deck? whoDidThis;
    public string? artifactPulse;
    public Status? statusPulse;

    public bool omitFromTooltips = false;

    public string? dialogueSelector;
    public bool disabled = false;

    public Card? selectedCard;

    public bool? canRunAfterKill;

    public int? shardcost;

    public virtual List<Tooltip> GetTooltips(State s)
        => [];

    public virtual bool CanSkipTimerIfLastEvent() => true;

    /// <summary>
    /// The pulses fire before Begin, and Begin runs before BeginWithRoute; a subclass may use
    /// either, and the base BeginWithRoute returns null.
    /// </summary>
    public Route? BeginOrRouteHelper(G g, State s, Combat c)
    {
        // Every artifact whose key equals artifactPulse is pulsed, not just the first.
        foreach (Artifact artifact in s.EnumerateAllArtifacts())
            if (artifact.Key() == artifactPulse)
                artifact.pulse = Ship.STATUS_CHANGE_PULSE_DURATION;
        if (statusPulse is Status status)
            s.ship.PulseStatus(status);
        Begin(g, s, c);
        return BeginWithRoute(g, s, c);
    }

    public virtual void Begin(G g, State s, Combat c)
    {
    }

    public virtual Route? BeginWithRoute(G g, State s, Combat c)
    {
        return null;
    }

    public virtual void Update(G g, State s, Combat c)
    {
        timer -= g.dt;
    }

    public virtual Icon? GetIcon(State s) => null;

    public virtual string? GetUpgradeText(State s) => null;

    public virtual string? GetCardSelectText(State s) => null;

    /// <summary>
    /// A null list gives an empty list. Disabled actions and those with omitFromTooltips add
    /// nothing, including their shard cost.
    /// </summary>
    public static List<Tooltip> GetTooltipsForActions(State s, List<CardAction>? actions)
    {
        List<Tooltip> tooltips = [];
        bool hadShardCostTooltip = false;

        if (actions != null)
            foreach (var action in actions)
                if (!action.disabled && !action.omitFromTooltips)
                {
                    // Only one shard-cost glossary is added, holding the first counted action's
                    // value: for costs 4 then 2, it shows 4 and comes before that action's own
                    // tooltips.
                    if (action.shardcost != null && !hadShardCostTooltip)
                    {
                        hadShardCostTooltip = true;
                        tooltips.Add(new TTGlossary("action.shardcost", $"<c=boldPink>{action.shardcost.Value}</c>"));
                    }
                    tooltips.AddRange(action.GetTooltips(s));
                }

        return tooltips;
    }
}
