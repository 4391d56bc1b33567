using System.Reflection;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The dialogue screen: a story node's lines print letter by letter with their speaker, then its
/// choices are offered; a choice runs its actions (a screen an action opens shows on top) and the
/// dialogue moves on to the choice's node, or ends when there is none. Shown as the run's route
/// for map events and over the fight for mid-combat talk.
/// </summary>
public class Dialogue : Route, OnMouseDown
{
	/// <summary>
	/// The node shown.
	/// </summary>
	public string key = "";

	public BG? bg;

	public List<Shout> shouts = new List<Shout>();

	public int lineIndex;

	/// <summary>
	/// Seconds the current line has been fully printed.
	/// </summary>
	public double doneTimer;

	/// <summary>
	/// The taken choice's actions still to run, then the node to go to.
	/// </summary>
	public List<CardAction> actionQueue = new List<CardAction>();

	public string? nextKey;

	public bool choiceTaken;

	/// <summary>
	/// A screen one of the actions opened (card offering, ship upgrade...), shown until closed.
	/// </summary>
	public Route? subRoute;

	public bool done;

	public bool commandsRun;

	/// <summary>
	/// The fight the dialogue is shown over; null for a map event.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public Combat? combat;

	public Dialogue()
	{
	}

	/// <summary>
	/// The dialogue of a node (a ".name" key is looked up first), over the fight if one is given;
	/// with no such node it closes at once.
	/// </summary>
	public Dialogue(State s, string nodeKey, Combat? combat = null)
	{
		this.combat = combat;
		GoTo(s, nodeKey);
	}

	public override bool GetShowCornerMenu() => false;

	public Shout? CurrentShout() => (lineIndex < shouts.Count) ? shouts[lineIndex] : null;

	/// <summary>
	/// The choices offered now: those of the last line once it is printed.
	/// </summary>
	public List<Choice>? CurrentChoices(G g)
	{
		Shout? shout = CurrentShout();
		if (choiceTaken || shout == null || lineIndex != shouts.Count - 1 || !shout.IsDonePrinting())
		{
			return null;
		}
		List<Choice>? choices = shout.GetChoices(g);
		return (choices != null && choices.Count > 0) ? choices : null;
	}

	/// <summary>
	/// Shows the node (looked up when it starts with '.') and marks it seen; ends the dialogue
	/// when there is no such node.
	/// </summary>
	public void GoTo(State s, string? nodeKey)
	{
		string? found = DB.story.QuickLookup(s, nodeKey);
		StoryNode? node = DB.story.GetNode(found);
		lineIndex = 0;
		doneTimer = 0.0;
		choiceTaken = false;
		commandsRun = false;
		nextKey = null;
		if (node == null)
		{
			shouts = new List<Shout>();
			done = true;
			commandsRun = true;
			return;
		}
		key = found!;
		shouts = node.lines.Select((Shout l) => new Shout
		{
			who = l.who,
			key = l.key,
			loopTag = l.loopTag,
			flipped = l.flipped,
			delay = l.delay
		}).ToList();
		if (shouts.Count > 0)
		{
			shouts[^1].choiceFunc = node.choiceFunc;
		}
		if (node.bg != null && Type.GetType(node.bg) is Type bgType && typeof(BG).IsAssignableFrom(bgType))
		{
			bg = (BG)Activator.CreateInstance(bgType)!;
		}
		DB.story.MarkNodeSeen(s, key);
		done = shouts.Count == 0;
	}

	/// <summary>
	/// Runs the node's story commands once its lines are read; false when one of them moved the
	/// run elsewhere (the dialogue is then left as it is).
	/// </summary>
	private bool RunCommands(G g)
	{
		foreach (string command in DB.story.GetNode(key)?.commands ?? new List<string>())
		{
			MethodInfo? method = typeof(StoryCommands).GetMethod(command, BindingFlags.Public | BindingFlags.Static);
			if (method != null && !(bool)method.Invoke(null, new object[1] { g })!)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Takes a choice: rolls its chance, queues the branch's actions and remembers where to go.
	/// </summary>
	public void Choose(G g, Choice choice)
	{
		bool rolled = choice.RollChance(g.state.rngCurrentEvent);
		actionQueue.AddRange(rolled ? choice.actionsChance : choice.actions);
		nextKey = rolled ? choice.keyChance : choice.key;
		choiceTaken = true;
		RunActions(g);
	}

	/// <summary>
	/// Runs queued actions until one opens a screen or moves the run elsewhere; with none left,
	/// goes on to the chosen node.
	/// </summary>
	private void RunActions(G g)
	{
		State s = g.state;
		while (subRoute == null && actionQueue.Count > 0)
		{
			CardAction action = actionQueue[0];
			actionQueue.RemoveAt(0);
			Route? route = action.BeginOrRouteHelper(g, s, ActionCombat(s));
			if (route != null)
			{
				subRoute = route;
			}
			if (!IsShown(s))
			{
				// A fight the choice started opens with the chosen node's lines.
				if (s.route is Combat fight && fight != combat && nextKey != null)
				{
					Narrative.ActivateShoutSequence(g, fight, nextKey);
				}
				return;
			}
		}
		if (subRoute == null && choiceTaken)
		{
			GoTo(s, nextKey);
		}
	}

	/// <summary>
	/// The fight the actions run in: the one the dialogue is over, else (a map event) an idle
	/// one, as rewards on the map get.
	/// </summary>
	private Combat ActionCombat(State s) => combat ?? (s.route as Combat) ?? Combat.Make(s, new FakeCombatForCardRewards());

	/// <summary>
	/// Whether the dialogue is still where the run is: its route, or over its fight.
	/// </summary>
	private bool IsShown(State s) => s.GetDialogue() == this;

	public override void Render(G g)
	{
		State s = g.state;
		if (bg != null)
		{
			bg.Render(g, g.time, Vec.Zero);
		}
		else if (combat == null && !(s.route is Combat))
		{
			Draw.Fill(Colors.menuBg);
		}
		if (subRoute != null)
		{
			subRoute.Render(g);
			return;
		}
		if (choiceTaken)
		{
			RunActions(g);
			if (subRoute != null)
			{
				return;
			}
		}
		if (done)
		{
			if (!commandsRun)
			{
				commandsRun = true;
				if (!RunCommands(g))
				{
					return;
				}
			}
			g.CloseRoute(this);
			return;
		}
		Shout? shout = CurrentShout();
		if (shout == null)
		{
			return;
		}
		shout.Update(g);
		// Over a fight the dialogue takes every click until it closes.
		g.Push(new UIKey(UK.dialogue_next), new Rect(0.0, 0.0, G.screenSize.x, G.screenSize.y), null, false, true, false, ReticleMode.Quad, this, null, null, null, 100);
		Rect panel = new Rect(90.0, 170.0, 300.0, 64.0);
		Draw.Rect(panel.x, panel.y, panel.w, panel.h, Colors.black.fadeAlpha(0.85));
		Draw.Rect(panel.x, panel.y, panel.w, 1.0, Colors.statusBorderColor);
		if (shout.who != "")
		{
			Character speaker = s.characters.FirstOrDefault((Character ch) => ch.type == shout.who) ?? new Character
			{
				type = shout.who
			};
			speaker.Render(g, shout.flipped ? 396 : 20, 170, true, shout.flipped, false, (int)shout.AnimationFrame() % 2 == 1);
		}
		Draw.Text(shout.GetText(), panel.x + 6.0, panel.y + 6.0, null, Colors.textMain, null, shout.progress, panel.w - 12.0);
		g.Pop();
		List<Choice>? choices = CurrentChoices(g);
		if (choices != null)
		{
			List<double> heights = choices.Select((Choice ch) => Draw.Text(ch.label, 0.0, 0.0, null, null, null, null, 292.0, null, true).h + 7.0).ToList();
			double y = 166.0 - heights.Sum() - 2.0 * choices.Count;
			for (int i = 0; i < choices.Count; i++)
			{
				Box choiceBox = g.Push(new UIKey(UK.dialogue_choice, i), new Rect(90.0, y, 300.0, heights[i]), null, i == 0, false, false, ReticleMode.Quad, this, null, null, null, 101);
				bool hover = choiceBox.IsHover();
				Draw.Rect(choiceBox.rect.x, choiceBox.rect.y, choiceBox.rect.w, choiceBox.rect.h, hover ? Colors.buttonBoxHover : Colors.buttonBoxNormal);
				Draw.Text(choices[i].label, choiceBox.rect.x + 4.0, choiceBox.rect.y + 4.0, null, hover ? Colors.textBold : Colors.textMain, null, null, 292.0);
				if (hover)
				{
					g.tooltips.Add(choiceBox.rect.xy + new Vec(choiceBox.rect.w + 2.0, 0.0), CardAction.GetTooltipsForActions(s, choices[i].actions));
				}
				g.Pop();
				y += heights[i] + 2.0;
			}
			return;
		}
		if (shout.IsDonePrinting())
		{
			doneTimer += g.dt;
		}
		if (Input.GetKeyDown(Keys.Enter) || Input.GetKeyDown(Keys.Space) || doneTimer > Shout.TIMEOUT_AFTER_DONE_PRINTING)
		{
			Advance(g);
		}
	}

	/// <summary>
	/// A click: finishes printing the line, or goes to the next line, or ends a node without
	/// choices.
	/// </summary>
	public void Advance(G g)
	{
		Shout? shout = CurrentShout();
		if (shout == null || CurrentChoices(g) != null)
		{
			return;
		}
		if (!shout.IsDonePrinting())
		{
			shout.SkipToEnd();
			return;
		}
		doneTimer = 0.0;
		if (lineIndex < shouts.Count - 1)
		{
			lineIndex++;
			return;
		}
		done = true;
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key?.k == UK.dialogue_choice)
		{
			List<Choice>? choices = CurrentChoices(g);
			int i = b.key.Value.v;
			if (choices != null && i < choices.Count)
			{
				Audio.Play(FSPRO.Event.Click);
				Choose(g, choices[i]);
			}
			return;
		}
		Advance(g);
	}
}
