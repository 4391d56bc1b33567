/// <summary>
/// How a part reacts to stuns and hits: stunnable parts can be stunned, unstunnable ones never,
/// breakable ones break on any hit.
/// </summary>
public enum PStunMod
{
	none,
	stunnable,
	unstunnable,
	breakable
}
