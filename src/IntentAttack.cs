/// <summary>
/// The part fires its cannon at the player: damage (raised by the ship's overdrive and
/// powerdrive) multiHit times, with an optional status or a card given on each hit.
/// </summary>
public class IntentAttack : Intent
{
	public int damage;

	public int multiHit = 1;

	public Status? status;

	public int statusAmount;

	public Card? cardOnHit;

	public CardDestination destination = CardDestination.Discard;

	public bool fast;

	public int GetDamage(Ship fromShip)
	{
		// Computed at each call, so status changes made before the turn count. For example, damage
		// 3 with overdrive 1 and powerdrive 2 gives 6, and any negative total gives 0.
		return Math.Max(0, damage + fromShip.Get(Status.overdrive) + fromShip.Get(Status.powerdrive));
	}

	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		// Each hit is queued as a separate attack, and every hit after the first is fast.
		for (int i = 0; i < multiHit; i++)
		{
			// fromX turns the world column into the ship's local column, and each hit gets its own
			// CopyWithNewId result rather than the shared cardOnHit.
			c.Queue(new AAttack
			{
				fromX = actualX - fromShip.x,
				targetPlayer = true,
				damage = GetDamage(fromShip),
				status = status,
				statusAmount = statusAmount,
				cardOnHit = cardOnHit?.CopyWithNewId(),
				destination = destination,
				fast = fast || i > 0
			});
		}
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip) => multiHit > 1 ? "intent.attackMulti" : "intent.attack";

	public override List<Tooltip>? GetTooltips(State s, Combat c, Ship fromShip)
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(GetSingleTooltip(s, c, fromShip), $"<c=damage>{GetDamage(fromShip)}</c>", multiHit)
		};
		if (status.HasValue)
		{
			tooltips.AddRange(StatusMeta.GetTooltips(status.Value, statusAmount));
		}
		if (cardOnHit != null)
		{
			tooltips.Add(new TTCard { card = cardOnHit });
		}
		return tooltips;
	}

	public override Spr? GetSprite(State s) => Spr.icons_hurt;

	public override void GetOtherRenderStuff(State s, Vec v)
	{
		Combat? c = s.route as Combat;
		// Outside combat there is no ship to read statuses from, so the base damage is shown.
		int dmg = c != null ? GetDamage(c.otherShip) : damage;
		// For example, 4 damage over two hits reads "4x2".
		DrawNumber(multiHit > 1 ? $"{dmg}x{multiHit}" : DB.IntStringCache(dmg), v, Colors.hurt);
	}
}
