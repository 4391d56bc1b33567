/*
 * Implements an elite that starts buried and idle, then wakes and walks. Until it is awake,
 * PickNextIntent returns an empty decision. It wakes on the first hit (AfterWasHit) or on its
 * third turn; if it is still asleep on the second turn, it snores and heals 3. Waking queues
 * AStoneGuyDoTheWholeProcess, which raises max hull, heals 15 and then runs AStoneGuyWakesUp. That
 * action sets the shared isWalking flag, strips the sand chassis and writes this turn's intents
 * straight onto the parts.
 */
using CobaltCore;
using System.Collections.Generic;

namespace CobaltCore;

public class AStoneGuyDoTheWholeProcess : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		// Queued before the heal so the higher maximum is in place when the 15 hull is restored.
		c.Queue(new AHullMax
		{
			targetPlayer = false,
			amount = 15
		});
		c.Queue(new AHeal
		{
			targetPlayer = false,
			healAmount = 15
		});
		c.Queue(new AStoneGuyWakesUp
		{
			dialogueSelector = ".stoneReverse"
		});
	}
}

public class AStoneGuyWakesUp : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is StoneGuy ai)
		{
			ai.isWalking = true;
			ai.standUpParticleCount += 30;
			c.otherShip.chassisOver = null;
			s.shake++;
			if (c.bg is BGStoneGuy bgsg)
			{
				bgsg.direction = -1;
			}

            // While it slept, PickNextIntent returned an empty decision, so intents are set
            // directly on the parts to make the woken ship act now.
            foreach (Part part in c.otherShip.parts)
            {
				if (part.key == "cockpit2")
				{
					part.intent = new IntentStatus
					{
						key = "cockpit2",
						status = Status.powerdrive,
						amount = 1,
						targetSelf = true
					};
				}
				if (part.key == "cannon1")
				{
					part.intent = new IntentAttack
					{
						key = "cannon1",
						damage = 1
					};
				}
				if (part.key == "cannon2")
				{
					part.intent = new IntentAttack
					{
						key = "cannon2",
						damage = 1
					};
				}
				// Big cannon damage follows the turn count. Woken on the third turn, it hits for
				// 4, like the walking plan. Woken earlier by a hit, it hits for wakeUpCounter + 1,
				// for example 2 after one turn, or 1 if hit before any turn.
				if (part.key == "bigcannon")
				{
					if (ai.wakeUpCounter == 3)
					{
						part.intent = new IntentAttack
						{
							key = "bigcannon",
							damage = 4
						};
					}
					else
					{
						part.intent = new IntentAttack
						{
							key = "bigcannon",
							damage = ai.wakeUpCounter + 1
						};
					}
				}
			}
		}
	}
}

public class AStoneGuySnore : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is StoneGuy ai)
		{
			ai.standUpParticleCount += 15;
			s.shake += 0.3;
		}
	}
}

[AIMeta(homeZone = typeof(MapThree))]
public class StoneGuy : AI
{
	public int aiCounter = 0;
	/// <summary>
	/// Set by whichever wake path runs first; both paths check it, so the wake process is queued at
	/// most once.
	/// </summary>
	public bool hasBeenWokenUp = false;
	public bool isWalking = false;
	public int standUpParticleCount = 0;
	/// <summary>
	/// Counts every call to PickNextIntent, including the sleeping ones.
	/// </summary>
	public int wakeUpCounter = 0;
	private double pendingStepParticles = 0;

	public override string Name() => "Buried(?) Relic";

	public override Ship BuildShipForSelf(State s)
	{
		// With harder elites it starts at full 10 hull; otherwise it starts at 7 of 10.
		int myHealth = s.GetHarderElites() ? 10 : 7;
		character = new() { type = "stone" };
		return new Ship
		{
			x = 6,
			hull = myHealth,
			hullMax = 10,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_stone",
			chassisOver = "chassis_sand_covered",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_stone",
					key = "wing1"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_stone",
					key = "missiles1"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_stone",
					key = "cockpit1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stone",
					key = "cannon1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stone",
					key = "bigcannon",
					flip = true
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stone",
					key = "cannon2"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_stone",
					key = "cockpit2",
					flip = true
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stone",
					key = "cannon3",
					flip = true
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_stone",
					key = "wing2",
					flip = true
				}
			}
		};
	}

    public override bool DoWarpInAnimation()
    {
        return false;
    }

    public override FightModifier? GetModifier(State s, Combat c)
    {
		return new MStoneGuyWalls();
    }

	public override void AfterWasHit(State s, Combat c, Ship selfShip, int? localX)
	{
		if (hasBeenWokenUp) return;
		hasBeenWokenUp = true;
		c.Queue(new AStoneGuyDoTheWholeProcess());
	}

    public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
        wakeUpCounter++;
		if (wakeUpCounter == 2 && !hasBeenWokenUp)
        {
			c.Queue(new AStoneGuySnore
			{
				dialogueSelector = ".stoneNervous"
			});
			c.QueueImmediate(new AHeal
			{
				targetPlayer = false,
				healAmount = 3
			});
		}
		if (wakeUpCounter == 3 && !hasBeenWokenUp)
		{
			hasBeenWokenUp = true;
            c.QueueImmediate(new AStoneGuyDoTheWholeProcess());
        }
		// On the turn the wake is queued, isWalking is still false here, so this returns empty and
		// AStoneGuyWakesUp fills in the intents later.
		if (!isWalking)
        {
			return new EnemyDecision();
		}

		// Once walking, aiCounter starts from 0, independent of wakeUpCounter.
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
            actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "bigcannon", 99),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					key = "cannon1",
					damage = 1
				},
				new IntentAttack
				{
					key = "bigcannon",
					damage = 4
				},
				new IntentAttack
				{
					key = "cannon2",
					damage = 1
				},
				new IntentStatus
				{
					key = "cockpit2",
					status = Status.powerdrive,
					amount = 1,
					targetSelf = true
				}
			}
		});
	}

	public override void DrawUnderPart(G g, Ship ship, int partIdx, Vec v)
	{
		Part part = ship.parts[partIdx];
		double progress = 0;
		if (isWalking)
		{
			// Indexes 2 and 6 are the two cockpit parts in the list built above; the 0.5 time
			// offset keeps the two feet out of step.
			if (partIdx == 2 || partIdx == 6)
			{
				double timeOffset = (partIdx == 2 ? 0 : 0.5);

				progress = -22 + Mutil.PingPong((g.state.time + timeOffset) * 48, 24);

				// Progress above -2 counts as a footfall and adds g.dt × 100 to
				// pendingStepParticles each frame.
				if (progress > -2)
				{
					pendingStepParticles += g.dt * 100;
				}

				// The foot's vertical offset flips sign between player and enemy ships and scales
				// with the part's pulse.
				Draw.Sprite(Spr.parts_foot_stone, (int)v.x - 1, (int)(v.y - 1 + (ship.isPlayerShip ? 6 : -6) * part.pulse + progress), part.flip, !ship.isPlayerShip);
			}
		}
	}
}
