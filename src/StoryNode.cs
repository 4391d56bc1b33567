/// <summary>
/// One node of the story data: the lines said, the Events function offering its choices, and the
/// conditions under which a story search may pick it.
/// </summary>
public class StoryNode
{
	public NodeType type;

	public List<Shout> lines = new List<Shout>();

	/// <summary>
	/// The Events function whose choices are offered after the last line.
	/// </summary>
	public string? choiceFunc;

	/// <summary>
	/// StoryCommands functions run once its lines are read.
	/// </summary>
	public List<string>? commands;

	/// <summary>
	/// The background type shown behind the node's dialogue.
	/// </summary>
	public string? bg;

	public bool priority;

	public bool oncePerRun;

	public bool oncePerCombat;

	public HashSet<string>? oncePerRunTags;

	public HashSet<string>? oncePerCombatTags;

	/// <summary>
	/// Names a ".name" lookup finds the node by; a node with them is found only by lookup.
	/// </summary>
	public HashSet<string>? lookup;

	public HashSet<string>? allPresent;

	public HashSet<string>? nonePresent;

	public HashSet<string>? unlockedChars;

	public HashSet<string>? hasArtifacts;

	public HashSet<string>? doesNotHaveArtifacts;

	public HashSet<string>? enemyIntents;

	public HashSet<string>? enemyParts;

	public HashSet<string>? droneTypes;

	public HashSet<string>? friendlyDroneTypes;

	public HashSet<string>? hostileDroneTypes;

	public bool? enemyHasWeakPart;

	public bool? enemyHasBrittlePart;

	public bool? enemyHasArmoredPart;

	public string? specialFight;

	/// <summary>
	/// Whether the node may be picked by the search: its type, lookup, conditions on the run and
	/// fight, and its once-per-run / once-per-combat marks.
	/// </summary>
	public static bool Filter(string key, StoryNode n, State s, StorySearch ctx)
	{
		if (ctx.ty.HasValue && n.type != ctx.ty.Value)
		{
			return false;
		}
		if (ctx.lookup == null ? (n.lookup != null && n.lookup.Count > 0) : (n.lookup == null || !n.lookup.Overlaps(ctx.lookup)))
		{
			return false;
		}
		if (ctx.extraConditions != null && !ctx.extraConditions(n))
		{
			return false;
		}
		if (!HasAll(ctx.charactersConsideredPresent, n.allPresent) || (n.nonePresent != null && n.nonePresent.Overlaps(ctx.charactersConsideredPresent)))
		{
			return false;
		}
		if (!HasAll(ctx.unlockedChars, n.unlockedChars) || !HasAll(ctx.artifactKeys, n.hasArtifacts) || (n.doesNotHaveArtifacts != null && n.doesNotHaveArtifacts.Overlaps(ctx.artifactKeys)))
		{
			return false;
		}
		if (!HasAll(ctx.allEnemyIntents, n.enemyIntents) || !HasAll(ctx.allEnemyParts, n.enemyParts) || !HasAll(ctx.allDroneTypes, n.droneTypes) || !HasAll(ctx.allFriendlyDroneTypes, n.friendlyDroneTypes) || !HasAll(ctx.allHostileDroneTypes, n.hostileDroneTypes))
		{
			return false;
		}
		if ((n.enemyHasWeakPart.HasValue && n.enemyHasWeakPart != ctx.enemyHasWeakPart) || (n.enemyHasBrittlePart.HasValue && n.enemyHasBrittlePart != ctx.enemyHasBrittlePart) || (n.enemyHasArmoredPart.HasValue && n.enemyHasArmoredPart != ctx.enemyHasArmoredPart))
		{
			return false;
		}
		if (n.specialFight != null && n.specialFight != ctx.specialFight)
		{
			return false;
		}
		if ((n.oncePerRun && s.storyVars.oncePerRunTags.Contains(key)) || (n.oncePerCombat && s.storyVars.oncePerCombatTags.Contains(key)))
		{
			return false;
		}
		if ((n.oncePerRunTags != null && n.oncePerRunTags.Overlaps(s.storyVars.oncePerRunTags)) || (n.oncePerCombatTags != null && n.oncePerCombatTags.Overlaps(s.storyVars.oncePerCombatTags)))
		{
			return false;
		}
		return true;
	}

	private static bool HasAll(HashSet<string> have, HashSet<string>? need) => need == null || need.IsSubsetOf(have);
}
