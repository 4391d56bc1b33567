/*
 * Raises or lowers a ship's base maximum shield by a signed amount, then trims current shield down
 * to the new maximum. The tooltip, upgrade text and icon each pick their positive or negative form
 * from the sign of amount.
 */
using System;
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class AShieldMax : CardAction
{
	/// <summary>
	/// Signed change, where a negative value lowers the maximum. Zero counts as positive for text
	/// and icon but plays the power-down sound.
	/// </summary>
	public int amount;

	public bool targetPlayer;

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		tooltips.Add(new TTGlossary((amount >= 0) ? "action.shieldMax" : "action.shieldMaxNegative", Math.Abs(amount)));
		return tooltips;
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship != null)
		{
			ship.shieldMaxBase += amount;
			// Clamps current shield to the new base maximum, e.g. base 5 lowered by 2 with shield
			// 4 leaves shield at 3.
			ship.Set(Status.shield, Math.Min(ship.shieldMaxBase, ship.Get(Status.shield)));
			ship.pendingMaxHullParticles += 20.0;
			Audio.Play((amount > 0) ? Event.Status_PowerUp : Event.Status_PowerDown);
		}
	}

	public override string GetUpgradeText(State s)
	{
		return Loc.T("action.shieldMax.GetUpgradeText", "{0} {1} Max Shield", (amount >= 0) ? "+" : "-", Math.Abs(amount));
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(amount >= 0 ? Spr.icons_shieldUp : Spr.icons_shieldDown, amount, Colors.healthBarShield);
	}
}
