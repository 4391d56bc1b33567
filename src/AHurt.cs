using FSPRO;

/// <summary>
/// Takes hull from a ship directly (no shield or part in between).
/// </summary>
public class AHurt : CardAction
{
	public int hurtAmount;

	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		ship.DirectHullDamage(s, c, hurtAmount);
		ship.shake += 1.0;
		Audio.Play(Event.Hits_HitHurt);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("action.hurt", hurtAmount) };

	public override Icon? GetIcon(State s) => new Icon(Spr.icons_hurt, hurtAmount, Colors.hurt);
}
