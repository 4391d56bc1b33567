/*
 * Carries the filters and the facts about the current state and fight that Story.Query collects
 * and passes to StoryNode.Filter for each node.
 */
using System;
using System.Collections.Generic;

public class StorySearch
{
	/// <summary>
	/// Taken from Query's ty argument and left null when none is given.
	/// </summary>
	public NodeType? ty;

	public Func<StoryNode, bool> extraConditions;

	/// <summary>
	/// Set when QuickLookup names a node by key; otherwise null.
	/// </summary>
	public HashSet<string> lookup;

	/// <summary>
	/// Copied from the combat; stays null outside a fight.
	/// </summary>
	public string specialFight;

	public bool enemyHasWeakPart;

	public bool enemyHasBrittlePart;

	public bool enemyHasArmoredPart;

	/// <summary>
	/// Dialogue tags of every object in the combat field; the two sets below hold the hostile and
	/// the friendly subsets.
	/// </summary>
	public HashSet<string> allDroneTypes = new HashSet<string>();

	public HashSet<string> allFriendlyDroneTypes = new HashSet<string>();

	public HashSet<string> allHostileDroneTypes = new HashSet<string>();

	/// <summary>
	/// Crew not in a missing status, plus the enemy character during combat.
	/// </summary>
	public HashSet<string> charactersConsideredPresent = new HashSet<string>();

	public HashSet<string> allEnemyParts = new HashSet<string>();

	public HashSet<string> unlockedChars = new HashSet<string>();

	public HashSet<string> allEnemyIntents = new HashSet<string>();

	public HashSet<string> artifactKeys = new HashSet<string>();
}
