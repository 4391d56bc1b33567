/// <summary>
/// How hard a fight is: a zone's normal enemies, its elites, or its boss.
/// </summary>
public enum BattleType
{
	Normal,
	Elite,
	Boss
}
