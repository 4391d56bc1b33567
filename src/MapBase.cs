using System.Reflection;

/// <summary>
/// A zone: its map of nodes in rows, from the first row to the boss at the end, and its colours
/// and song. Each zone's fights draw from the enemies whose AIMeta.homeZone names it.
/// </summary>
public class MapBase
{
	public const int ROWS = 7;

	/// <summary>
	/// Seconds since the zone was entered; the backgrounds drift with it.
	/// </summary>
	public double age;

	public List<MapNode> nodes = new List<MapNode>();

	/// <summary>
	/// The node the ship is at; null before the first travel of the zone.
	/// </summary>
	public int? currentNode;

	public virtual Color GetPrimaryColor() => new Color("1c2b5a");

	public virtual Color GetVanillaGlowColor() => new Color("3a6cd6");

	public virtual Song GetSongIdForMap(State s) => Song.Map;

	/// <summary>
	/// The zone after this one's boss; null when the run goes on some other way.
	/// </summary>
	public virtual MapBase? GetNextZone() => null;

	/// <summary>
	/// The zone whose enemies this map's fights use (AIMeta.homeZone).
	/// </summary>
	public virtual Type GetEnemyZone() => GetType();

	/// <summary>
	/// The story node of an event met on this zone's map (a ".name" is looked up).
	/// </summary>
	public virtual string? GetEventNode(State s) => DB.story.Query(s, NodeType.@event);

	/// <summary>
	/// The story node shown once the boss is beaten when no zone follows (a ".name" is looked
	/// up); null for none.
	/// </summary>
	public virtual string? GetEndingNode() => null;

	public static MapBase FirstZone() => FeatureFlags.Demo.HasValue ? new MapDemo() : new MapFirst();

	/// <summary>
	/// Lays out the zone: ROWS rows of two or three nodes, each linked to one or two nodes of the
	/// next row, then the boss alone at the end. The first row is plain fights; later rows mix
	/// fights, events and (from the fourth row) elites.
	/// </summary>
	public virtual void Populate(State s, Rand rng)
	{
		nodes.Clear();
		currentNode = null;
		age = 0.0;
		List<AI> normals = GetEnemies(s, BattleType.Normal);
		List<AI> elites = GetEnemies(s, BattleType.Elite);
		List<AI> bosses = GetBosses(s);
		if (elites.Count == 0)
		{
			elites = normals;
		}
		if (bosses.Count == 0)
		{
			bosses = elites;
		}
		List<List<int>> rows = new List<List<int>>();
		for (int r = 0; r <= ROWS; r++)
		{
			int count = (r == ROWS) ? 1 : (2 + rng.NextInt() % 2);
			List<int> row = new List<int>();
			for (int i = 0; i < count; i++)
			{
				MapNode node = new MapNode
				{
					row = r,
					col = i
				};
				double roll = rng.Next();
				if (r == ROWS)
				{
					node.battleType = BattleType.Boss;
					node.ai = Pick(bosses, rng);
				}
				else if (r == 0 || roll < 0.5)
				{
					node.battleType = BattleType.Normal;
					node.ai = Pick(normals, rng);
				}
				else if (r >= 3 && roll < 0.65)
				{
					node.battleType = BattleType.Elite;
					node.ai = Pick(elites, rng);
				}
				row.Add(nodes.Count);
				nodes.Add(node);
			}
			rows.Add(row);
		}
		for (int r = 0; r < ROWS; r++)
		{
			List<int> from = rows[r];
			List<int> to = rows[r + 1];
			for (int i = 0; i < from.Count; i++)
			{
				int j = (from.Count == 1) ? 0 : (int)Math.Round((double)i * (to.Count - 1) / (from.Count - 1));
				nodes[from[i]].next.Add(to[j]);
				if (j + 1 < to.Count && rng.Next() < 0.4)
				{
					nodes[from[i]].next.Add(to[j + 1]);
				}
			}
			for (int j = 0; j < to.Count; j++)
			{
				if (!from.Any((int f) => nodes[f].next.Contains(to[j])))
				{
					int i = (to.Count == 1) ? 0 : (int)Math.Round((double)j * (from.Count - 1) / (to.Count - 1));
					nodes[from[i]].next.Add(to[j]);
				}
			}
		}
		if (this is MapFirst && s.storyVars.runCount == 1)
		{
			nodes[0].ai = new Cobalt.Core.LightFighterFirstEnemyEver();
		}
	}

	private static AI? Pick(List<AI> pool, Rand rng)
	{
		if (pool.Count == 0)
		{
			return null;
		}
		return Mutil.DeepCopy(pool[rng.NextInt() % pool.Count]);
	}

	/// <summary>
	/// The nodes the ship may travel to now.
	/// </summary>
	public List<int> GetReachableNodes()
	{
		if (currentNode is int i)
		{
			return nodes[i].next.ToList();
		}
		return (from n in Enumerable.Range(0, nodes.Count)
			where nodes[n].row == 0
			select n).ToList();
	}

	public BattleType GetCurrentBattleType()
	{
		if (currentNode is int i)
		{
			return nodes[i].battleType;
		}
		return BattleType.Normal;
	}

	/// <summary>
	/// Whether the zone's boss has been met: the ship stands on the last row.
	/// </summary>
	public bool IsAtBoss() => currentNode is int i && nodes[i].next.Count == 0;

	public virtual List<AI> GetBosses(State s) => GetEnemies(s, BattleType.Boss);

	/// <summary>
	/// The zone's enemies of one kind, one of each, in name order.
	/// </summary>
	public List<AI> GetEnemies(State s, BattleType battleType)
	{
		return (from ai in EnemiesOfZone(GetEnemyZone())
			where GetBattleType(s, ai) == battleType
			select ai).ToList();
	}

	/// <summary>
	/// Every enemy whose AIMeta.homeZone is the zone, leaving out those kept from screenshots
	/// (special fights) and the very first enemy (it starts only the first run).
	/// </summary>
	public static List<AI> EnemiesOfZone(Type zone)
	{
		return (from t in typeof(AI).Assembly.GetTypes()
			where t.IsSubclassOf(typeof(AI)) && !t.IsAbstract && t != typeof(Cobalt.Core.LightFighterFirstEnemyEver)
			let meta = t.GetCustomAttribute<AIMeta>()
			where meta != null && meta.homeZone == zone && !meta.omitFromScreenshots
			orderby t.Name
			select (AI)Activator.CreateInstance(t)!).ToList();
	}

	/// <summary>
	/// An enemy's kind, by its song: the boss songs make a boss, the elite song an elite.
	/// </summary>
	public static BattleType GetBattleType(State s, AI ai)
	{
		Song? song = ai.GetSong(s);
		if (song == Song.Boss || song == Song.SelfDefense || song == Song.Polytrope)
		{
			return BattleType.Boss;
		}
		if (song == Song.Elite)
		{
			return BattleType.Elite;
		}
		return BattleType.Normal;
	}
}
