/*
 * Reads the keyboard, mouse and gamepad once per frame in Update, keeping the previous frame's
 * states so the Get…Down methods fire only on the frame a key, button or click starts. Tests can
 * inject keys, pad buttons or one left click, and each lasts for one Update only.
 */
using Microsoft.Xna.Framework.Input;

/// <summary>
/// This frame's keyboard, mouse and gamepad, read once at the frame's start. The mouse is in game
/// pixels.
/// </summary>
public static class Input
{
	public static KeyboardState keys;

	public static KeyboardState keysLast;

	public static MouseState mouse;

	public static MouseState mouseLast;

	public static GamePadState pad;

	public static GamePadState padLast;

	public static Vec mousePos;

	public static double scrollY;

	public static UIKey? currentGpKey;

	/// <summary>
	/// Set by tests and tools to press keys or pad buttons or click where no device is.
	/// </summary>
	public static HashSet<Keys> fakeKeys = new HashSet<Keys>();

	public static HashSet<Buttons> fakeButtons = new HashSet<Buttons>();

	public static Vec? fakeClick;

	public static void Update(Vec windowScale)
	{
		// Current states move to last before the new reads; reading first would make every press
		// look held, and no edge would ever be seen.
		keysLast = keys;
		mouseLast = mouse;
		padLast = pad;
		bool hasGame = MG.inst != null;
		// Fake keys are merged with the real ones and then cleared, so they count for this frame
		// only.
		keys = new KeyboardState((hasGame ? Keyboard.GetState().GetPressedKeys() : []).Concat(fakeKeys).ToArray());
		fakeKeys.Clear();
		mouse = hasGame ? Mouse.GetState() : default;
		// Any fake button replaces the whole pad state, with the sticks and triggers at rest.
		pad = fakeButtons.Count > 0 ? new GamePadState(default, default, 0f, 0f, fakeButtons.ToArray()) : hasGame ? GamePad.GetState(0) : default;
		fakeButtons.Clear();
		scrollY = mouse.ScrollWheelValue - mouseLast.ScrollWheelValue;
		// Converts window pixels to game pixels: at a scale of 2, a mouse X of 380 becomes 190.
		mousePos = new Vec(mouse.X / windowScale.x, mouse.Y / windowScale.y);
		if (fakeClick.HasValue)
		{
			mousePos = fakeClick.Value;
			// Only the left button is pressed, so GetMouseDown fires if last frame's left button
			// was released.
			mouse = new MouseState(0, 0, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
			fakeClick = null;
		}
	}

	public static bool GetKeyDown(Keys k) => keys.IsKeyDown(k) && !keysLast.IsKeyDown(k);

	public static bool GetKeyHeld(Keys k) => keys.IsKeyDown(k);

	public static bool GetMouseDown() => mouse.LeftButton == ButtonState.Pressed && mouseLast.LeftButton == ButtonState.Released;

	public static bool GetMouseDownRight() => mouse.RightButton == ButtonState.Pressed && mouseLast.RightButton == ButtonState.Released;

	private static Buttons ToButtons(Btn b) => b switch
	{
		Btn.A => Buttons.A,
		Btn.B => Buttons.B,
		Btn.X => Buttons.X,
		Btn.Y => Buttons.Y,
		_ => Buttons.Start,
	};

	public static bool GetGpDown(Btn b) => GetGpDown(ToButtons(b));

	public static bool GetGpDown(Buttons b) => pad.IsButtonDown(b) && !padLast.IsButtonDown(b);

	public static void Rumble(double amount)
	{
		// Both motors get the same strength, clamped to 0..1.
		GamePad.SetVibration(0, (float)Math.Clamp(amount, 0.0, 1.0), (float)Math.Clamp(amount, 0.0, 1.0));
	}
}
