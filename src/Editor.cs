using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// The debug editor over the game (FeatureFlags.Debug): a panel with the frame's stats and busy
/// time and a button for each screenshot task, drawn with the game's own Draw into a layer of its
/// own that is laid over the finished frame (so screenshots leave it out).
/// </summary>
public class Editor : OnMouseDown
{
	public List<string> stats = new List<string>();

	public double lastFrameBusyTime;

	/// <summary>
	/// The layer DrawEditor draws into, the size of MG's render target.
	/// </summary>
	public RenderTarget2D? imguiTex;

	public LocaleScreenshotTask? localeTask;

	/// <summary>
	/// The locale to go back to once the locale task is done.
	/// </summary>
	public string localeBefore = "en";

	public EnemyScreenshotTask? enemyTask;

	public void IMGUI_Setup(MG mg)
	{
		UpdateImguiTex(mg);
	}

	/// <summary>
	/// Remade when MG remakes its render target, to keep the same size.
	/// </summary>
	public void UpdateImguiTex(MG mg)
	{
		imguiTex?.Dispose();
		imguiTex = (mg.renderTarget == null) ? null : new RenderTarget2D(mg.GraphicsDevice, mg.renderTarget.Width, mg.renderTarget.Height);
	}

	public void DrawEditor(G g, GameTime gameTime, bool isActive)
	{
		double seconds = gameTime.ElapsedGameTime.TotalSeconds;
		stats.Add($"frame {seconds * 1000.0:0.0}ms ({((seconds > 0.0) ? (1.0 / seconds) : 0.0):0} fps)");
		stats.Add($"busy {lastFrameBusyTime:0.00}ms");
		stats.Add($"draws {Draw.mgReportedDrawCalls} sprites {Draw.spritesThisFrame} batches {Draw.spriteBatchGroups}");
		stats.Add($"route {g.CurrentRoute()?.GetType().Name ?? "-"}");
		RunTasks(g);
		MG? mg = g.mg;
		if (mg == null || imguiTex == null)
		{
			return;
		}
		mg.GraphicsDevice.SetRenderTarget(imguiTex);
		mg.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Transparent);
		mg.cameraMatrix = Matrix.CreateScale(mg.PIX_SCALE);
		Draw.StartAutoBatchFrame();
		Draw.Rect(330.0, 16.0, 148.0, 12 + stats.Count * 7 + 44, Colors.black.fadeAlpha(0.75));
		Draw.Text(Loc.T("editor.title", "EDITOR"), 334.0, 19.0, null, Colors.textBold);
		for (int i = 0; i < stats.Count; i++)
		{
			Draw.Text(stats[i], 334.0, 28 + i * 7, null, Colors.textMain);
		}
		double y = 32 + stats.Count * 7;
		Button(g, isActive, 0, new Vec(334.0, y), (localeTask != null) ? Loc.T("editor.localeShotsBusy", "Locale shots: {0}", localeTask.current) : Loc.T("editor.localeShots", "Screenshot every locale"));
		Button(g, isActive, 1, new Vec(334.0, y + 19.0), (enemyTask != null) ? Loc.T("editor.enemyShotsBusy", "Enemy shots: {0}", enemyTask.current?.Name) : Loc.T("editor.enemyShots", "Screenshot every enemy"));
		Draw.EndAutoBatchFrame();
		// Leaving the back buffer dropped the frame drawn there: it is drawn again, the panel over it.
		mg.GraphicsDevice.SetRenderTarget(null);
		mg.sb.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp);
		mg.sb.Draw(mg.renderTarget, mg.GraphicsDevice.Viewport.Bounds, Microsoft.Xna.Framework.Color.White);
		mg.sb.Draw(imguiTex, mg.GraphicsDevice.Viewport.Bounds, Microsoft.Xna.Framework.Color.White);
		mg.sb.End();
	}

	/// <summary>
	/// A button of the panel. The game has handed out this frame's clicks before the editor draws,
	/// so the panel reads its own.
	/// </summary>
	private void Button(G g, bool isActive, int id, Vec v, string text)
	{
		Box box = SharedArt.ButtonText(g, v, new UIKey(UK.editor_button, id), text, null, null, false, this, null, null, null, null, false, false, false, false, null, null, null, null, 0, 140.0);
		if (isActive && Input.GetMouseDown() && box.rect.Contains(Input.mousePos))
		{
			OnMouseDown(g, box);
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key?.v == 0 && localeTask == null)
		{
			localeBefore = g.settings.locale;
			localeTask = new LocaleScreenshotTask
			{
				queue = new Queue<string>(DB.locales)
			};
		}
		if (b.key?.v == 1 && enemyTask == null)
		{
			enemyTask = new EnemyScreenshotTask();
		}
	}

	/// <summary>
	/// A step of each running task per frame: the locale task shoots the frame drawn in the locale
	/// it switched to the frame before.
	/// </summary>
	public void RunTasks(G g)
	{
		if (localeTask != null)
		{
			localeTask.Next(g);
			if (localeTask.IsDone())
			{
				localeTask = null;
				g.queue.Add(new GChangeLocale
				{
					locale = localeBefore
				});
			}
		}
		if (enemyTask != null)
		{
			enemyTask.Update(g);
			if (enemyTask.IsDone())
			{
				enemyTask = null;
			}
		}
	}
}
