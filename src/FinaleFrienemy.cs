/// <summary>
/// The final fight's enemy, met in the finale zone after the alternate death: hidden while the
/// fight's intro runs, then warped in (spawnAnimation counts down from 1), its parts cycling through
/// every ship's parts of their type. The alternate death leaves the player one Ephemeral Cannon (3
/// damage): its hull is what that shot takes, and its final phase plays as it dies.
/// </summary>
[AIMeta(omitFromScreenshots = true, homeZone = typeof(MapFinale))]
public class FinaleFrienemy : AI
{
	public double spawnAnimation;

	public bool hideEnemy = true;

	public bool finalPhase;

	public int aiCounter;

	public bool beaten;

	private static Dictionary<PType, List<Spr>> partSprites = new Dictionary<PType, List<Spr>>();

	public override string Name() => "???";

	public override bool HasCoolerExplosion() => true;

	public override bool DoWarpInAnimation() => false;

	public override Song? GetSong(State s) => finalPhase ? Song.EpochAlt : Song.Defiance;

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGFinaleFrienemy();
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "frienemy"
		};
		return new Ship
		{
			x = 5,
			hull = 3,
			hullMax = 3,
			shieldMaxBase = 20,
			chassisUnder = "chassisInfiniteVoidSpecial",
			ai = this,
			parts = new List<Part>
			{
				new Part { type = PType.wing, skin = "wing_cobalt", key = "wing1" },
				new Part { type = PType.cannon, skin = "cannon_cobalt", key = "cannon1" },
				new Part { type = PType.missiles, skin = "missiles_cobalt", key = "missiles" },
				new Part { type = PType.cockpit, skin = "cockpit_ancient", key = "cockpit" },
				new Part { type = PType.cannon, skin = "cannon_cobalt", key = "cannon2", flip = true },
				new Part { type = PType.wing, skin = "wing_cobalt", key = "wing2", flip = true }
			}
		};
	}

	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		// Hidden until the fight's intro is over, then the warp-in beam plays for two seconds.
		if (hideEnemy && c.introTimer >= Combat.INTRO_DURATION)
		{
			hideEnemy = false;
			spawnAnimation = 1.0;
		}
		spawnAnimation = Math.Max(0.0, spawnAnimation - g.dt * 0.5);
		if (!finalPhase && ownShip.hull * 2 <= ownShip.hullMax)
		{
			finalPhase = true;
		}
		// Beaten: the run is won and the crew comes back; once its long death has played, the
		// finale zone offers the win's dialogue.
		if (!beaten && ownShip.hull <= 0)
		{
			beaten = true;
			c.noReward = true;
			if (s.map is MapFinale finale)
			{
				finale.won = true;
				if (finale.run != null)
				{
					s.characters = finale.run.decks.Select((Deck d) => new Character
					{
						type = d.Key(),
						deckType = d
					}).ToList();
				}
			}
		}
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		aiCounter++;
		return AI.MoveSet(aiCounter,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, "cannon1"),
				intents = new List<Intent>
				{
					new IntentAttack { key = "cannon1", damage = 2 },
					new IntentAttack { key = "cannon2", damage = 2 }
				}
			},
			() => new EnemyDecision
			{
				intents = new List<Intent>
				{
					new IntentMissile { key = "missiles", missileType = MissileType.seeker },
					new IntentAttack { key = "cannon1", damage = 1, multiHit = 2 }
				}
			},
			() => new EnemyDecision
			{
				intents = new List<Intent>
				{
					new IntentStatus { key = "cockpit", status = Status.shield, amount = 4, targetSelf = true },
					new IntentAttack { key = "cannon2", damage = 3 }
				}
			});
	}

	/// <summary>
	/// The sprite a part of this type shows at the given step of its cycle through every part art
	/// of that type.
	/// </summary>
	public Spr GetPart(PType type, int index)
	{
		if (!partSprites.TryGetValue(type, out List<Spr>? sprites))
		{
			string prefix = "parts_" + type + "_";
			sprites = partSprites[type] = (from Spr spr in Enum.GetValues<Spr>()
				where spr.ToString().StartsWith(prefix)
				select spr).ToList();
			if (sprites.Count == 0)
			{
				sprites.Add(Spr.parts_scaffolding);
			}
		}
		return sprites[Mutil.Mod(index, sprites.Count)];
	}
}
