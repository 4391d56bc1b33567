/*
 * Draws layered background scenery: scattered sprite fields, nebulae, glows, combat walls, stars
 * and letterbox bars. Most methods pass a fixed sprite list, a cell size, a scaled camera offset
 * and a tint to Voronois.ScatterVoronoi or Nebula rendering. The offset is multiplied by factors
 * from 4/8 to 7/8, so layers with larger factors shift further for the same offset. Two-pass
 * methods draw a second pass with a different size or factor, often dimmed with gain. The sprite
 * lists are static fields read by every call, and jaggedRocks is reused by PlayerShipHusks.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class BGComponents
{
    public static void Planets(G g, Vec offset, Color planetTint){
        // The planet field follows the offset at 6/8 and is pushed 1000 pixels down on top of
        // that.
        Voronois.ScatterVoronoi(g, DB.spaceThings, Vec.One * 600, 1.5, G.screenSize, G.screenSize / 2, offset * 6 / 8 + new Vec(0, 1000), null, null, null, planetTint);
    }
    private static List<Spr> lightningSprites = new()
    {
        Spr.bg_lightning
    };
    public static void Lightning(G g, Vec offset, Color? color = null){
        // With reduceMotion the time stays 0, so slot stays 0 and the flash decision and jitter
        // never change from frame to frame.
        double time = g.settings.reduceMotion ? 0 : g.state.time;
        double frq = 3;
        double flashChance = 0.15;
        // Time is cut into 3 slots per second; at time 2.5, time*frq is 7.5, so slot is 7 and
        // slotFraction is 0.5.
        double slot = Math.Floor(time * frq);
        double slotFraction = (time * frq) - slot;
        // A slot flashes only when Mutil.Rand of its index is below 0.15, and then it stays lit
        // for that whole third of a second.
        if(Mutil.Rand(slot) < flashChance)
        {
            var brightness = Mutil.Parabola(slotFraction);
            color ??= new Color(1, 0.1, 0.2);
            // The field is jittered by up to 256 pixels from Mutil.Rand(slot+1) and
            // Mutil.Rand(slot+2), rounded to whole pixels, and added at twice the brightness.
            Voronois.ScatterVoronoi(g, lightningSprites, Vec.One * 512, 1, G.screenSize * 3, G.screenSize / 2, offset + new Vec(100, 0) + -(new Vec(Mutil.Rand(slot + 1), Mutil.Rand(slot + 2)) * 256).round(), new Vec(1, 0), null, BlendMode.Add, color!.Value.gain(2*brightness));
            // An additive fill of the whole screen at a tenth of the sprite gain tints everything
            // during the flash.
            Draw.Fill(color!.Value.gain(0.2*brightness), BlendMode.Add);
        }
    }
    public static void NormalStars(G g, double age, Vec offset){
        Voronois.RenderStarsMap(g,age,12,G.screenSize/2,G.screenSize,offset*4/8,false,true);
    }
    public static void RegularNebula(G g, Vec offset, Color color){
        Nebula.Render(g,Spr.effects_nebula,new Vec(1024,1024),offset*5/8,color,null);
    }
    public static void RegularGlowMono(G g, Vec offset, Color color, Vec? scale = null){
        // Skipped while F1 is held in debug builds, and always skipped in GIF mode.
        if(FeatureFlags.Debug && Input.GetKeyHeld(Keys.F1))
            return;
        if(FeatureFlags.GifMode)
            return;
        // The optional scale multiplies the 32x32 size and defaults to Vec.One.
        Nebula.RenderSmoothScaled(g, Spr.icons_white_glow, new Vec(512, 512), new Vec(32,32) * (scale ?? Vec.One), offset * 6 / 8 + new Vec(-1000, 0), color, null);
    }
    public static void FGHaze(G g, Vec offset, Color color){
        Nebula.Render(g, Spr.effects_nebula_fg, new Vec(1024, 1024), offset * 7 / 8, color, BlendMode.Normal);
    }

    private static List<Spr> spaceStationSprites = new()
    {
        Spr.bg_space_station_hull
    };
    private static List<Spr> spaceStationAltSprites = new()
    {
        Spr.bg_space_station_alt
    };
    public static void SpaceStation(G g, Vec offset, Color color){
        Voronois.ScatterVoronoi(g, spaceStationSprites, Vec.One * 512, 0, G.screenSize, G.screenSize / 2, offset * 6 / 8 + new Vec(100, 0), new Vec(1, 0), null, null, color);
        // The second station pass moves at 7/8 of the offset and is dimmed to 0.7 of the tint.
        Voronois.ScatterVoronoi(g, spaceStationAltSprites, Vec.One * 512, 1, G.screenSize, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0), null, null, color.gain(0.7), true, false, true);
    }

    private static List<Spr> asteroidSprites = new()
    {
        Spr.asteroids_asteroid_1,
        Spr.asteroids_asteroid_2,
        Spr.asteroids_asteroid_3,
        Spr.asteroids_asteroid_4,
        Spr.asteroids_asteroid_5,
        Spr.asteroids_asteroid_6
    };
    public static void Asteroids(G g, Vec offset, Color color){
        // Both asteroid passes share one sprite list; the second uses 100-pixel cells at 7/8 of
        // the offset and 0.75 gain.
        Voronois.ScatterVoronoi(g, asteroidSprites, Vec.One * 150, 1.5, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color, true, false, true);
        Voronois.ScatterVoronoi(g, asteroidSprites, Vec.One * 100, 1.5, G.screenSize, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0.5), null, null, color.gain(0.75), true, false, true);
    }
    
    private static List<Spr> crystalSprites = new()
    {
        Spr.bg_crystal_1,
        Spr.bg_crystal_2,
        Spr.bg_crystal_3,
        Spr.bg_crystal_4,
        Spr.bg_crystal_5,
        Spr.bg_crystal_6,
        Spr.bg_crystal_7,
        Spr.bg_crystal_8
    };
    public static void Crystals(G g, Vec offset, Color color){
        Voronois.ScatterVoronoi(g, crystalSprites, Vec.One * 150, 2, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color, true, false, true);
        Voronois.ScatterVoronoi(g, crystalSprites, Vec.One * 250, 2, G.screenSize, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0.5), null, null, color.gain(0.75), true, false, true);
    }
    
    private static List<Spr> scrapSprites = new()
    {
        Spr.bg_scrap_1,
        Spr.bg_scrap_2,
        Spr.bg_scrap_3,
        Spr.bg_scrap_4,
        Spr.bg_scrap_5,
        Spr.bg_scrap_6,
        Spr.bg_scrap_8
    };
    /// <summary>
    /// The scale multiplies both cell sizes, so scale 2 gives cells of 300 and 200.
    /// </summary>
    public static void ScrapField(G g, Vec offset, Color color, double scale = 1){
        Voronois.ScatterVoronoi(g, scrapSprites, Vec.One * scale * 150, 1.5, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color, true, false, true);
        Voronois.ScatterVoronoi(g, scrapSprites, Vec.One * scale * 100, 1.5, G.screenSize, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0.5), null, null, color.gain(0.75), true, false, true);
    }

    private static List<Spr> jaggedRocks = new()
    {
        Spr.bg_jaggedrocks_1,
        Spr.bg_jaggedrocks_2,
        Spr.bg_jaggedrocks_3,
        Spr.bg_jaggedrocks_4,
        Spr.bg_jaggedrocks_5,
        Spr.bg_jaggedrocks_6,
        Spr.bg_jaggedrocks_7,
    };
    public static void JaggedRocks(G g, Vec offset, Color color, double scale = 1){
        Voronois.ScatterVoronoi(g, jaggedRocks, Vec.One * 150 * scale, 1.5, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color, true, false, true);
        Voronois.ScatterVoronoi(g, jaggedRocks, Vec.One * 100 * scale, 1.5, G.screenSize, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0.5), null, null, color.gain(0.75), true, false, true);
    }

    private static List<Spr> playershipHusks = new()
    {
        Spr.bg_husks_1,
        Spr.bg_husks_2,
        Spr.bg_husks_3,
        Spr.bg_husks_4,
        Spr.bg_husks_5,
        Spr.bg_husks_6,
        Spr.bg_husks_7,
        Spr.bg_husks_8
    };
    public static void PlayerShipHusks(G g, Vec offset, Color color){
        // Husks, then jagged rocks, then larger husks, each over a field twice the screen size.
        Voronois.ScatterVoronoi(g, playershipHusks, Vec.One * 100, 3, G.screenSize * 2, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color, true, false, true);
        Voronois.ScatterVoronoi(g, jaggedRocks, Vec.One * 180, 1.5, G.screenSize * 2, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, color, true, false, true);
        Voronois.ScatterVoronoi(g, playershipHusks, Vec.One * 220, 3, G.screenSize * 2, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0.5), null, null, color.gain(0.75), true, false, true);
    }

    private static List<Spr> ancientGlow = new()
    {
        Spr.effects_glow_512
    };

    public static void DrawWalls(G g, List<Spr> wallSprites, double spriteHeight, Vec offset, double rightWallYOffset = 0)
    {
        // Walls exist only on the combat route, and each side is drawn only when its wall index is
        // set.
        if (g.state.route is Combat c) {
            // The left wall sits 15 + 16*leftWall pixels right of screen center; leftWall 3 gives
            // 63. The y part of the offset is scaled by 1.25.
            if (c.leftWall is int leftWall)
                Voronois.ScatterVoronoi(g, wallSprites, new Vec(1000, spriteHeight), 0, G.screenSize, G.screenSize / 2,  offset * new Vec(1, 1.25) + G.screenSize / new Vec(2,2) + new Vec(+15+(16 * leftWall),0), new Vec(1, 0.5));
            // The right wall uses -16 + 16*rightWall, so rightWall 3 gives 32, and it alone takes
            // the extra rightWallYOffset.
            if (c.rightWall is int rightWall)
                Voronois.ScatterVoronoi(g, wallSprites, new Vec(1000, spriteHeight), 0, G.screenSize, G.screenSize / 2,  offset * new Vec(1, 1.25) + G.screenSize / new Vec(2, 2) + new Vec((-16 + (16 * rightWall)), rightWallYOffset), new Vec(0, 0.5), null, null, null, false, false, false, false, true);
        }
    }

    public static void Star(Vec pos, Color color, double size, double glowIntensity){
        // The circle sprite is chosen by floor(size + 1), so size 2.4 looks up key 3; without a
        // matching entry nothing is drawn, including the glow.
        if(DB.circles.TryGetValue((int)Math.Floor(size + 1),out var circle))
        {        
            // The 128-pixel edge glow is scaled by size/128 and screen-blended under the solid
            // circle.
            Draw.Sprite(Spr.effects_circle_128_edgeGlow, pos.x, pos.y, color:color, originRel:new(0.5,0.5), blend:BlendMode.Screen, scale: Vec.One * size / 128);
            Draw.Sprite(circle, pos.x, pos.y, color: color.gain(1), originRel: new(0.5, 0.5));
        }
    }
    /// <summary>
    /// A plain filled disc of the radius around pos, stretched from the biggest of DB.circles.
    /// </summary>
    public static void Disc(Vec pos, double radius, Color color, BlendState? blend = null){
        // Nothing is drawn for a radius of zero or less, or without a key-64 circle. The scale is
        // radius/32, so radius 16 gives 0.5.
        if(radius > 0 && DB.circles.TryGetValue(64, out var circle))
            Draw.Sprite(circle, pos.x, pos.y, originRel: new(0.5, 0.5), scale: Vec.One * radius / 32, color: color, blend: blend);
    }
    public static void BigGlowingStar(Vec sunPos, Color sunColor){
        // The screen-blended glow at 0.83 gain goes down first, and the solid 512 disc is drawn
        // over it.
        Draw.Sprite(Spr.effects_circle_512_edgeGlow, sunPos.x, sunPos.y, color:sunColor.gain(0.83), originRel:new(0.5,0.5), blend:BlendMode.Screen);
        Draw.Sprite(Spr.effects_circles_circle_512, sunPos.x, sunPos.y, color:sunColor, originRel:new(0.5,0.5));
    }

    public static void Letterbox(double amt = 1.0){
        // Each bar is 100 + 39*amt tall and starts 100 pixels outside the area, so only 39*amt
        // shows: amt 1 covers 0 to 39 at the top and 231 to 270 at the bottom, and amt 0 shows
        // nothing.
        Draw.Rect(-100, -100, 680, 100 + amt*39, color: Colors.black);
        Draw.Rect(-100, 270-39*amt , 680, 100 + amt*39, color: Colors.black);
    }
}
