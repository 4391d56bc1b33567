using Microsoft.Xna.Framework;

/// <summary>
/// Whether the window really has focus, where a platform reports Game.IsActive wrongly; null where
/// IsActive can be trusted.
/// </summary>
public static class FocusFix
{
	public static bool? IsActiveFix(Game game) => null;
}
