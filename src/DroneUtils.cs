/*
 * Draws one frame of an 11-frame container animation at a position shifted one pixel up and left,
 * flipped vertically when it targets the player.
 */
using System.Collections.Generic;

public static class DroneUtils
{
    private static List<Spr> containerAnim = new List<Spr>()
        {
            Spr.drones_container_1,
            Spr.drones_container_2,
            Spr.drones_container_3,
            Spr.drones_container_4,
            Spr.drones_container_5,
            Spr.drones_container_6,
            Spr.drones_container_7,
            Spr.drones_container_8,
            Spr.drones_container_9,
            Spr.drones_container_10,
            Spr.drones_container_11
        };

	public static void RenderContainer(Vec v, int frame, bool targetPlayer)
	{
		// Frames in the list are indexed 0 through 10.
		Draw.Sprite(containerAnim.GetOrNull(frame), v.x - 1.0, v.y - 1.0, flipY: targetPlayer);
	}
}
