/*
 * Immovable, invincible goal for either side, with isPlayerGoal choosing its sprite, icon and
 * glossary text. When destroyed in a fight against FootballFoe it queues a delay and reports which
 * goal was scored.
 */
using System.Collections.Generic;

public class FootballGoal : StuffBase
{

    /// <summary>
    /// True for the player's own goal.
    /// </summary>
    public bool isPlayerGoal;

    public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(MKGlossary(isPlayerGoal ? "footballGoalGood" : "footballGoalBad"))
		};
		if (bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override bool Invincible()
	{
		return true;
	}

	public override bool Immovable()
	{
		return true;
	}

	public override Spr? GetIcon()
	{
		return isPlayerGoal ? Spr.icons_footballGoalGood : Spr.icons_footballGoalBad;
	}

	public override string GetDialogueTag()
	{
		return "footballGoal";
	}

	public override void Render(G g, Vec v)
	{
		DrawWithHilight(g, isPlayerGoal ? Spr.drones_goalGood : Spr.drones_goalBad, v, !isPlayerGoal);
	}

	public override List<CardAction> GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
	{
		if (c.otherShip.ai is FootballFoe footballFoe)
		{
			c.QueueImmediate(new ADelay());
			// Against any other opponent goal destruction does nothing, and no follow-up actions
			// are returned in either case.
			footballFoe.SomeoneGotAGoal(s, c, isPlayerGoal);
		}
		return null;
	}
}
