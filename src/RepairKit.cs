/*
 * Defines the midrow repair kit. It defines no per-turn actions, and when destroyed it heals 2 on
 * the side given by wasPlayer. Render draws it with a per-column flip and emits blue particles at
 * a steady rate.
 */
using System;
using System.Collections.Generic;

public class RepairKit : StuffBase
{
    public override List<Tooltip> GetTooltips()
    {
        var tooltips = new List<Tooltip>()
        {
            new TTGlossary(MKGlossary("repairKit"))
        };
        if (bubbleShield)
        {
            tooltips.Add(new TTGlossary("midrow.bubbleShield", Array.Empty<object>()));
        }
        return tooltips;
    }

    public override Spr? GetIcon() => Spr.icons_repairKit;

    public override string GetDialogueTag() => "repairKit";
    
    public override double GetWiggleAmount() => 1.0;

    public override double GetWiggleRate() => 1.0;

    public override void Render(G g, Vec v)
    {
        Vec offset = this.GetOffset(g, false);
        // The flip is derived from x, so a given column keeps the same orientation from frame to
        // frame.
        DrawWithHilight(g, Spr.drones_repairKit, v + offset, Mutil.Rand(this.x + 0.1) > 0.5, false);
        // Fractional particles accumulate at 20 per second and the loop emits only whole ones,
        // which makes the rate independent of frame rate. At dt 0.016 that is 0.32 per frame, or
        // about one particle every third frame.
        this.particlesToEmit += g.dt * 20.0;
        while (this.particlesToEmit >= 1.0)
        {
            PFX.combatAdd.Add(new Particle
            {
                color = new Color(0.1, 0.3, 1.0, 1.0),
                pos = new Vec(this.x * 16.0 + 1.0, v.y - 24.0) + offset + new Vec(7.5, 7.5) + Mutil.RandVel().normalized() * 6.0,
                vel = Mutil.RandVel() * 20.0,
                lifetime = 1.0,
                size = 2.0 + Mutil.NextRand() * 3.0,
                dragCoef = 1.0
            });
            this.particlesToEmit -= 1.0;
        }
    }

    public override List<CardAction> GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
    {
        return new List<CardAction>
        {
            new AHeal
            {
                healAmount = 2, targetPlayer = wasPlayer
            }
        };
    }

    /// <summary>
    /// Carries the fractional remainder of particle emission from one frame to the next.
    /// </summary>
    private double particlesToEmit;
}
