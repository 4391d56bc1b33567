/*
 * Full-screen route played on entering a zone: a warp animation runs for WARP_DURATION seconds,
 * then the map's name fades in over black and out again within TITLE_DURATION seconds, after which
 * the route closes itself. Render advances warpTimer and then titleTimer by the frame delta, so
 * the two phases run strictly in turn. GetMusic keeps silence until titleTimer reaches SONG_DELAY
 * and then switches to the map's song.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using torberel.text;
using Microsoft.Xna.Framework;

public class ZoneIntro : Route
{
	public static double WARP_DURATION = 4.0;
	public static double TITLE_DURATION = 4.0;
	public static double SONG_DELAY = 1.0;
	public static List<Spr> warpBg = new List<Spr>()
	{
		Spr.bg_zone_warp
	};
	public static List<Spr> starsBlur = new List<Spr>()
	{
		Spr.effects_stars_blur_x
	};
	public static List<Spr> starsNearBlur = new List<Spr>()
	{
		Spr.bg_star_near_blur_x
	};

	public double warpTimer;

	public double titleTimer;

	/// <summary>
	/// Guards the warp sound so it plays once per route instance.
	/// </summary>
	public bool playedWarpSound;

	public override bool GetShowCornerMenu()
	{
		return false;
	}

	public override bool GetShowCockpit()
	{
		return false;
	}

	public override bool GetShowCursor()
	{
		return false;
	}

	public override MusicState? GetMusic(G g)
	{
		// The song starts 1 second into the title phase, 5 seconds after entry with the default
		// durations.
		return (this.titleTimer < SONG_DELAY) ? new MusicState
		{
			scene = Song.Silence,
			combat = 1.0,
			ignoreSeekSpeed = true
		} : new MusicState
		{
			scene = g.state.map.GetSongIdForMap(g.state),
			noTransition = true,
			combat = 1.0,
			ignoreSeekSpeed = true
		};
	}

	public override void Render(G g)
	{
		if (!this.playedWarpSound)
		{
			this.playedWarpSound = true;
			Audio.Play(FSPRO.Event.WarpZone, true);
		}
		if (this.warpTimer < WARP_DURATION)
		{
			this.RenderWarp(g);
			this.warpTimer += g.dt;
			// Returning here keeps titleTimer at zero until the warp finishes.
			return;
		}
		this.titleTimer += g.dt;
		// amt lifts the black overlay over the first title second; text alpha jumps in at
		// titleTimer 1 and fades between 3.5 and 4, e.g. 0.5 at 3.75.
		double amt = Mutil.RemapClamped(0.0f, 1f, 0.0f, 1f, this.titleTimer);
		double textAlpha = Math.Min(Mutil.RemapClamped(1f, 1.00001, 0.0f, 1f, this.titleTimer), Mutil.RemapClamped(3.5f, TITLE_DURATION, 1f, 0.0f, this.titleTimer));
		Vec screen = G.screenSize;
		Draw.Text(MapRoute.MapName(g, g.state.map), screen.x / 2f, screen.y / 2f - 3f, DB.stapler, Colors.white.fadeAlpha(textAlpha), null, null, null, TAlign.Center);
		Draw.Text(Loc.T("zoneIntro.enteringNewZone", "ENTERING NEW ZONE"), screen.x / 2f, screen.y / 2f - 12f, null, new Color("ff85e1").fadeAlpha(textAlpha), null, null, null, TAlign.Center);
		Draw.Rect(-100f, -100f, screen.x + 100f, screen.y + 100f, Colors.black.fadeAlpha(1f - amt));
		// Demo maps leave on the first title frame, so their zone name never becomes visible.
		if (g.state.map is MapDemo && this.warpTimer > WARP_DURATION)
		{
			this.Leave(g);
			return;
		}
		if (this.titleTimer > TITLE_DURATION)
		{
			this.Leave(g);
		}
	}

	public void Leave(G g)
	{
		g.CloseRoute(this);
	}

	public void RenderWarp(G g)
	{
		Draw.Fill(new Color(4278212218U));
		Voronois.ScatterVoronoi(g, ZoneIntro.warpBg, new Vec(1024f, 300f), 0.0f, G.screenSize, G.screenSize / 2f, new Vec(-300f, 0.0f) * g.state.map.age + new Vec(0.0f, 100f), null, null, BlendMode.Screen, new Color(4281532467U));
		Voronois.ScatterVoronoi(g, ZoneIntro.warpBg, new Vec(1024f, 300f), 0.0f, G.screenSize, G.screenSize / 2f, new Vec(-700f, 0.0f) * g.state.map.age, null, null, BlendMode.Screen, new Color(4278212218U));
		Voronois.ScatterVoronoi(g, ZoneIntro.starsBlur, new Vec(960f, 540f), 0.0f, G.screenSize, G.screenSize / 2f, new Vec(-480f, 0.0f) * g.state.map.age, null, null, BlendMode.Screen);
		Voronois.ScatterVoronoi(g, ZoneIntro.starsNearBlur, Vec.One * 200f, 1.5f, G.screenSize, G.screenSize / 2f, new Vec(-1400f, 0.0f) * g.state.map.age, null, null, BlendMode.Screen, new Color(4278212218U).gain(2.0));
		// warpTimer stays below WARP_DURATION here, so progress runs from 0 toward 1.
		double progress = this.warpTimer / WARP_DURATION % 1.0;
		// Ship x: progress 0 gives about -0.5 screen width + 50, off-screen left; 0.5 gives about
		// mid-screen; near 1 it passes far right.
		double x = (0.5 + Math.Pow(-1.0 + 2.0 * progress * 1.1, 5.0)) * G.screenSize.x - 100.0 * progress + 50.0;
		// Glow height stays 0 until progress 0.95, then grows to 200.
		double glowScaleY = Mutil.RemapClamped(0.95, 1.0, 0.0, 1.0, progress) * 200.0;
		Draw.Sprite(Spr.bg_ship_warp, x, G.screenSize.y / 2f, false, false, 0.0f, null, new Vec(1.0f, 0.5f), null, null, null, BlendMode.Screen);
		BGComponents.RegularGlowMono(g, new Vec(-1400.0, 0.0) * g.state.map.age, g.state.map.GetVanillaGlowColor());
		g.state.shake = 1.0;
		Draw.Sprite(Spr.bg_warp_glow, G.screenSize.x / 2f, G.screenSize.y / 2f, false, false, 0.0f, null, new Vec(0.5f, 0.5f), new Vec(500.0, glowScaleY), null, null, BlendMode.Screen, SamplerState.LinearClamp);
	}
}
