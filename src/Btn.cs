/// <summary>
/// Gamepad buttons.
/// </summary>
public enum Btn
{
	A,
	B,
	X,
	Y,
	Start
}
