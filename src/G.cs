using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The game's frame: the run's state, the screen shown, the UI boxes laid out this frame, input
/// and tooltips. MG creates one and calls Render every frame; without a window (mg null) the
/// frame runs with nothing drawn.
/// </summary>
public class G : OnMouseDown
{
	public static Vec screenSize = new Vec(480.0, 270.0);

	public MG? mg;

	public Settings settings = new Settings();

	public State state = new State();

	/// <summary>
	/// A screen out of the run (the main menu and what it opens), shown instead of the run's
	/// route while set.
	/// </summary>
	public Route? metaRoute;

	public Editor? e;

	/// <summary>
	/// Changes to make between frames, when nothing is being drawn.
	/// </summary>
	public List<GChangeLocale> queue = new List<GChangeLocale>();

	public double dt;

	public double time;

	public Tooltips tooltips = new Tooltips();

	public Tutorial tutorial = new Tutorial();

	public List<Box> boxes = new List<Box>();

	public List<Box> boxStack = new List<Box>();

	private Box? hoverLast;

	public void BetweenFramesQueue()
	{
		List<GChangeLocale> pending = queue.ToList();
		queue.Clear();
		foreach (GChangeLocale change in pending)
		{
			change.Run(this);
		}
	}

	/// <summary>
	/// The run's route when the state was last saved: a new route saves the state again.
	/// </summary>
	private Route? savedRoute;

	/// <summary>
	/// The savegame, or a fresh one. Debug mode shows the run at once, so it starts one when the
	/// save holds none (the first ship, the first three unlocked characters).
	/// </summary>
	public void LoadSavegameOnStartup()
	{
		state = State.Load() ?? new State();
		if (FeatureFlags.Debug && !state.IsRunInProgress())
		{
			state.StartRun(StarterShip.ships.Keys.First(), state.storyVars.GetUnlockedChars().Take(NewRunOptions.CREW_SIZE).ToList(), 0, (uint)Mutil.NextRandInt());
		}
		savedRoute = state.route;
	}

	public Route? CurrentRoute() => metaRoute ?? state.route;

	public void Render(double dt)
	{
		this.dt = dt;
		time += dt;
		BeginFrame();
		Input.Update(WindowScale());
		boxes.Clear();
		boxStack.Clear();
		Push(null, new Rect(0.0, 0.0, screenSize.x, screenSize.y));
		Route? route = CurrentRoute();
		if (metaRoute == null)
		{
			state.Update(this);
		}
		route?.Render(this);
		if (metaRoute == null && state.flash.a > 0.0)
		{
			Draw.Fill(state.flash, BlendMode.Add);
		}
		// During a run, the hull and the artifacts show over every place that shows the cockpit.
		if (metaRoute == null && route != null && route.GetShowCockpit())
		{
			ArtifactRow.Render(this);
			Draw.Text(Loc.T("cockpit.hull", "HULL {0}/{1}", state.ship.hull, state.ship.hullMax), screenSize.x - 18.0 * state.EnumerateAllArtifacts().Count - 8.0, 4.0, null, Colors.hull, null, null, null, TAlign.Right);
		}
		if (metaRoute == null && route != null && route.GetShowCornerMenu())
		{
			SharedArt.ButtonText(this, new Vec(2.0, 2.0), UK.corner_menu, Loc.T("cornerMenu", "MENU"), null, null, false, this, width: 30.0);
		}
		Audio.inst?.Update(route?.GetMusic(this));
		tooltips.Render(this);
		if ((route?.GetShowCursor() ?? true) && !Input.currentGpKey.HasValue)
		{
			DrawCursor(Input.mousePos.round());
		}
		Pop();
		InputPhase();
		if (state.route != savedRoute)
		{
			savedRoute = state.route;
			if (state.IsRunInProgress())
			{
				state.Save();
			}
		}
		EndFrame();
	}

	/// <summary>
	/// The corner menu opens the main menu over the run (saved first); its Continue goes back.
	/// </summary>
	public void OnMouseDown(G g, Box b)
	{
		state.Save();
		metaRoute = new MainMenu();
	}

	/// <summary>
	/// The mouse pointer, drawn by the game (the window hides the system's): a small arrow.
	/// </summary>
	private static void DrawCursor(Vec p)
	{
		for (int i = 0; i < 8; i++)
		{
			Draw.Rect(p.x - 1.0, p.y + i - 1.0, i + 2, 1.0, Colors.black);
		}
		for (int i = 1; i < 7; i++)
		{
			Draw.Rect(p.x, p.y + i - 1.0, i, 1.0, Colors.white);
		}
	}

	/// <summary>
	/// The share of the load queue done, as a bar.
	/// </summary>
	public void DrawLoadScreen(double percentDone)
	{
		BeginFrame();
		Draw.Fill(Colors.menuBg);
		Draw.Rect(140.0, 130.0, 200.0, 8.0, Colors.healthBarBbg);
		Draw.Rect(140.0, 130.0, 200.0 * Math.Clamp(percentDone, 0.0, 1.0), 8.0, Colors.healthBarShield);
		Draw.Text(Loc.T("loading", "LOADING"), 240.0, 118.0, null, Colors.textMain, null, null, null, TAlign.Center);
		EndFrame();
	}

	private Vec WindowScale()
	{
		if (mg == null)
		{
			return Vec.One;
		}
		PresentationParameters presentationParameters = mg.GraphicsDevice.PresentationParameters;
		return new Vec(presentationParameters.BackBufferWidth / screenSize.x, presentationParameters.BackBufferHeight / screenSize.y);
	}

	private void BeginFrame()
	{
		if (mg != null)
		{
			mg.GraphicsDevice.SetRenderTarget(mg.renderTarget);
			mg.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);
			Vec shakeOffset = (state.shake > 0.0 && !settings.reduceMotion) ? (Mutil.RandVel() * state.shake).round() : Vec.Zero;
			mg.cameraMatrix = Matrix.CreateTranslation((float)shakeOffset.x, (float)shakeOffset.y, 0f) * Matrix.CreateScale(mg.PIX_SCALE);
		}
		Draw.StartAutoBatchFrame();
	}

	private void EndFrame()
	{
		Draw.EndAutoBatchFrame();
		if (mg != null)
		{
			mg.GraphicsDevice.SetRenderTarget(null);
			mg.sb.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp);
			mg.sb.Draw(mg.renderTarget, mg.GraphicsDevice.Viewport.Bounds, Microsoft.Xna.Framework.Color.White);
			mg.sb.End();
		}
	}

	/// <summary>
	/// Opens a UI box inside the box on top of the stack; rect is relative to that box. The box
	/// is hovered if it was the one under the mouse last frame.
	/// </summary>
	public Box Push(UIKey? key = null, Rect? rect = null, Rect? rectForReticle = null, bool autoFocus = false, bool noHoverSound = false, bool gamepadUntargetable = false, ReticleMode reticleMode = ReticleMode.Quad, OnMouseDown? onMouseDown = null, OnMouseDownRight? onMouseDownRight = null, OnInputPhase? onInputPhase = null, OnAfterUI? onAfterUI = null, int depth = 0, UIKey? rightHint = null, UIKey? leftHint = null, UIKey? upHint = null, UIKey? downHint = null, bool noInput = false)
	{
		Vec parentPos = (boxStack.Count > 0) ? boxStack[^1].rect.xy : Vec.Zero;
		Box box = new Box
		{
			key = key,
			rect = (rect ?? new Rect(0.0, 0.0, 0.0, 0.0)) + parentPos,
			rectForReticle = rectForReticle + parentPos,
			autoFocus = autoFocus,
			noHoverSound = noHoverSound,
			gamepadUntargetable = gamepadUntargetable,
			reticleMode = reticleMode,
			onMouseDown = onMouseDown,
			onMouseDownRight = onMouseDownRight,
			onInputPhase = onInputPhase,
			onAfterUI = onAfterUI,
			depth = depth + ((boxStack.Count > 0) ? boxStack[^1].depth : 0),
			rightHint = rightHint,
			leftHint = leftHint,
			upHint = upHint,
			downHint = downHint,
			noInput = noInput
		};
		box._isHover = hoverLast != null && SameBox(hoverLast, box);
		boxes.Add(box);
		boxStack.Add(box);
		return box;
	}

	public void Pop()
	{
		boxStack.RemoveAt(boxStack.Count - 1);
	}

	private static bool SameBox(Box a, Box b) => a.key.HasValue ? (a.key == b.key) : (!b.key.HasValue && a.rect.Equals(b.rect));

	/// <summary>
	/// After the frame's boxes are laid out: finds the box under the mouse (deepest, then last
	/// drawn), or from the first gamepad input until the mouse moves the focused box of the top
	/// layer, moved by the D-pad or left stick to the box hinted that way, else the nearest one that
	/// way, and marked by a reticle; hands it the click (or A), then runs each box's input phase.
	/// </summary>
	private void InputPhase()
	{
		Box? last = hoverLast;
		if (Input.mouse != Input.mouseLast)
		{
			Input.currentGpKey = null;
		}
		int top = boxes.Where((Box b) => b.IsFocusable()).Select((Box b) => b.depth).DefaultIfEmpty().Max();
		List<Box> targets = boxes.Where((Box b) => b.IsFocusable() && !b.gamepadUntargetable && b.key.HasValue && b.depth == top).ToList();
		Box? focus = (Input.currentGpKey.HasValue || Enum.GetValues<Buttons>().Any(Input.GetGpDown)) ? (targets.LastOrDefault((Box b) => b.key == Input.currentGpKey) ?? targets.FirstOrDefault((Box b) => b.autoFocus) ?? targets.FirstOrDefault()) : null;
		bool press = Input.GetMouseDown();
		if (focus != null && focus.key == Input.currentGpKey)
		{
			press = Input.GetGpDown(Btn.A);
			(Buttons, Buttons, UIKey?, Vec)[] ways =
			{
				(Buttons.DPadRight, Buttons.LeftThumbstickRight, focus.rightHint, new Vec(1.0, 0.0)),
				(Buttons.DPadLeft, Buttons.LeftThumbstickLeft, focus.leftHint, new Vec(-1.0, 0.0)),
				(Buttons.DPadUp, Buttons.LeftThumbstickUp, focus.upHint, new Vec(0.0, -1.0)),
				(Buttons.DPadDown, Buttons.LeftThumbstickDown, focus.downHint, new Vec(0.0, 1.0))
			};
			foreach ((Buttons dpad, Buttons stick, UIKey? hint, Vec dir) in ways)
			{
				if (Input.GetGpDown(dpad) || Input.GetGpDown(stick))
				{
					Vec from = focus.rect.Center();
					// Nearest by the distance that way plus twice the distance across.
					focus = targets.LastOrDefault((Box b) => b.key == hint)
						?? targets.Select((Box b) => (b, d: b.rect.Center() - from))
							.Where(t => t.d.x * dir.x + t.d.y * dir.y > 0.0)
							.OrderBy(t => t.d.x * dir.x + t.d.y * dir.y + 2.0 * Math.Abs(t.d.x * dir.y - t.d.y * dir.x))
							.Select(t => t.b).FirstOrDefault()
						?? focus;
				}
			}
		}
		Input.currentGpKey = focus?.key ?? Input.currentGpKey;
		hoverLast = Input.currentGpKey.HasValue ? focus : boxes.Where((Box b) => b.IsFocusable() && b.rect.Contains(Input.mousePos)).OrderBy((Box b) => b.depth).LastOrDefault();
		if (hoverLast != null && (last == null || !SameBox(last, hoverLast)) && (Input.currentGpKey.HasValue ? hoverLast.HasGamepadHoverSound() : hoverLast.HasMouseHoverSound()))
		{
			Audio.Play(FSPRO.Event.Hover);
		}
		if (focus != null && focus.reticleMode != ReticleMode.None)
		{
			// Four corners, two pixels outside the box.
			Rect r = focus.rectForReticle ?? focus.rect;
			for (int i = 0; i < 4; i++)
			{
				Vec p = r.xy + new Vec(i % 2 * (r.w + 3.0) - 2.0, i / 2 * (r.h + 3.0) - 2.0);
				Draw.Rect(p.x - i % 2 * 3, p.y, 4.0, 1.0, Colors.textBold);
				Draw.Rect(p.x, p.y - i / 2 * 3, 1.0, 4.0, Colors.textBold);
			}
		}
		if (hoverLast != null)
		{
			if (press)
			{
				hoverLast.onMouseDown?.OnMouseDown(this, hoverLast);
			}
			if (Input.GetMouseDownRight())
			{
				hoverLast.onMouseDownRight?.OnMouseDownRight(this, hoverLast);
			}
		}
		foreach (Box box in boxes.ToList())
		{
			box.onInputPhase?.OnInputPhase(this, box);
			box.onAfterUI?.OnAfterUI(this, box);
		}
	}

	/// <summary>
	/// Closes a screen: the menu screen it is, or the one the main menu shows, or the one over a fight or a dialogue, or the run's route
	/// (the run then goes on at its map).
	/// </summary>
	public void CloseRoute(Route r)
	{
		if (metaRoute == r)
		{
			metaRoute = null;
		}
		else if (metaRoute is MainMenu mainMenu && mainMenu.subRoute == r)
		{
			mainMenu.subRoute = null;
		}
		else if (state.route is Combat combat && combat.routeOverride == r)
		{
			combat.routeOverride = null;
		}
		else if (state.GetDialogue() is Dialogue dialogue && dialogue.subRoute == r)
		{
			dialogue.subRoute = null;
		}
		else if (state.route == r)
		{
			state.CloseRoute(this, r);
		}
	}
}
