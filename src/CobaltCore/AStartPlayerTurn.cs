/*
 * Begins a player turn: it advances turn counters, resets per-turn state, adds turn energy, runs
 * the ship and artifact turn-start hooks, then draws cards.
 */
namespace CobaltCore;

public class AStartPlayerTurn : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		c.turn++;
		c.isPlayerTurn = true;
		c.cardsPlayedThisTurn = 0;
		g.state.storyVars.combatTurnsThisRun++;
		g.state.storyVars.turnStart = true;
		// Turn 1 gets no energy added here.
		if (c.turn != 1)
		{
			c.energy += c.GetTurnEnergy(s);
		}
		c.lowPriorityCooldown = 0.0;
		s.ship.OnBeginTurn(s, c);
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
		{
			artifact.OnTurnStart(s, c);
		}
		c.DrawCards(s, c.GetDrawCount(s));
	}
}
