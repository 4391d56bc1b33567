using FSPRO;

/// <summary>
/// Moves a ship dir columns (negative is left; isRandom picks the side). Lockdown, engine stall
/// and immovable ships stay put; hermes adds to the move. Walls and forcefields stop it; a
/// sharp wall (wallDamage) hurts the ship that hits it.
/// </summary>
public class AMove : CardAction
{
	public int dir;

	public bool targetPlayer;

	public bool isRandom;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		if (isRandom)
		{
			dir = s.rngActions.Next() < 0.5 ? -Math.Abs(dir) : Math.Abs(dir);
		}
		// An anchor card in the player's hand holds the player's ship in place.
		if (dir == 0 || ship.immovable || ship.Get(Status.lockdown) > 0 || ship.Get(Status.engineStall) > 0 || (targetPlayer && c.hand.Any((Card card) => card is TrashAnchor)))
		{
			timer = 0.0;
			return;
		}
		int total = dir + Math.Sign(dir) * ship.Get(Status.hermes);
		int step = Math.Sign(total);
		bool hitWall = false;
		for (int i = 0; i < Math.Abs(total); i++)
		{
			int left = ship.x + step;
			int right = ship.x + ship.parts.Count + step;
			if ((step < 0 && (left < c.leftWall || left < c.leftForcefield)) || (step > 0 && (right > c.rightWall || right > c.rightForcefield)))
			{
				hitWall = (step < 0 && left < c.leftWall) || (step > 0 && right > c.rightWall);
				break;
			}
			ship.x += step;
		}
		if (hitWall && c.wallDamage is int hurt && hurt > 0)
		{
			ship.NormalDamage(s, c, hurt, null);
		}
		Audio.Play(Event.Status_EvadeDown);
		if (targetPlayer)
		{
			foreach (StuffBase thing in c.stuff.Values)
			{
				thing.hilight = 0;
			}
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		string key = isRandom ? "action.moveRandom" : dir < 0 ? "action.moveLeft" : "action.moveRight";
		return new List<Tooltip> { new TTGlossary(targetPlayer ? key : key + "Enemy", Math.Abs(dir)) };
	}

	public override Icon? GetIcon(State s) => new Icon(dir < 0 ? Spr.icons_solarwind_left : Spr.icons_solarwind_right, Math.Abs(dir), Colors.textMain);
}
