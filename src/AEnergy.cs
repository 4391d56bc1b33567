/*
 * Changes this turn's energy by changeAmount and plays a power-up or power-down sound.
 */
using FSPRO;

/// <summary>
/// Gives (or takes, never below zero) energy this turn.
/// </summary>
public class AEnergy : CardAction
{
	public int changeAmount;

	public override void Begin(G g, State s, Combat c)
	{
		// Clamped at zero: with 1 energy and changeAmount -3, energy becomes 0, not -2.
		c.energy = Math.Max(0, c.energy + changeAmount);
		Audio.Play(changeAmount >= 0 ? Event.Status_PowerUp : Event.Status_PowerDown);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary(changeAmount >= 0 ? "action.energy" : "action.energyLose", Math.Abs(changeAmount)) };

	public override Icon? GetIcon(State s) => new Icon(Spr.icons_white_glow, changeAmount, Colors.textMain);
}
