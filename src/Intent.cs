/// <summary>
/// What an enemy part will do on the enemy's turn, shown over that part. The part is named by
/// key (or its local column fromX); Apply queues the actions when the turn comes.
/// </summary>
public class Intent
{
	public string? key;

	public int? fromX;

	/// <summary>
	/// A tag that dialogue can react to (story conditions on the enemy's intents).
	/// </summary>
	public string? dialogueTag;

	/// <summary>
	/// Queues the intent's actions; actualX is the world column of the part it sits on.
	/// </summary>
	public virtual void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
	}

	/// <summary>
	/// The glossary key of the intent's one tooltip.
	/// </summary>
	public virtual string GetSingleTooltip(State s, Combat c, Ship fromShip) => "intent.unknown";

	public virtual List<Tooltip>? GetTooltips(State s, Combat c, Ship fromShip)
	{
		return new List<Tooltip> { new TTGlossary(GetSingleTooltip(s, c, fromShip)) };
	}

	public virtual Spr? GetSprite(State s) => Spr.icons_questionMark;

	/// <summary>
	/// Draws what goes with the icon (a number, a small icon) at the part's top-left v.
	/// </summary>
	public virtual void GetOtherRenderStuff(State s, Vec v)
	{
	}

	/// <summary>
	/// A number drawn beside the intent's icon, on the enemy's side of it.
	/// </summary>
	protected static void DrawNumber(string text, Vec v, Color color)
	{
		Draw.Text(text, v.x + 14.0, v.y + 10.0, null, color, null, null, null, null, dontDraw: false, null, Colors.black);
	}
}
