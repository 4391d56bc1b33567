/*
 * Gives draw calls named blend states: the framework's alpha and additive states, and a screen
 * mode built from its own blend factors.
 */
using Microsoft.Xna.Framework.Graphics;

public static class BlendMode
{
	public static BlendState Normal = BlendState.AlphaBlend;

	/// <summary>
	/// Sums source and destination, so overlapping draws can clip at white.
	/// </summary>
	public static BlendState Add = BlendState.Additive;

	/// <summary>
	/// 1 - (1 - src)(1 - dst): lightens without overshooting white.
	/// </summary>
	public static BlendState Screen = new BlendState
	{
		ColorSourceBlend = Blend.One,
		ColorDestinationBlend = Blend.InverseSourceColor,
		AlphaSourceBlend = Blend.One,
		AlphaDestinationBlend = Blend.InverseSourceAlpha
	};
}
