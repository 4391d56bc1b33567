/// <summary>
/// A seeded random source that saves with the run: its whole state is the seed, stepped by each
/// draw (an xorshift), so a reloaded run draws the same numbers.
/// </summary>
public class Rand
{
	public uint seed;

	public Rand()
		: this((uint)Environment.TickCount)
	{
	}

	public Rand(uint seed)
	{
		this.seed = (seed == 0) ? 2463534242u : seed;
	}

	public uint NextUint()
	{
		uint num = seed;
		num ^= num << 13;
		num ^= num >> 17;
		num ^= num << 5;
		seed = (num == 0) ? 2463534242u : num;
		return seed;
	}

	/// <summary>
	/// From 0 up to, not including, 1.
	/// </summary>
	public double Next() => NextUint() / 4294967296.0;

	public int NextInt() => (int)(NextUint() & int.MaxValue);

	/// <summary>
	/// A new source seeded from this one, so later draws here don't shift the offshoot's.
	/// </summary>
	public Rand Offshoot() => new Rand(NextUint());
}
