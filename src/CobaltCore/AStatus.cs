/*
 * Adds to, sets or multiplies one status on the player's or the opposing ship, as chosen by mode.
 * Before the change, serenity can cancel a heat gain and boost is folded into additive gains.
 * Afterwards the action records gains in storyVars, tracks overheat flags, turns energy fragments
 * into energy and notifies artifacts when the player is the target. Tooltips special-case a few
 * statuses before falling back to StatusMeta.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class AStatus : CardAction
{
	public Status status;

	public int statusAmount;

	public bool targetPlayer;

	public int fromX;

	public HashSet<Status>? extraStatusPulses;

	public AStatusMode mode;

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		if (!targetPlayer)
		{
			tooltips.Add(new TTGlossary("actionMisc.outgoing"));
		}
		if (status == Status.maxShield && statusAmount < 0)
		{
			tooltips.Add(new TTGlossary("status.maxShieldLower", $"<c=boldPink>{statusAmount * -1}</c>"));
			return tooltips;
		}
		if (status == Status.heat)
		{
			// Enemy targets show a fixed 3 instead of the player ship's heatTrigger; shard does
			// the same below.
			tooltips.Add(new TTGlossary("status.heat", $"<c=boldPink>{(targetPlayer ? s.ship.heatTrigger : 3)}</c>"));
			return tooltips;
		}
		if (status == Status.shard)
		{
			tooltips.Add(new TTGlossary("status.shard", $"<c=boldPink>{(targetPlayer ? s.ship.GetMaxShard() : 3)}</c>"));
			return tooltips;
		}
		if (status == Status.shield && mode == AStatusMode.Set)
		{
			tooltips.Add(new TTGlossary("status.shieldAlt"));
			return tooltips;
		}
		tooltips.AddRange(StatusMeta.GetTooltips(status, statusAmount));
		return tooltips;
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship == null || ship.hull <= 0)
		{
			return;
		}
		// Under serenity, a heat gain is replaced by queuing one serenity loss, and the heat
		// itself is never applied.
		if (ship.Get(Status.serenity) > 0 && status == Status.heat && statusAmount > 0)
		{
			c.QueueImmediate(new AStatus
			{
				status = Status.serenity,
				statusAmount = -1,
				targetPlayer = targetPlayer,
				timer = 0.0
			});
			return;
		}
		int oldAmount = ship.Get(status);
		// Boost tops up positive Add gains for every status except shield and tempShield, and is
		// spent entirely, e.g. +2 with boost 1 becomes +3 and boost drops to 0.
		if (mode == AStatusMode.Add && statusAmount > 0 && ship.Get(Status.boost) > 0 && status != Status.shield && status != Status.tempShield)
		{
			statusAmount += ship.Get(Status.boost);
			ship.Set(Status.boost, 0);
		}
		if (mode == AStatusMode.Add)
		{
			ship.Add(status, statusAmount);
		}
		else if (mode == AStatusMode.Set)
		{
			ship.Set(status, statusAmount);
		}
		else if (mode == AStatusMode.Mult)
		{
			ship.Set(status, ship.Get(status) * statusAmount);
		}
		int newAmount = ship.Get(status);
		// Compares the values read back from the ship rather than statusAmount, e.g. Set 2 over an
		// existing 5 gives -3.
		int change = newAmount - oldAmount;
		if (extraStatusPulses != null)
		{
			foreach (Status extraStatusPulse in extraStatusPulses)
			{
				ship.PulseStatus(extraStatusPulse);
			}
		}
		if (change > 0)
		{
			if (targetPlayer)
			{
				g.state.storyVars.statusesPlayerGainedThisTurn.Add(status);
			}
			if (!targetPlayer)
			{
				g.state.storyVars.statusesEnemyGainedThisTurn.Add(status);
			}
		}
		if (status == Status.heat && targetPlayer)
		{
			// Reaching heatTrigger flags a coming overheat; falling from at or above the trigger
			// to below it flips both flags the other way.
			if (newAmount >= s.ship.heatTrigger)
			{
				g.state.storyVars.goingToOverheat = true;
				g.state.storyVars.wasGoingToOverheatButStopped = false;
			}
			if (oldAmount >= s.ship.heatTrigger && newAmount < s.ship.heatTrigger)
			{
				g.state.storyVars.goingToOverheat = false;
				g.state.storyVars.wasGoingToOverheatButStopped = true;
			}
		}
		// Reads the player ship whatever targetPlayer is, and converts only once per action: 4
		// fragments leave 1 plus one energy, and 7 leave 4.
		if (status == Status.energyFragment && g.state.ship.Get(Status.energyFragment) >= 3)
		{
			g.state.ship.Set(Status.energyFragment, g.state.ship.Get(Status.energyFragment) - 3);
			c.energy++;
		}
		if (targetPlayer)
		{
			foreach (Artifact artifact in s.EnumerateAllArtifacts())
			{
				// Artifacts receive statusAmount after any boost has been added.
				artifact.AfterPlayerStatusAction(s, c, status, mode, statusAmount);
			}
		}
		// A zero change plays the gain sound.
		Audio.Play(StatusMeta.GetSound(status, change >= 0));
	}

	public override Icon? GetIcon(State s)
	{
		// Set mode shows no number on the icon.
		return new Icon(DB.statuses[status].icon, (mode != AStatusMode.Set) ? new int?(statusAmount) : ((int?)null), Colors.textMain);
	}
}
