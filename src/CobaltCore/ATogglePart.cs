/*
 * Cycles which part of one type is active on a ship. Among the parts of partType, in list order,
 * the one after the currently active part becomes the only active one. GetNextEnabledPartX finds
 * the target ship and the current and next indices, and both Begin and the tooltip preview use it.
 */
using System.Collections.Generic;
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class ATogglePart : CardAction
{
	/// <summary>
	/// Both indices are positions in target.parts.
	/// </summary>
	private class Res
	{
		public Ship target;

		public int currentPartX;

		public int nextPartX;
	}

	public bool mute;

	public bool targetPlayer = true;

	public PType partType;

	public override void Begin(G g, State s, Combat c)
	{
		Res next = GetNextEnabledPartX(s, c);
		if (next != null)
		{
			List<Part> parts = next.target.parts;
			for (int i = 0; i < parts.Count; i++)
			{
				if (parts[i].type == partType)
				{
					// Leaves exactly one part of the type active and clears all the others, even
					// if several were active before.
					parts[i].active = i == next.nextPartX;
				}
			}
		}
		if (!mute)
		{
			Audio.Play(Event.TogglePart);
		}
	}

	private Res? GetNextEnabledPartX(State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship == null)
		{
			return null;
		}
		List<int> partXs = (from kv in ship.parts.Select((Part p, int i) => new
			{
				part = p,
				x = i
			})
			where kv.part.type == partType
			select kv.x).ToList();
		if (partXs.Count == 0)
		{
			return null;
		}
		// First active part of the type, or -1 when none is active.
		int currentPartX = ship.parts.FindIndex((Part p) => p.type == partType && p.active);
		// Wraps around: with parts at indices 1, 3 and 6, an active 3 picks 6 and an active 6
		// picks 1. With none active, -1 + 1 gives position 0, so index 1 is picked.
		int nextIndex = (partXs.FindIndex((int x) => x == currentPartX) + 1) % partXs.Count;
		return new Res
		{
			target = ship,
			currentPartX = currentPartX,
			nextPartX = partXs[nextIndex]
		};
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		// Adds no text; it only marks the part that would be enabled and the one that would be
		// turned off.
		if (s.route is Combat c && GetNextEnabledPartX(s, c) is Res res)
		{
			res.target.parts[res.nextPartX].hilightToggle = true;
			// With no active part currentPartX is -1, and there is no current part to hilight.
			if (res.currentPartX >= 0)
			{
				res.target.parts[res.currentPartX].hilightToggle = true;
			}
		}
		return new List<Tooltip>();
	}
}
