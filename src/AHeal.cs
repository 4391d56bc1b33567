using FSPRO;

/// <summary>
/// Heals a ship's hull (the player's heal changed by artifacts), up to its max.
/// </summary>
public class AHeal : CardAction
{
	public int healAmount;

	public bool targetPlayer;

	/// <summary>
	/// A crew portrait the event shows with the heal (e.g. "garbogirl"), or null.
	/// </summary>
	public string? extraArt;

	public int GetAmount(State s, bool isPreview)
	{
		int amount = healAmount;
		if (targetPlayer)
		{
			foreach (Artifact artifact in s.EnumerateAllArtifacts())
			{
				amount += artifact.ModifyHealAmount(amount, s, isPreview);
			}
		}
		return Math.Max(0, amount);
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		ship.Heal(GetAmount(s, isPreview: false));
		Audio.Play(Event.Status_PowerUp);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("action.heal", GetAmount(s, isPreview: true)) };

	public override Icon? GetIcon(State s) => new Icon(Spr.icons_repairKit, GetAmount(s, isPreview: true), Colors.heal);
}
