/*
 * Invincible ball that, when shot or bumped, is kicked sideways by an AKickMiette instead of
 * taking damage. The push distance equals the hit's damage, and its sign depends on which side hit
 * it.
 */
using System.Collections.Generic;

public class Football : StuffBase
{
	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(MKGlossary("football"))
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

	public override Spr? GetIcon()
	{
		return Spr.icons_football;
	}

	public override string GetDialogueTag()
	{
		return "football";
	}

	public override void Render(G g, Vec v)
	{
		DrawWithHilight(g, Spr.drones_football, v, flipY: targetPlayer);
	}

	public override List<CardAction> GetActionsOnBonkedWhileInvincible(State s, Combat c, bool wasPlayer, StuffBase thing)
	{
		// Bumps push 2, or 3 when the bumper is a heavy missile.
		int damage = 2;
		if (thing is Missile && (thing as Missile).missileType == MissileType.heavy)
		{
			damage = 3;
		}
		return GetActionsOnShotWhileInvincible(s, c, wasPlayer, damage);
	}

	public override List<CardAction> GetActionsOnShotWhileInvincible(State s, Combat c, bool wasPlayer, int damage)
	{
		// Set on every shot or bump, whichever side made it.
		s.storyVars.playerJustShotASoccerBall = true;
		// Negative when the player hit it: a player shot of 3 gives dir -3, an enemy shot of 3
		// gives +3.
		int dir = damage * ((!wasPlayer) ? 1 : (-1));
		return new List<CardAction>
		{
			new AKickMiette
			{
				x = x,
				dir = dir,
				motherDidIt = wasPlayer
			}
		};
	}
}
