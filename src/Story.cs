/*
 * Holds every story node by key and picks which node plays next. Query gathers facts about the
 * current state and fight into a StorySearch and keeps the nodes that StoryNode.Filter accepts. It
 * prefers nodes not yet visited and priority nodes, and picks one at random with the state's
 * script RNG. MarkNodeSeen records visits and once-per-run or once-per-combat tags in storyVars,
 * which Query reads on later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Story
{
	/// <summary>
	/// Node key to node; Load replaces it with the parsed file.
	/// </summary>
	public Dictionary<string, StoryNode> all = new Dictionary<string, StoryNode>();
	private List<KeyValuePair<string, StoryNode>> _candidateCache = new List<KeyValuePair<string, StoryNode>>(2000);
	private List<KeyValuePair<string, StoryNode>> _priorityCache = new List<KeyValuePair<string, StoryNode>>(2000);

	/// <summary>
	/// The nodes of a story data file (node key -> node); a line with no text key gets
	/// "{node}:{index}", the key of its text in the locale.
	/// </summary>
	public static Story Load(string path)
	{
		Story story = new Story();
		if (File.Exists(path))
		{
			// A missing file or a JSON null leaves the dictionary empty rather than null.
			story.all = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, StoryNode>>(File.ReadAllText(path)) ?? story.all;
		}
		foreach (KeyValuePair<string, StoryNode> item in story.all)
		{
			for (int i = 0; i < item.Value.lines.Count; i++)
			{
				if (string.IsNullOrEmpty(item.Value.lines[i].key))
				{
					item.Value.lines[i].key = item.Key + ":" + i;
				}
			}
		}
		return story;
	}

	public StoryNode GetNode(string key)
	{
		// A null key returns null rather than throwing inside TryGetValue.
		if (key == null)
		{
			return null;
		}
		if (all.TryGetValue(key, out var node))
		{
			return node;
		}
		return null;
	}

	/// <summary>
	/// Case-insensitive substring match on node keys; a null search string returns every node.
	/// </summary>
	public IEnumerable<KeyValuePair<string, StoryNode>> SearchNodes(string searchStr)
	{
		return from pair in all
			where searchStr == null || pair.Key.ToLower().Contains(searchStr.ToLower())
			select pair;
	}

	public string QuickLookup(State s, string query)
	{
		if (query == null)
		{
			return null;
		}
		// A query starting with "." and at least one more character names a node: ".intro" runs
		// Query limited to the key "intro". Any other query, including "." alone, comes back
		// unchanged.
		if (query.Length >= 2 && query[0] == '.')
		{
			string lookupName = query.Substring(1, query.Length - 1);
			return Query(s, null, new HashSet<string> { lookupName });
		}
		return query;
	}

	public string Query(State s, NodeType? ty = null, HashSet<string> lookup = null, Func<StoryNode, bool> extraConditions = null)
	{
		StorySearch storySearch = new StorySearch
		{
			ty = ty,
			lookup = lookup,
			extraConditions = extraConditions
		};
		foreach (Character character in s.characters)
		{
			// Crew members in a missing status are left out of the present set.
			if (!s.CharacterIsMissing(character.deckType))
			{
				storySearch.charactersConsideredPresent.Add(character.type);
			}
		}
		foreach (Deck unlockedChar in s.storyVars.GetUnlockedChars())
		{
			storySearch.unlockedChars.Add(unlockedChar.Key());
		}
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
		{
			storySearch.artifactKeys.Add(artifact.Key());
		}
		// Only in combat do the enemy character, its parts, intents and damage modifiers, and the
		// drones in the field feed the search.
		if (s.route is Combat combat)
		{
			storySearch.charactersConsideredPresent.Add(combat.otherShip.ai.character.type);
			foreach (Part part in combat.otherShip.parts)
			{
				if (part.intent?.dialogueTag != null)
				{
					storySearch.allEnemyIntents.Add(part.intent.dialogueTag);
				}
				storySearch.allEnemyParts.Add(part.type.Key());
				switch (part.GetDamageModifier())
				{
				case PDamMod.weak:
					storySearch.enemyHasWeakPart = true;
					break;
				case PDamMod.armor:
					storySearch.enemyHasArmoredPart = true;
					break;
				case PDamMod.brittle:
					// A brittle part counts only when its brittleness is shown.
					if (!part.brittleIsHidden)
					{
						storySearch.enemyHasBrittlePart = true;
					}
					break;
				}
			}
			storySearch.specialFight = combat.specialFight;
			foreach (KeyValuePair<int, StuffBase> pair in combat.stuff)
			{
				StuffBase thing = pair.Value;
				string dialogueTag = thing.GetDialogueTag();
				if (dialogueTag != null)
				{
					storySearch.allDroneTypes.Add(dialogueTag);
				}
				if (thing.IsHostile() && dialogueTag != null)
				{
					storySearch.allHostileDroneTypes.Add(dialogueTag);
				}
				if (thing.IsFriendly() && dialogueTag != null)
				{
					storySearch.allFriendlyDroneTypes.Add(dialogueTag);
				}
			}
		}
		// Both lists are reused between calls so that large buffers are not reallocated; only the
		// chosen key leaves this method.
		_candidateCache.Clear();
		foreach (KeyValuePair<string, StoryNode> pair in all)
		{
			if (StoryNode.Filter(pair.Key, pair.Value, s, storySearch))
			{
				_candidateCache.Add(pair);
			}
		}
		// When every candidate has already been visited, they are all marked unvisited and all
		// stay in play. Example: candidates A and B both visited means both are cleared and one of
		// them is picked. Otherwise visited nodes are dropped.
		if (_candidateCache.Count((KeyValuePair<string, StoryNode> kv) => !s.storyVars.visitedNodes.Contains(kv.Key)) == 0)
		{
			foreach (KeyValuePair<string, StoryNode> candidate in _candidateCache)
			{
				s.storyVars.visitedNodes.Remove(candidate.Key);
			}
		}
		else
		{
			_candidateCache.RemoveAll((KeyValuePair<string, StoryNode> kv) => s.storyVars.visitedNodes.Contains(kv.Key));
		}
		_priorityCache.Clear();
		foreach (KeyValuePair<string, StoryNode> candidate in _candidateCache)
		{
			if (candidate.Value.priority)
			{
				_priorityCache.Add(candidate);
			}
		}
		// Any priority candidate beats all others; the random pick happens only inside the winning
		// group.
		if (_priorityCache.Count > 0)
		{
			return _priorityCache.Random(s.rngScript).Key;
		}
		if (_candidateCache.Count > 0)
		{
			return _candidateCache.Random(s.rngScript).Key;
		}
		// Null when no node passes the filter.
		return null;
	}

	public void MarkNodeSeen(State s, string key)
	{
		// Unknown or null keys record nothing.
		if (key != null && all.TryGetValue(key, out var node))
		{
			s.storyVars.visitedNodes.Add(key);
			// Seeing this one node also unlocks the shard deck.
			if (key == "PostCrystal_Books_4")
			{
				s.storyVars.UnlockChar(Deck.shard);
			}
			if (!s.storyVars.visitedNodesCount.ContainsKey(key))
			{
				s.storyVars.visitedNodesCount[key] = 0;
			}
			s.storyVars.visitedNodesCount[key]++;
			// A once-per-run or once-per-combat node adds its own key to the matching tag set,
			// besides any extra tags it lists.
			if (node.oncePerRun)
			{
				s.storyVars.oncePerRunTags.Add(key);
			}
			if (node.oncePerCombat)
			{
				s.storyVars.oncePerCombatTags.Add(key);
			}
			if (node.oncePerRunTags != null)
			{
				foreach (string oncePerRunTag in node.oncePerRunTags)
				{
					s.storyVars.oncePerRunTags.Add(oncePerRunTag);
				}
			}
			if (node.oncePerCombatTags != null)
			{
				foreach (string oncePerCombatTag in node.oncePerCombatTags)
				{
					s.storyVars.oncePerCombatTags.Add(oncePerCombatTag);
				}
			}
		}
	}
}
