/*
 * Defines the midrow missile. The static missileData table gives each MissileType its glossary
 * key, exhaust colour, icon, base damage and seeking flag. For seeking types (seeker, shaker,
 * punch), Render, GetOffset and GetActions all call GetSeekerImpact, so the drawn drift, the
 * sprite's turn and the column AMissileHit strikes all agree. A non-null skin swaps in a drone
 * sprite and drops the exhaust and glow. When shot while invincible, the missile returns an
 * ADroneFlipSingle on itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Missile : StuffBase
{
	public static List<Spr> exhaustSprites = DB.GetSpriteListOrdered("effects_missileExhaust_missileExhaust_");
	public MissileType missileType;
	public string skin;
	/// <summary>
	/// Only the sign of xDir is used. It limits seeking to one side and sets punch's turn and push
	/// direction, and zero leaves seeking unrestricted.
	/// </summary>
	public int xDir;

	public static readonly Dictionary<MissileType, MissileMetadata> missileData = new Dictionary<MissileType, MissileMetadata>()
	{
		{ MissileType.normal, new MissileMetadata {
			key = "missile_normal",
			exhaustColor = new("fff387"),
			icon = Spr.icons_missile_normal,
			baseDamage = 2,
			seeking = false,
		} },
		{ MissileType.heavy, new MissileMetadata {
			key = "missile_heavy",
			exhaustColor = new("ff5959"),
			icon = Spr.icons_missile_heavy,
			baseDamage = 3,
			seeking = false,
		} },
		{ MissileType.corrode, new MissileMetadata {
			key = "missile_corrode",
			exhaustColor = new("75ff59"),
			icon = Spr.icons_missile_corrode,
			baseDamage = 0,
			seeking = false,
		} },
		{ MissileType.seeker, new MissileMetadata {
			key = "missile_seeker",
			exhaustColor = new("cc33ff"),
			icon = Spr.icons_missile_seeker,
			baseDamage = 2,
			seeking = true,
		} },
		{ MissileType.breacher, new MissileMetadata {
			key = "missile_breacher",
			exhaustColor = new("fff387"),
			icon = Spr.icons_missile_breacher,
			baseDamage = 1,
			seeking = false,
		} },
		{ MissileType.shaker, new MissileMetadata {
			key = "missile_shaker",
			exhaustColor = new("ff9b28"),
			icon = Spr.icons_missile_shaker,
			baseDamage = 1,
			seeking = true,
		} },
		{ MissileType.punch, new MissileMetadata {
			key = "missile_punch",
			exhaustColor = new("ff5959"),
			icon = Spr.parts_missiles_punch,
			baseDamage = 2,
			seeking = true,
		} },
	};

	public class MissileMetadata
	{
		public string key;
		public Color exhaustColor;
		public Spr icon;
		public int baseDamage;
		public bool seeking;
	}

	public override bool IsHostile()
	{
		return targetPlayer;
	}

	public override Spr? GetIcon() => skin == "sword" ? Spr.icons_missile_heavy_sword : missileData[missileType].icon;

    public override string GetDialogueTag() => missileData[missileType].key;

    public override bool GetIsDoneAnimatingAsExtraStuff() => this.yAnimation > 14.0;

	public override List<Tooltip> GetTooltips()
	{
		var tooltips = new List<Tooltip>();
		// Punch's glossary text takes two extra arguments: the push side and the push distance 3,
		// which matches xPush in GetActions.
		if (missileType != MissileType.punch)
		{
			tooltips.Add(new TTGlossary(MKGlossary(missileData[missileType].key), new object[]
			{
				$"<c=damage>{missileData[missileType].baseDamage}</c>"
			})
			{
				flipIconY = targetPlayer,
			});
		}
		else
		{
			tooltips.Add(new TTGlossary(MKGlossary(missileData[missileType].key), new object[]
			{
				$"<c=damage>{missileData[missileType].baseDamage}</c>",
				xDir > 0 ? Loc.T("midrow.missile_punch.desc.right") : Loc.T("midrow.missile_punch.desc.left"),
				3
			})
			{
				flipIconY = targetPlayer,
			});
		}
		if (missileType == MissileType.corrode)
		{
			tooltips.Add(new TTGlossary("status.corrode", new object[]
			{
				"1"
			}));
		}
		if (missileType == MissileType.breacher)
		{
			tooltips.Add(new TTGlossary("parttrait.weak", Array.Empty<object>()));
		}
		if (missileType == MissileType.shaker)
		{
			tooltips.Add(new TTGlossary("status.drawLessNextTurn", new object[]
			{
				"1"
			}));
		}
		if (bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield", Array.Empty<object>()));
		}
		return tooltips;
	}

    public override void Render(G g, Vec v)
    {
		Vec offset = GetOffset(g, true);
		// Sin and cos of time are offset by x, so missiles in different columns wobble out of
		// phase. The result is rounded to whole pixels.
		Vec wobble = new Vec(Math.Sin(this.x + g.state.time * 10.0), Math.Cos(this.x + g.state.time * 20.0 + 1.5707963267948966)).round();
		if (this.missileType == MissileType.punch)
		{
			// Punch wobbles twice as wide horizontally, signed by xDir, with an extra vertical
			// bob.
			wobble = new Vec(Math.Sin(this.x + g.state.time * 10.0) * this.xDir * 2, Math.Cos(this.x + g.state.time * 20.0 + 1.5707963267948966) + Math.Sin(this.x + g.state.time * 10.0) * 2.0).round();
		}
		offset += wobble;
		int seekDir = 0;
		Combat combat;
		// seekDir is -1, 0 or +1 toward the chosen column. Outside a Combat route it stays 0.
		if (missileData[missileType].seeking && (combat = (g.state.route as Combat)) != null)
		{
			seekDir = Math.Sign(GetSeekerImpact(g.state, combat) - this.x);
		}
		int turnDir = seekDir;
		bool flip = false;
		if (this.missileType == MissileType.punch)
		{
			// Punch turns by its own heading, not by the side its target is on.
			turnDir = this.xDir;
		}
		Vec drawPos = v + offset;
		bool flipY = this.targetPlayer;
		Spr spr = ((this.skin == null) ? DB.missiles[this.missileType] : DB.drones[this.skin]);
		if (missileData[missileType].seeking && this.skin == null)
		{
			// Alternates two frames every quarter second. At time 0.1, 0.2 % 1 < 0.5 picks the
			// first frame; at time 0.3, 0.6 picks the second.
			bool firstFrame = (g.state.time * 2.0) % 1.0 < 0.5;
			// A leftward turn is drawn by flipping the sideways sprite horizontally.
			flip = turnDir < 0;
			switch (this.missileType)
			{
				case MissileType.seeker:
					{
						if (turnDir == 0)
						{
							spr = (Spr)(firstFrame ? 1314 : 1317);
						}
						else
						{
							spr = (Spr)(firstFrame ? 1315 : 1316);
						}
						break;
					}
				case MissileType.shaker:
					{
						if (turnDir == 0)
						{
							spr = (Spr)(firstFrame ? 1318 : 1321);
						}
						else
						{
							spr = (Spr)(firstFrame ? 1319 : 1320);
						}
						break;
					}
				case MissileType.punch:
					{
						spr = Spr.drones_missile_punch;
						break;
					}
			}
		}
		Vec exhaustOffset = default(Vec);
		// The exhaust shifts 6 px against the turn direction and 4 px vertically, with the sign
		// set by targetPlayer. It moves a further 21 px for missiles aimed at the enemy ship.
		if (turnDir > 0)
		{
			exhaustOffset += new Vec(-6.0, (this.targetPlayer ? 4 : (-4)));
		}
		if (turnDir < 0)
		{
			exhaustOffset += new Vec(6.0, (this.targetPlayer ? 4 : (-4)));
		}
		if (!this.targetPlayer)
		{
			exhaustOffset += new Vec(0.0, 21.0);
		}
		Vec pos = drawPos + exhaustOffset + new Vec(7.0, 8.0);
		// Skinned missiles draw neither the exhaust trail nor the glow.
		if (skin == null)
		{
			// The exhaust frame index advances 36 frames per second and is offset by x, so
			// neighbouring missiles animate out of step.
			Draw.Sprite(exhaustSprites.GetModulo((int)(g.state.time * 36.0 + this.x * 10.0)), pos.x - 5.0, pos.y + (targetPlayer ? 0 : 14), flip, !targetPlayer, 0.0, null, new Vec(0.0, 1.0), null, null, missileData[missileType].exhaustColor, null, null, null);
		}
		this.DrawWithHilight(g, spr, drawPos, flip, flipY);
		if (skin == null)
		{
			// The glow's gain pulses between 0.15 and 0.25, because 0.2 + 0.1 * sin * 0.5 stays
			// within ±0.05.
			Glow.Draw(pos + new Vec(0.5, -2.5), 25.0, missileData[missileType].exhaustColor * new Color(1UL, 0.5, 0.5, 1UL).gain(0.2 + 0.1 * Math.Sin(g.state.time * 30.0 + this.x) * 0.5));
		}
    }

	public override Vec GetOffset(G g, bool doRound = true)
	{
		Vec offset = base.GetOffset(g, true);
		if (missileData[missileType].seeking)
		{
			// The drift factor is ((yAnimation - 1) / 2.5)^3. It is 0 at yAnimation 1, 0.125 at
			// 2.25 and 1 at 3.5, so the sideways move starts slowly and accelerates.
			double howFastToApproachTargetWithXS = Math.Pow((this.yAnimation - 1.0) / 2.5, 3.0);
			Combat combat;
			if ((combat = (g.state.route as Combat)) != null)
			{
				// Columns are 16 px apart, so at factor 1 the missile sits over its target column.
				offset.x += (this.GetSeekerImpact(g.state, combat) - this.x) * 16.0 * howFastToApproachTargetWithXS;
			}
		}
		return offset;
	}

	public int GetSeekerImpact(State s, Combat c)
	{
		// Aims at the player's ship when targetPlayer is set, otherwise at the enemy ship. It
		// scans every non-empty part and keeps the nearest one on xDir's side or straight ahead.
		// On a tie the lower index wins, since only a strictly smaller distance replaces it.
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		int? nearestIndex = null;
		int nearestDistance = int.MaxValue;
		for (int i = 0; i < ship.parts.Count; i++)
		{
			if (ship.parts[i].type != PType.empty)
			{
				// delta is the part's world column minus the missile's. With ship.x 3, part index
				// 2 and the missile at 4, delta is 1.
				int delta = ship.x + i - x;
				int distance = Math.Abs(delta);
				if (xDir == 0 || delta == 0 || Math.Sign(delta) == Math.Sign(xDir))
				{
					if (distance < nearestDistance)
					{
						nearestDistance = distance;
						nearestIndex = i;
					}
				}
			}
		}
		// If the player owns ChaffEmitters, a player-targeting seeker whose nearest part is 2 or
		// more columns away drops its target. With no qualifying part the distance stays
		// int.MaxValue, which leads to the same result.
		if (targetPlayer && nearestDistance >= 2 && s.EnumerateAllArtifacts().Any(a => a is ChaffEmitters))
		{
			nearestIndex = null;
		}
		if (nearestIndex == null)
		{
			// With no target, the impact is the missile's own column.
			return x;
		}
		return ship.x + nearestIndex.Value;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		
		// Every branch returns one AMissileHit carrying baseDamage. The types differ only in the
		// column they hit and their extra effect.
		int damage = missileData[missileType].baseDamage;
		// Seeking missiles hit the column they steer to.
		int impact = missileData[missileType].seeking ? GetSeekerImpact(s, c) : this.x;
		
		switch (missileType)
		{
		case MissileType.normal:
			return new List<CardAction>
			{
				new AMissileHit
				{
					worldX = this.x, outgoingDamage = damage, targetPlayer = this.targetPlayer
				}
			};

		case MissileType.heavy:
			return new List<CardAction>
			{
				new AMissileHit
				{
					worldX = this.x, outgoingDamage = damage, targetPlayer = this.targetPlayer
				}
			};

		case MissileType.corrode:
			return new List<CardAction>
			{
				new AMissileHit
				{
					// Corrode has 0 base damage, so its effect is the 1 corrode status.
					worldX = this.x, outgoingDamage = damage, targetPlayer = this.targetPlayer, status = Status.corrode, statusAmount = 1
				}
			};

		case MissileType.seeker:
			return new List<CardAction>
			{
				new AMissileHit
				{
					worldX = impact, outgoingDamage = damage, targetPlayer = this.targetPlayer
				}
			};

		case MissileType.punch:
			return new List<CardAction>
			{
				new AMissileHit
				{
					// Pushes 3 columns in the direction of xDir's sign. An xDir of 0 gives no
					// push.
					worldX = impact, outgoingDamage = damage, targetPlayer = this.targetPlayer, xPush = Math.Sign(this.xDir) * 3
				}
			};

		case MissileType.breacher:
			return new List<CardAction>
			{
				new AMissileHit
				{
					// Breacher sets weaken, which matches the weak part trait shown in its
					// tooltip.
					worldX = this.x, outgoingDamage = damage, targetPlayer = this.targetPlayer, weaken = true
				}
			};

		case MissileType.shaker:
			return new List<CardAction>
			{
				new AMissileHit
				{
					worldX = impact, outgoingDamage = damage, targetPlayer = this.targetPlayer, status = Status.drawLessNextTurn, statusAmount = 1
				}
			};

		default:
			return new List<CardAction>
			{
				new AMissileHit
				{
					worldX = this.x, outgoingDamage = damage, targetPlayer = this.targetPlayer
				}
			};
		}
	}

	public override List<CardAction> GetActionsOnShotWhileInvincible(State s, Combat c, bool wasPlayer, int damage)
    {
		return new List<CardAction>
		{
			new ADroneFlipSingle
			{
				// Returns an ADroneFlipSingle on this missile instead of destroying it, tagged
				// with a flipped-missile dialogue selector.
				thing = this, dialogueSelector = ".flippedMissile"
			}
		};
    }
}
