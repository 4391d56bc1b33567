/// <summary>
/// The part launches a midrow object (a drone, an asteroid, a mine) from its column.
/// </summary>
public class IntentSpawn : Intent
{
	public StuffBase thing = new Asteroid();

	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		c.Queue(new ASpawn
		{
			fromPlayer = false,
			fromX = actualX - fromShip.x,
			thing = Mutil.DeepCopy(thing)
		});
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip) => "intent.spawn";

	public override List<Tooltip>? GetTooltips(State s, Combat c, Ship fromShip) => [.. base.GetTooltips(s, c, fromShip)!, .. thing.GetTooltips()];

	public override Spr? GetSprite(State s) => thing.GetIcon();
}
