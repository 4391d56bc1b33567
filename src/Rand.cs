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
		uint next = seed;
		next ^= next << 13;
		next ^= next >> 17;
		next ^= next << 5;
		seed = (next == 0) ? 2463534242u : next;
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
