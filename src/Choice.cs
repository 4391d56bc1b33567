using System.Reflection;

/// <summary>
/// One answer offered at the end of a dialogue node: taking it runs its actions and moves the
/// dialogue to its key. With a chance set, a roll below it runs actionsChance and goes to
/// keyChance instead.
/// </summary>
public class Choice
{
	public string label = "";

	public string? key;

	public List<CardAction> actions = new List<CardAction>();

	public double chance;

	public string? keyChance;

	public List<CardAction> actionsChance = new List<CardAction>();

	/// <summary>
	/// The choices of the Events function named choiceFunc; none when no such function exists.
	/// </summary>
	public static List<Choice> BuildChoices(State s, string choiceFunc)
	{
		MethodInfo? method = typeof(Events).GetMethod(choiceFunc, BindingFlags.Public | BindingFlags.Static, new Type[1] { typeof(State) });
		if (method == null)
		{
			return new List<Choice>();
		}
		return (List<Choice>)method.Invoke(null, new object[1] { s })!;
	}

	/// <summary>
	/// Whether the chance branch is taken: a roll of the event's random below the chance.
	/// </summary>
	public bool RollChance(Rand rng) => chance > 0.0 && rng.Next() < chance;
}
