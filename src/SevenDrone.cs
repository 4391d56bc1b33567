/*
 * Defines a midrow drone with only its look: tooltip, icon, dialogue tag, a wiggle amount and rate
 * of 1, and an unflipped sprite. It defines no actions of its own.
 */
using System;
using System.Collections.Generic;

public class SevenDrone : StuffBase
{
    public override Spr? GetIcon() => Spr.icons_sevenDrone;

    public override string GetDialogueTag() => "sevenDrone";
    
    public override double GetWiggleAmount() => 1.0;

    public override double GetWiggleRate() => 1.0;
    
    public override List<Tooltip> GetTooltips()
    {
        var tooltips = new List<Tooltip>()
        {
            new TTGlossary(MKGlossary("sevenDrone"))
        };
        if (bubbleShield)
        {
            tooltips.Add(new TTGlossary("midrow.bubbleShield", Array.Empty<object>()));
        }
        return tooltips;
    }
    
    /// <summary>
    /// The offset is not rounded, so the wiggle moves smoothly rather than in whole pixels.
    /// </summary>
    public override void Render(G g, Vec v)
    {
        Vec offset = this.GetOffset(g, false);
        DrawWithHilight(g, Spr.drones_sevenDrone, v + offset, false, false);
    }
}
