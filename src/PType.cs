/// <summary>
/// What a ship part is: its role in a fight and its glossary entry ("part.{type}").
/// </summary>
public enum PType
{
	empty,
	cannon,
	missiles,
	cockpit,
	wing,
	comms,
	special
}
