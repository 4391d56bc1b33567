using System.Reflection;

/// <summary>
/// The editor's enemy screenshot pass: a fight against each enemy not marked
/// AIMeta.omitFromScreenshots, in name order, shot once its intro has played, into a desktop folder
/// named by start time.
/// </summary>
public class EnemyScreenshotTask
{
	/// <summary>
	/// Seconds each fight plays before its screenshot.
	/// </summary>
	public const double SHOT_DELAY = 3.0;

	public string name = DateTime.Now.ToFileTime().ToString();

	public Queue<Type> queue = new Queue<Type>(Enemies());

	public Type? current;

	public double timer;

	public State? stateBefore;

	public static List<Type> Enemies() => (from t in typeof(AI).Assembly.GetTypes()
		where t.IsSubclassOf(typeof(AI)) && !t.IsAbstract && !(t.GetCustomAttribute<AIMeta>()?.omitFromScreenshots ?? false)
		orderby t.Name
		select t).ToList();

	public void Update(G g)
	{
		stateBefore ??= Mutil.DeepCopy(g.state);
		timer -= g.dt;
		if (timer > 0.0)
		{
			return;
		}
		if (current != null)
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "enemies_" + name, current.Name + ".png");
			g.mg?.TakeScreenshot(path);
		}
		if (queue.Count > 0)
		{
			current = queue.Dequeue();
			AI ai = (AI)Activator.CreateInstance(current)!;
			// Each fight starts from the run as it was, so no fight's outcome leaks into the next.
			g.state = Mutil.DeepCopy(stateBefore!);
			g.state.ChangeRoute(() => Combat.Make(g.state, ai));
			timer = SHOT_DELAY;
		}
		else
		{
			current = null;
			g.state = stateBefore;
		}
	}

	public bool IsDone() => queue.Count == 0 && current == null;
}
