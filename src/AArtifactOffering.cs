/// <summary>
/// Offers artifacts to pick one from: after an elite or boss fight, and from events. They come
/// from the pools asked for (Common by default) and leave out what the player already has.
/// </summary>
public class AArtifactOffering : CardAction
{
	public int amount = 3;

	public bool canSkip = true;

	public List<ArtifactPool>? limitPools;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		return new ArtifactReward
		{
			artifacts = GetOffering(s, amount, limitPools ?? [ArtifactPool.Common]),
			canSkip = canSkip
		};
	}

	public static List<Type> AllArtifactTypes() => (from t in typeof(Artifact).Assembly.GetTypes()
		where t.IsSubclassOf(typeof(Artifact)) && !t.IsAbstract
		orderby t.Name
		select t).ToList();

	public static List<Artifact> GetOffering(State s, int count, List<ArtifactPool> pools)
	{
		HashSet<string> owned = s.EnumerateAllArtifacts().Select((Artifact a) => a.Key()).ToHashSet();
		List<Artifact> pool = (from t in AllArtifactTypes()
			select (Artifact)Activator.CreateInstance(t)! into a
			where !owned.Contains(a.Key()) && a.GetMeta().pools.Any(pools.Contains)
			select a).ToList();
		return pool.Shuffle(s.rngCardOfferings).Take(count).ToList();
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.artifactOffering", amount)];
}
