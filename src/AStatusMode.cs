/// <summary>
/// How AStatus changes a status: add the amount, set it, or multiply it.
/// </summary>
public enum AStatusMode
{
	Add,
	Set,
	Mult
}
