/// <summary>
/// A fight's environment: named and shown by its icon, it may set the fight up, act before each
/// player turn and replace the enemy's background.
/// </summary>
public class FightModifier
{
	public virtual string Name() => "";

	public virtual Spr Icon() => Spr.icons_questionMark;

	public virtual List<Tooltip> GetTooltips(State s, Combat c) => new List<Tooltip>();

	/// <summary>
	/// Runs once when the fight starts, after the enemy's own setup.
	/// </summary>
	public virtual List<CardAction> GetCombatStartActions(State s, Combat c) => new List<CardAction>();

	/// <summary>
	/// Runs before each player turn (turn 0 is the one before the first).
	/// </summary>
	public virtual List<CardAction> GetEnvironmentTurnActions(State s, Combat c) => new List<CardAction>();

	/// <summary>
	/// The background this environment shows instead of the enemy's, or null to keep it.
	/// </summary>
	public virtual BG? BGOverride() => null;
}
