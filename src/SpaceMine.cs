/*
 * Defines a midrow mine in two sizes, chosen by bigMine. The flag switches the tooltip, icon and
 * sprite, and the damage of the ASpaceMineAttack queued when the mine is destroyed (3 for big, 2
 * for small). DoDestroyedEffect adds a screen shake and an explosion effect.
 */
using System;
using System.Collections.Generic;

public class SpaceMine : StuffBase
{
    public bool bigMine;

    public override List<Tooltip> GetTooltips()
    {
        var tooltips = new List<Tooltip>();
        // The tooltip's numbers are strings that must match hurtAmount in GetActionsOnDestroyed,
        // so change them together.
        tooltips.Add((Tooltip)(this.bigMine ? new TTGlossary(MKGlossary("spaceMineBig"), new object[1]
        {
            (object) "3"
        }) : new TTGlossary(MKGlossary("spaceMine"), new object[1]
        {
            (object) "2"
        })));
        if (bubbleShield)
        {
            tooltips.Add(new TTGlossary("midrow.bubbleShield", Array.Empty<object>()));
        }
        return tooltips;
    }

    public override Spr? GetIcon() => (Spr)(this.bigMine ? 1951 : 1950);

    public override string GetDialogueTag() => "spaceMine";
    
    public override double GetWiggleAmount() => 1.0;

    public override double GetWiggleRate() => 1.0;

    public override void Render(G g, Vec v)
    {
        Vec offset = this.GetOffset(g, false);
        // Both flips derive from x with different seeds, so each column gets a fixed but
        // independent orientation.
        DrawWithHilight(g, (Spr)(this.bigMine ? 1328 : 1327), v + offset, Mutil.Rand(this.x + 0.1) > 0.5, Mutil.Rand(this.x + 0.2) > 0.5);
    }

    public override List<CardAction> GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
    {
        return new List<CardAction>()
        {
            new ASpaceMineAttack
            {
                // The hit lands at the worldX passed in by the caller, not at this.x.
                hurtAmount = this.bigMine ? 3 : 2,
                targetPlayer = wasPlayer,
                worldX = worldX
            }
        };
    }

    public override void DoDestroyedEffect(State s, Combat c)
    {
        s.AddShake(1.0);
        // Places the explosion on the midrow line at x * 16, shifted by (7.5, 4) toward the middle
        // of the mine's cell.
        c.fx.Add(new DroneExplosion()
        {
            pos = new Vec(this.x * 16.0, Combat.MIDROW_Y) + new Vec(7.5, 4.0)
        });
    }
}
