/// <summary>
/// A short visual effect in a fight, drawn at a place relative to the camera; age counts the
/// seconds since it began.
/// </summary>
public class FX
{
	public double age;

	public virtual void Render(G g, Vec v)
	{
	}

	public virtual void Update(G g)
	{
		age += g.dt;
	}

	/// <summary>
	/// Over once drawn past its one-second life.
	/// </summary>
	public virtual bool IsDone() => age > 1.0;
}
