/*
 * Defines a midrow drone that acts by firing a zero-damage beam carrying 1 shield at the side
 * named by targetPlayer. The same flag flips its sprite and tooltip icon vertically and makes it
 * count as friendly.
 */
using System;
using System.Collections.Generic;

public class ShieldDrone : StuffBase
{
    public override void Render(G g, Vec v)
    {
        Vec offset = this.GetOffset(g, false);
        DrawWithHilight(g, Spr.drones_shieldDrone, v + offset, false, this.targetPlayer);
    }

    public override bool IsFriendly() => this.targetPlayer;

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return new List<CardAction>
        {
            new AAttack
            {
                // Damage is 0 and the status is shield, so the hit carries only 1 shield to the
                // targeted side.
                isBeam = true,
                fromDroneX = this.x,
                targetPlayer = this.targetPlayer,
                damage = 0,
                status = Status.shield,
                statusAmount = 1
            }
        };
    }

    public override List<Tooltip> GetTooltips()
    {
        var tooltips = new List<Tooltip>()
        {
            new TTGlossary(MKGlossary("shieldDrone"))
            {
                flipIconY = this.targetPlayer
            }
        };
        if (bubbleShield)
        {
            tooltips.Add(new TTGlossary("midrow.bubbleShield", Array.Empty<object>()));
        }
        return tooltips;
    }

    public override Spr? GetIcon() => Spr.icons_shieldDrone;

    public override string GetDialogueTag() => "shieldDrone";

    /// <summary>
    /// All instances share the same static list, so editing it changes the name pool for every
    /// ShieldDrone.
    /// </summary>
    public override List<string> PossibleDroneNames() => ShieldDrone.droneNames;
    
    public static List<string> droneNames = new List<string>()
    {
        "isaacjr", "morton", "iggy", "lemmy", "larry", "ludwig", "wendy", "roy", "lumpy", "itchy", "stinky", "cheebo", "king", "scoobert", "chosenone", "namelessone", "numberone"
    };
}
