/*
 * Builds a ship with 1 hull and a single empty part for this AI, which its attribute flags
 * omitFromScreenshots, and sets the character type.
 */
using CobaltCore;

namespace CobaltCore;
[AIMeta(omitFromScreenshots = true)]
public class InvisiblePlaceholder : AI
{
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "theCobalt" };

        return new Ship()
        {
            hullMax = 1,
            hull = 1,
            parts = new() {
                new() {
                    type = PType.empty
                }
            },
            chassisUnder = null,
            ai = this
        };
    }
}
