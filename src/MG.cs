/*
 * Runs the MonoGame loop. Initialize creates G, loads settings and builds a queue of named loading
 * steps. Each Draw then runs one step and draws a progress screen, which spreads loading over many
 * frames. Once the queue drains and is set to null, Draw renders the game through G into a
 * fixed-resolution render target. UpdateRenderPipelineIfNeeded recomputes that target's scale
 * every frame from the display mode. TakeScreenshot reads pixels back from the same target, and
 * the static inst holds the most recently constructed instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public class MG : Game
{
	public GraphicsDeviceManager graphics;

	public SpriteBatch sb;

	public Matrix cameraMatrix;

	public RenderTarget2D renderTarget;

	public RenderTarget2D upscaleRenderTarget;

	public static MG inst;

	/// <summary>
	/// Integer upscale factor for the logical PIX_W by PIX_H canvas. UpdateRenderPipelineIfNeeded
	/// overwrites it every frame, and TakeScreenshot uses it to map logical rectangles to target
	/// pixels.
	/// </summary>
	public int PIX_SCALE = 4;

	public int PIX_W = 480;

	public int PIX_H = 270;

	private G g;

	public Queue<(string, Action)> loadingQueue;

	/// <summary>
	/// The total step count is stored as a double so the progress ratio in DrawLoadingScreen is a
	/// floating-point division.
	/// </summary>
	public double loadingQueueCount;

	public double loadingStartedAt;

	public bool IsActiveFix => FocusFix.IsActiveFix(this) ?? IsActive;

	public MG()
	{
		inst = this;
		graphics = new GraphicsDeviceManager(this);
		base.Content.RootDirectory = "Content";
	}

	protected override void Initialize()
	{
		base.Initialize();
		// A zero sleep keeps the loop running at full rate while the window is inactive.
		base.InactiveSleepTime = new TimeSpan(0L);
		bool isMac = false;
		if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
		{
			isMac = true;
		}
		// The fixed time step is used only on macOS. Elsewhere frames are variable-step, and Draw
		// clamps the elapsed time itself.
		base.IsFixedTimeStep = isMac;
		graphics.HardwareModeSwitch = false;
		graphics.ApplyChanges();
		sb = new SpriteBatch(base.GraphicsDevice);
		g = new G
		{
			mg = this
		};
		g.settings = Settings.LoadOrNew();
		loadingQueue = MakeLoadingQueue();
		loadingQueueCount = loadingQueue.Count;
		loadingStartedAt = Mutil.NowMs();
	}

	public Queue<(string, Action)> MakeLoadingQueue()
	{
		// DB's init steps run first and the steps added below run after them, ending with a
		// garbage collection.
		Queue<(string, Action)> queue = DB.MakeInitQueue(!FeatureFlags.Debug);
		queue.Enqueue(("loading fmod", delegate
		{
			Audio.inst = new Audio();
		}));
		queue.Enqueue(("load savegame, settings", delegate
		{
			g.LoadSavegameOnStartup();
			g.settings.Save();
			g.state?.Save();
			DB.SetLocale(g.settings.locale, g.settings.highResFont);
			if (!FeatureFlags.Debug)
			{
				g.metaRoute = new MainMenu
				{
					subRoute = new Splash()
				};
			}
			if (FeatureFlags.Debug)
			{
				g.e = new Editor();
				g.e.IMGUI_Setup(this);
			}
		}));
		queue.Enqueue(("gc", delegate
		{
			GC.Collect();
		}));
		return queue;
	}

	public void UpdateRenderPipelineIfNeeded()
	{
		bool fullscreen = FeatureFlags.NX || (g.settings?.fullscreen ?? false);
		DisplayMode currentDisplayMode = base.GraphicsDevice.Adapter.CurrentDisplayMode;
		int margin = (fullscreen ? 0 : 100);
		// Takes the largest whole scale that fits the display minus the margin. For a 1920x1080
		// display in windowed mode, 1820/480 = 3 and 980/270 = 3, so the scale is 3. The floor
		// below then raises the render target's scale to 4, while the window stays at 3x
		// (1440x810).
		int renderScale = Math.Min((currentDisplayMode.Width - margin) / PIX_W, (currentDisplayMode.Height - margin) / PIX_H);
		int windowScale = renderScale;
		int minScale = 4;
		if (renderScale < minScale)
		{
			renderScale = minScale;
		}
		PIX_SCALE = renderScale;
		int backBufferWidth = ((!fullscreen) ? (PIX_W * windowScale) : currentDisplayMode.Width);
		int backBufferHeight = ((!fullscreen) ? (PIX_H * windowScale) : currentDisplayMode.Height);
		int targetWidth = PIX_SCALE * PIX_W;
		int targetHeight = PIX_SCALE * PIX_H;
		// Rebuilds only when the back buffer size, target size or fullscreen state has changed, so
		// an ordinary frame costs only these comparisons.
		if (backBufferWidth != graphics.PreferredBackBufferWidth || backBufferHeight != graphics.PreferredBackBufferHeight || renderTarget == null || renderTarget.Width != targetWidth || renderTarget.Height != targetHeight || graphics.IsFullScreen != fullscreen)
		{
			graphics.PreferredBackBufferWidth = (fullscreen ? currentDisplayMode.Width : (PIX_W * windowScale));
			graphics.PreferredBackBufferHeight = (fullscreen ? currentDisplayMode.Height : (PIX_H * windowScale));
			upscaleRenderTarget?.Dispose();
			upscaleRenderTarget = null;
			renderTarget?.Dispose();
			renderTarget = new RenderTarget2D(base.GraphicsDevice, PIX_SCALE * PIX_W, PIX_SCALE * PIX_H);
			g.e?.UpdateImguiTex(this);
			if (graphics.IsFullScreen != fullscreen)
			{
				graphics.ToggleFullScreen();
			}
			graphics.ApplyChanges();
			Log.Line($"Updated gfx pipeline: rt {renderTarget.Width}x{renderTarget.Height}, upscale {upscaleRenderTarget?.Width}x{upscaleRenderTarget?.Height}, backbuffer {graphics.PreferredBackBufferWidth}x{graphics.PreferredBackBufferHeight}");
		}
	}

	protected override void Draw(GameTime gameTime)
	{
		double frameStartMs = Mutil.NowMs();
		g.BetweenFramesQueue();
		UpdateRenderPipelineIfNeeded();
		if (loadingQueue != null)
		{
			DrawLoadingScreen();
		}
		else
		{
			g.e?.stats.Clear();
			double dt = gameTime.ElapsedGameTime.TotalSeconds;
			// Clamps a long stall to one second, so a single frame never advances the game by
			// more.
			if (dt > 1.0)
			{
				dt = 1.0;
			}
			// Reset before Render so the count covers this frame. The device metrics are read
			// right after Render for the same reason.
			global::Draw.spriteBatchGroups = 0;
			g.Render(dt);
			global::Draw.mgReportedDrawCalls = (int)base.GraphicsDevice.Metrics.DrawCount;
			global::Draw.spritesThisFrame = (int)base.GraphicsDevice.Metrics.SpriteCount;
			Editor editor = g.e;
			if (editor != null)
			{
				editor.lastFrameBusyTime = Mutil.NowMs() - frameStartMs;
				editor.DrawEditor(g, gameTime, IsActiveFix);
			}
		}
		base.Draw(gameTime);
	}

	private void DrawLoadingScreen()
	{
		// Runs at most one step per frame, so the load screen is redrawn between steps.
		if (loadingQueue?.Count > 0)
		{
			DB.DoLoadingTaskAndLogIt(loadingQueue.Dequeue());
		}
		else
		{
			Log.Line($"Loading finished in {Mutil.NowMs() - loadingStartedAt:n2}ms");
			// A null queue marks loading as done. From the next frame Draw renders the game, and
			// OnExiting starts saving.
			loadingQueue = null;
		}
		// Example: with 20 steps and 5 left, (20 - 5) / 20 = 0.75. After the queue is set to null
		// the remaining count is 0, so the ratio is 1.
		double percentDone = (loadingQueueCount - (loadingQueue?.Count ?? 0)) / loadingQueueCount;
		g.DrawLoadScreen(percentDone);
	}

	/// <summary>
	/// Quitting by closing the window keeps the run too, as the menu's quit does.
	/// </summary>
	protected override void OnExiting(object sender, ExitingEventArgs args)
	{
		// Nothing is saved while the loading queue still exists, so closing the window during
		// loading writes no state.
		if (loadingQueue == null)
		{
			g.state.Save();
		}
		base.OnExiting(sender, args);
	}

	public void TakeScreenshot(string path, Microsoft.Xna.Framework.Rectangle? rect = null)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using FileStream stream = File.Open(path, FileMode.Create);
		if (rect.HasValue)
		{
			Microsoft.Xna.Framework.Rectangle r = rect.Value;
			// Converts the logical rectangle to render-target pixels. With PIX_SCALE 4, (10, 20,
			// 30, 40) becomes (40, 80, 120, 160).
			r = new Microsoft.Xna.Framework.Rectangle(r.X * PIX_SCALE, r.Y * PIX_SCALE, r.Width * PIX_SCALE, r.Height * PIX_SCALE);
			using Texture2D texture2D = new Texture2D(base.GraphicsDevice, r.Width, r.Height, mipmap: false, renderTarget.Format);
			Microsoft.Xna.Framework.Color[] pixels = new Microsoft.Xna.Framework.Color[r.Width * r.Height];
			// Copies only the region into a new texture so that the PNG contains just that area.
			renderTarget.GetData(0, r, pixels, 0, pixels.Length);
			texture2D.SetData(pixels);
			texture2D.SaveAsPng(stream, texture2D.Width, texture2D.Height);
		}
		else
		{
			renderTarget.SaveAsPng(stream, renderTarget.Width, renderTarget.Height);
		}
		stream.Flush();
	}
}
