using FSPRO;

/// <summary>
/// A ship whose heat reached its trigger overheats: it loses its heat (down to heatMin) and
/// takes its overheatDamage to the hull.
/// </summary>
public class AOverheat : CardAction
{
	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		ship.Set(Status.heat, ship.heatMin);
		ship.pendingEffects.Add(Ship.MiscEffects.Overheat);
		ship.DirectHullDamage(s, c, ship.overheatDamage);
		ship.shake += 1.0;
		Audio.Play(Event.Hits_HitHurt);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("action.overheat") };

	public override Icon? GetIcon(State s) => new Icon(Spr.icons_heat_warning, null, Colors.redd);
}
