/// <summary>
/// The run and the progress that outlives it: saved as the savegame.
/// </summary>
public class State
{
	public const string FILE = "Savegame.json.gz";

	/// <summary>
	/// The run's current place; null when no run is in progress.
	/// </summary>
	public Route? route;

	public double time;

	public double shake;

	public void Update(G g)
	{
		time += g.dt;
		shake = Math.Max(0.0, shake - g.dt * 10.0);
	}

	public void CloseRoute(G g, Route r)
	{
		route = null;
	}

	public bool IsRunInProgress() => route != null;

	public void Save()
	{
		Storage.Save(this, FILE);
	}

	public static State? Load() => Storage.Exists(FILE) ? Storage.LoadOrNew<State>(FILE) : null;
}
