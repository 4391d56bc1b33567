/// <summary>
/// The enemy flees: the fight ends with no reward when its turn comes.
/// </summary>
public class IntentEscape : Intent
{
	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		c.Queue(new AEscape { targetPlayer = fromShip.isPlayerShip });
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip) => "intent.escape";

	public override Spr? GetSprite(State s) => Spr.icons_questionMark;
}
