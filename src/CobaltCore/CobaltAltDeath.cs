/*
 * Scripts a timed scene inside combat. The action holds itself open while sceneTimer counts up.
 * Past 4 seconds it swaps the player into a rebuilt ship, past 7 it plays a shout sequence, and
 * past 12 it moves to the finale map. Each stage fires once behind its flag and then returns, so
 * one frame runs at most one stage.
 */
namespace CobaltCore;

public class CobaltAltDeath : CardAction
{
    public double sceneTimer = 0;

    public bool didSwap = false;
    public bool didLine = false;
    public bool didLeave = false;

    /// <summary>
    /// The run before the swap (its ship and crew), kept for the finale's win.
    /// </summary>
    public RunSummary? run;

    public override bool CanSkipTimerIfLastEvent() => false;

    public override void Begin(G g, State s, Combat c)
    {
        timer = 1;
        run = RunSummary.Of(s, won: false);
    }

    public override void Update(G g, State s, Combat c)
    {
        // Reset every frame so the base timer never runs out while the scene plays.
        timer = 1;
        // This only grows while the enemy is still the Cobalt. After the swap, otherShip's AI is
        // the placeholder, so it stops.
        if (c.otherShip.ai is TheCobaltV2 cobalt)
            cobalt.specialExplosion += g.dt * 0.25;

        sceneTimer += g.dt;

        if(!didSwap && sceneTimer > 4)
        {
            didSwap = true;
            SwapShips(s, c);
            return;
        }

        if (!didLine && sceneTimer > 7)
        {
            didLine = true;
            Narrative.ActivateShoutSequence(g, c, "CobaltAftermathCatShout");
            return;
        }

        if (!didLeave && sceneTimer > 12)
        {
            didLeave = true;
            LeaveToFinaleZone(s);
            ((MapFinale)s.map).run = run;
            return;
        }
    }

    private static void LeaveToFinaleZone(State s)
    {
        s.map = new MapFinale();
        s.map.Populate(s, s.rngZone.Offshoot());
        s.storyVars.ResetAfterCombat();
        s.ChangeRoute(() => new MapRoute());
    }

    private static void SwapShips(State s, Combat c)
    {
        TheCobaltV2 cobaltAi = new TheCobaltV2();
        // Keeps the new ship centred on the old one. An old ship at x 5 with 7 parts gives 8, and
        // a 5-part replacement is then placed at x 8 - 2 = 6.
        var xPos = s.ship.x + (s.ship.parts.Count / 2);

        s.ship = cobaltAi.BuildShipForSelf(s);
        s.ship.isPlayerShip = true;
        s.ship.xLerped = s.ship.x = xPos - (s.ship.parts.Count / 2);
        s.ship.hull = 1;
        s.ship.hullMax = 3;
        s.ship.shieldMaxBase = 3;
        s.artifacts.Clear();
        s.deck.Clear();
        s.deck.Add(new EphemeralCannon());
        s.characters = new() { new() { type = "comp", deckType = Deck.colorless } };
        c.hand.Clear();
        c.exhausted.Clear();
        c.discard.Clear();

        InvisiblePlaceholder enemy = new();
        c.otherShip = enemy.BuildShipForSelf(s);
        c.otherShip.ai = enemy;
        c.otherShip.x = s.ship.x - 20;

        c.bg = new BGCobaltAftermath();
    }
}
