/*
 * Models a combat ship as a row of parts, a hull count and a dictionary of integer statuses, and
 * turns damage, healing and turn boundaries into changes to them. Status writes mostly go through
 * Set, which merges or cancels opposing statuses, applies caps and floors, and, unless opposing
 * next-turn statuses cancel, records a pulse that Update decays and the status row shows as a
 * bright frame. _Set removes zero entries, so the dictionary holds only nonzero statuses.
 * NormalDamage runs damage through part modifiers, temp shield, shield and then DirectHullDamage,
 * and leaves ghost values that RenderHealthBar shows until ghostHpTimer runs out. OnBeginTurn and
 * OnAfterTurn queue actions on the Combat for recurring status effects. Drawing is split into
 * bottom and top layers plus UI, and inserting or removing parts shifts x so the parts that remain
 * keep their world cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using FSPRO;
using Newtonsoft.Json;

public class Ship
{
    public string key = "default";
    public int baseEnergy = 3;
    public int baseDraw = 5;
    public int shardMaxBase = 3;
    public int hpGainFromBossKills = 2;
    /// <summary>
    /// Null means evade has no cap; when set, Set clamps evade to it and the status row draws evade
    /// as bars instead of a number.
    /// </summary>
    public int? evadeMax;
    public List<Part> parts = new();
    public int hpGainFromEliteKills = 0;
    public string chassisUnder = "chassis";
    public bool immovable = false;
    public string? chassisOver = null;
    /// <summary>
    /// Grid position of the ship's leftmost part, in part cells; a part's world cell is x plus its
    /// index in parts.
    /// </summary>
    public int x = 0;

    /// <summary>
    /// Current and maximum hull. DirectHullDamage floors hull at 0 and Heal caps it at hullMax;
    /// RenderHealthBar draws one chunk per point of hullMax.
    /// </summary>
    public int hull = 0;
    public int hullMax = 0;
    public int shieldMaxBase = 5;
    /// <summary>
    /// Heat at or above heatTrigger marks an overheat in Set and queues AOverheat in OnAfterTurn;
    /// heatMin is the floor Set applies to heat, which may otherwise go negative.
    /// </summary>
    public int heatTrigger = 3;
    public int overheatDamage = 1;
    public int heatMin = 0;

    /// <summary>
    /// Null while the ship is alive; Update sets it to 0 once hull reaches 0 and then advances it
    /// at GetDeathProgressRate, so it reaches 1 after the death duration.
    /// </summary>
    public double? deathProgress = null;
    /// <summary>
    /// Null gives no escape offset; otherwise EscapeOffsetPixels grows with its square.
    /// </summary>
    public double? escapeTimer = null;

    public bool isPlayerShip = false;


    // special shield bar logic
    public const double GHOST_HP_DURATION = 1.0;
    /// <summary>
    /// Recent losses (positive) or heals (negative ghostHull) that the health bar draws in a
    /// distinct colour. Damage and healing reset ghostHpTimer to GHOST_HP_DURATION, and Update
    /// zeroes all three once the timer runs out.
    /// </summary>
    public int ghostHull;
    public int ghostShield;
    public int ghostTempShield;
    public double ghostHpTimer;


    /// <summary>
    /// Set to SHIELD_OVERLAY_PULSE_DURATION when a hit on the player ship is absorbed by shields;
    /// Update counts it down to 0.
    /// </summary>
    public double shieldOverlayPulse;
    public const double SHIELD_OVERLAY_PULSE_DURATION = 1.0;


    /// <summary>
    /// Only nonzero amounts are stored, because _Set removes a key when its value becomes 0; Get
    /// returns 0 for any missing key.
    /// </summary>
    public Dictionary<Status, int> statusEffects = new Dictionary<Status, int>();

    /// <summary>
    /// Remaining pulse time per status; an entry exists only until Update counts it below zero, and
    /// while it exists the status frame is drawn bright.
    /// </summary>
    public Dictionary<Status, double> statusEffectPulses = new Dictionary<Status, double>();

    /// <summary>
    /// Reused by RenderStatuses: it is cleared and refilled on each call rather than allocated
    /// anew.
    /// </summary>
    private List<KeyValuePair<Status, int>> _statusListCache = new(16);
    /// <summary>
    /// Statuses changed since they were last rendered. RenderStatusRow removes an entry when it
    /// draws that status and fires corrode or heat particles; an entry for a status that is not
    /// displayed stays in the set until the status appears or ResetAfterCombat clears it.
    /// </summary>
    public HashSet<Status> pendingOneShotStatusAnimations = new HashSet<Status>();

    /// <summary>
    /// Smoothed version of x that drawing uses, so moves slide instead of jumping; RemoveParts and
    /// InsertParts set it equal to x so the hull does not animate when the grid is reindexed.
    /// </summary>
    public double xLerped = 0;
    /// <summary>
    /// Screen-shake amount: NormalDamage adds to it and Update takes away three per unit of g.dt,
    /// stopping at 0; GetX adds a one-pixel jitter whenever it is positive.
    /// </summary>
    public double shake = 0;

    public AI ai;

    /// <summary>
    /// Particle counters are not serialized. Code adds amounts to them and DoParticles spawns one
    /// particle per whole unit while the counter is above zero.
    /// </summary>
    [JsonIgnore]
    public double pendingSparkParticles = 0;
    [JsonIgnore]
    public double pendingHealParticles = 0;
    [JsonIgnore]
    public double pendingMaxHullParticles = 0;
    [JsonIgnore]
    public double pendingFrienemyParticles = 0;
    [JsonIgnore]
    public bool DEBUG_DIE_FASTER = false;
    public const double STATUS_CHANGE_PULSE_DURATION = 0.25;
    public const double NORMAL_DEATH_DURATION = 3.0;
    public const double COBALT_DEATH_DURATION = 5.0;
    public const double FINALE_DEATH_DURATION = 18.0;
    public const double THREATENED_BAR_FLASH_HZ = 1.5;

    /// <summary>
    /// Effects raised during logic and consumed on the next draw; DoParticles removes Overheat as
    /// soon as it spawns the overheat effect.
    /// </summary>
    public HashSet<MiscEffects> pendingEffects = new HashSet<MiscEffects>();
    public enum MiscEffects
    {
        Overheat
    }
    /// <summary>
    /// Frames for the animated drill cannon, in order; DrawTopLayer picks one by time whenever a
    /// part resolves to the parts_cannon_drill sprite.
    /// </summary>
    private static List<Spr> drillSprites = DB.GetSpriteListOrdered("parts_cannon_drill_");

	//--------------------------------------------------
	//    Static
	//--------------------------------------------------

	public string GetName() 
		=> GetName(key);

	/// <summary>
	/// The display name is looked up under the localization key built from the ship key, for
	/// example "ship.default.name".
	/// </summary>
	public static string GetName(string key) 
		=> Loc.T($"ship.{key}.name");

	public string GetGlossaryKey() 
		=> $"ship.{key}.desc";

    /// <summary>
    /// Inactive parts are skipped unless includeInactiveParts is true; a part counts once for each
    /// slot it occupies in parts.
    /// </summary>
    public int GetPartTypeCount(PType ptype, bool includeInactiveParts = false)
    {
        int count = 0;
        foreach (Part part in parts)
        {
            if (part.type == ptype && (part.active || includeInactiveParts))
                count++;
        }
        return count;
    }

    /// <summary>
    /// Gives 100 times the square of escapeTimer, for example 0.5 × 0.5 × 0.5 × 200 = 25 at
    /// escapeTimer 0.5. A null timer makes the whole expression null, which ?? turns into 0.
    /// GetWorldPos adds the offset for the player and subtracts it for the enemy.
    /// </summary>
    public double EscapeOffsetPixels()
	{
		double ratio = 0.5;

		return ((escapeTimer * ratio) * escapeTimer * 200) ?? 0;
	}

    /// <summary>
    /// Restarts the bright-frame pulse for this status and queues its one-shot animation for the
    /// next status render.
    /// </summary>
    public void PulseStatus(Status status)
    {
        statusEffectPulses[status] = STATUS_CHANGE_PULSE_DURATION;
        pendingOneShotStatusAnimations.Add(status);
    }



    //for historical reasons, Set() has legacy behavior that we don't want everywhere
    //use Get() and userStatuses[...] = ... when you need the bare minimum of setting the status
    public int Get(Status status)
    {
        if (statusEffects.TryGetValue(status, out int amount))
            return amount;
        return 0;
    }

    /// <summary>
    /// maxShield may be negative, so a large negative maxShield status could push the cap below
    /// zero; the floor keeps it at 0 or more. For example, base 5 with maxShield -2 gives 3.
    /// </summary>
    public int GetMaxShield()
    {
        var maxShield = shieldMaxBase + Get(Status.maxShield);
        if (maxShield < 0) maxShield = 0;
        return maxShield;
    }

    
    public int GetMaxShard()
    {
        var maxShard = shardMaxBase + Get(Status.maxShard);
        if (maxShard < 0) maxShard = 0;
        return maxShard;
    }


    /// <summary>
    /// Goes through Set, so the sum is subject to all of Set's merging, cancelling and clamping.
    /// Adding -1 to survive, as DirectHullDamage does, sets it to one less.
    /// </summary>
    public void Add(Status status, int n = 1)
    {
        Set(status, Get(status) + n);
    }

    /// <summary>
    /// Applies status-specific rules before storing: autododge directions merge, opposing next-turn
    /// statuses cancel and return early, and shield, evade, shard and loseEvadeNextTurn are capped.
    /// Heat gets a floor and may raise an overheat, and every status that cannot be negative is
    /// floored at 0. After storing, the shield is clamped again and the status pulses.
    /// </summary>
    public void Set(Status status, int n = 1)
    {
        // The two autododge directions merge. For example, with autododgeRight at 2, setting
        // autododgeLeft to 1 stores left 3 and clears right, so a ship does not hold both
        // directions at once through Set.
        if (status == Status.autododgeLeft && Get(Status.autododgeRight) > 0)
        {
            n += Get(Status.autododgeRight);
            _Set(Status.autododgeRight, 0);
        }
        if (status == Status.autododgeRight && Get(Status.autododgeLeft) > 0)
        {
            n += Get(Status.autododgeLeft);
            _Set(Status.autododgeLeft, 0);
        }

        // opposing next-turn statuses cancel each other out
        if (status == Status.drawLessNextTurn && Get(Status.drawNextTurn) > 0)
        {
            // Whichever side is larger keeps the difference. For example, drawNextTurn 3 and
            // drawLessNextTurn set to 5 give remaining -2, leaving drawNextTurn 0 and
            // drawLessNextTurn 2. These branches return before the caps, the shield clamp and
            // PulseStatus.
            int remaining = Get(Status.drawNextTurn) - n;
            _Set(Status.drawNextTurn, Math.Max(remaining, 0));
            _Set(Status.drawLessNextTurn, Math.Max(-remaining, 0));
            return;
        }
        if (status == Status.drawNextTurn && Get(Status.drawLessNextTurn) > 0)
        {
            // Mirror of the case above. For example, drawLessNextTurn 2 and drawNextTurn set to 3
            // give remaining 1, leaving drawNextTurn 1 and drawLessNextTurn 0.
            int remaining = n - Get(Status.drawLessNextTurn);
            _Set(Status.drawNextTurn, Math.Max(remaining, 0));
            _Set(Status.drawLessNextTurn, Math.Max(-remaining, 0));
            return;
        }
        if (status == Status.energyLessNextTurn && Get(Status.energyNextTurn) > 0)
        {
            int remaining = Get(Status.energyNextTurn) - n;
            _Set(Status.energyNextTurn, Math.Max(remaining, 0));
            _Set(Status.energyLessNextTurn, Math.Max(-remaining, 0));
            return;
        }
        if (status == Status.energyNextTurn && Get(Status.energyLessNextTurn) > 0)
        {
            int remaining = n - Get(Status.energyLessNextTurn);
            _Set(Status.energyNextTurn, Math.Max(remaining, 0));
            _Set(Status.energyLessNextTurn, Math.Max(-remaining, 0));
            return;
        }

        // A shield gain beyond the cap is discarded here, not banked. For example, setting shield
        // to 7 with a max of 5 stores 5.
        if (status == Status.shield)
        {
            n = Math.Min(n, GetMaxShield());
            
        }
        if (status == Status.evade && evadeMax != null)
        {
            n = Math.Min(n,(int) evadeMax);
        }

        if (status == Status.shard)
        {
            n = Math.Min(n, GetMaxShard());
        }
        if (status == Status.loseEvadeNextTurn)
        {
            n = Math.Min(n, 1);
        }
        // The floor comes first, so the overheat check sees the floored value. For example, a
        // heatMin of 2 turns a request for 0 into 2. The Overheat effect only plays visuals; the
        // damage is queued in OnAfterTurn.
        if (status == Status.heat)
        {
            n = Math.Max(n, heatMin);
            
            if (n >= heatTrigger) 
                pendingEffects.Add(MiscEffects.Overheat);
        }

        // Only maxShield and heat keep negative values; a negative result for any other status,
        // such as tempShield reduced below zero, becomes 0 and the key is removed.
        if (!CanBeNegative(status)) n = Math.Max(0, n);

        _Set(status, n);
        // Runs after every write because a write to maxShield can lower the cap below the current
        // shield. For example, shield 5 with base 5, after maxShield is set to -2, is trimmed to
        // 3.
        int maxShield = GetMaxShield();
        var currentShield = Get(Status.shield);
        if (currentShield > maxShield) _Set(Status.shield, maxShield);

        // animation
        PulseStatus(status);
    }

    /// <summary>
    /// Raw write with no clamping or pulse; storing 0 removes the key so statusEffects holds only
    /// nonzero entries.
    /// </summary>
    private void _Set(Status status, int n)
    {
        if (n == 0)
        {
            statusEffects.Remove(status);
        }
        else
        {
            statusEffects[status] = n;

        }
    }

    private bool CanBeNegative(Status status) =>
        status switch
        {
            Status.maxShield or Status.heat => true,
            _ => false
        };

	//--------------------------------------------------
	//    Part Query
	//--------------------------------------------------

    public Part? GetPartAtLocalX(int localX)
    {
        // Out-of-range indices, including negative ones from world coordinates left of the ship,
        // give null instead of throwing.
        if ( localX < 0 || localX >= parts.Count)
        {
            return null;
        }

        return parts[localX];
    }
    /// <summary>
    /// Converts a world cell to an index by subtracting x; for example, with x = 3, world cell 5 is
    /// part index 2.
    /// </summary>
    public Part? GetPartAtWorldX(int worldX) => GetPartAtLocalX(worldX - x);

    public Part? GetPart(string key) => parts.Find((p) => p.key == key);
    public int? GetLocalXOfPart(string key) { 
        // FindIndex gives the first match, so with duplicate keys only the leftmost part is found;
        // -1 becomes null.
        int first = parts.FindIndex(p => p.key == key);
        return first == -1 ? null : first;
    }
    public int? GetWorldXOfPart(string key) { 
        int first = parts.FindIndex(p => p.key == key);
        return first == -1 ? null : first + x;
    }

    public bool HasNonEmptyPartAtWorldX(int worldX)
        => GetPartAtWorldX(worldX) is {} part && part.type != PType.empty;
    
    /// <summary>
    /// Index of the first missiles part, or -1 when the ship has none.
    /// </summary>
    public int GetStatusOrigin()
    {
        return parts.FindIndex(p => p.type == PType.missiles);
    }

	//--------------------------------------------------
	//    Lifecycle
	//--------------------------------------------------

    public void ResetAfterCombat()
    {
        // Only statuses and their animation state are cleared; hull, parts and x carry over
        // between combats.
        statusEffects.Clear();
        statusEffectPulses.Clear();
        pendingOneShotStatusAnimations.Clear();
    }

    // Speed for the default "ship exploding" animation
    public double GetDeathProgressRate()
    {
        // The rate is the reciprocal of a duration, so deathProgress goes from 0 to 1 over 18, 5
        // or 3 units of g.dt × rate. FinaleFrienemy is checked first, so it uses the finale
        // duration even if it also has the cooler explosion.
        if (ai is FinaleFrienemy) return 1.0 / FINALE_DEATH_DURATION;

        bool isCooler = (ai?.HasCoolerExplosion() ?? false);
        if (isCooler)
        {
            return 1.0 / COBALT_DEATH_DURATION;
            
        }
        return 1.0 / NORMAL_DEATH_DURATION;
    }

	//--------------------------------------------------
	//    Update
	//--------------------------------------------------

	public void Update(G g, bool enableParticles = false)
	{
		// lerps
		xLerped = Mutil.SnapLerp(xLerped, x, 25, g.dt);
        shieldOverlayPulse = Math.Max(0, shieldOverlayPulse - g.dt);

		// With decay at three per unit, a shake of 2 from a heavy hit returns to 0 after about two
		// thirds of a unit.
		shake -= g.dt * 3;
		if (shake < 0)
			shake = 0;

		// When the timer runs out, all ghost values are cleared together, so the health bar stops
		// showing damage, heal and absorbed-shield highlights at the same moment.
		ghostHpTimer -= g.dt;
		if (ghostHpTimer <= 0)
		{
			ghostHpTimer = 0;
			ghostHull = 0;
			ghostShield = 0;
			ghostTempShield = 0;
		}



		// die
		if (hull <= 0 && deathProgress == null && g.state.route is not NewRunOptions)
		{
			// Starting the death only while deathProgress is null makes the check fire once. Ships
			// with the cooler explosion skip the burst here; DrawTopEffects draws their death
			// instead.
			deathProgress = 0;
            bool isCooler = (ai?.HasCoolerExplosion() ?? false);
            if (!isCooler)
            {
                ParticleBursts.ShipExplosion(g.state, GetShipRect());
            }
		}

        if (deathProgress != null)
        {
            double before = deathProgress.Value;
            deathProgress += g.dt * GetDeathProgressRate() * (DEBUG_DIE_FASTER ? 2 : 1);

            // Fires PlayerScreenDamage whenever the whole-number part of deathProgress changes in
            // this step, for example when it passes from 0.98 to 1.01; it needs enableParticles
            // and applies only to the player ship.
            if (enableParticles && isPlayerShip && (int)before != (int)deathProgress.Value)
            {
                // after each integer
                PlayerScreenDamage.OneShot();
            }
        }

        // Iterates over a copied key list because removing entries from a Dictionary while
        // enumerating it directly would throw.
        foreach (Status status in statusEffectPulses.Keys.ToList())
        {
            statusEffectPulses[status] -= g.dt;
            if (statusEffectPulses[status] < 0)
                statusEffectPulses.Remove(status);
        }
        // Part pulses decay at twice the rate of g.dt, so a pulse of 1 lasts half a unit;
        // DrawTopLayer uses it to nudge the part sprite.
        foreach (Part part in parts)
        {
            part.pulse = Math.Max(0, part.pulse - g.dt * 2);
        }
    }

    public void Heal(int amount)
    {
        // Queues 20 heal particles for each call, even when nothing is restored.
        pendingHealParticles += 20;
        

        // Only the hull actually restored is counted, so healing at full hull adds nothing. A
        // negative ghostHull marks freshly healed chunks in RenderHealthBar. The clamp below is
        // defensive, since restored already caps hull at hullMax.
        int restored = Math.Min(hullMax - hull, amount);
        hull += restored;
        ghostHpTimer = GHOST_HP_DURATION;
        ghostHull -= restored;
        
        if (hull > hullMax)
        {
            hull = hullMax;
        }
    }

    /// <summary>
    /// Removes hull with no shield or part logic, so it is also the last step of NormalDamage. It
    /// returns without effect when the ship is already at 0 hull, when amt is not positive, or
    /// while perfectShield is active; in those cases no artifacts are told and no counters change.
    /// </summary>
    public void DirectHullDamage(State s, Combat c, int amt)
    {
        if (hull <= 0) return;
        if (amt <= 0) return;

        if (Get(Status.perfectShield) > 0)
            return;

        if (isPlayerShip)
            foreach (Artifact artifact in s.EnumerateAllArtifacts())
                artifact.OnPlayerLoseHull(s, c, amt);

        // Set for every hit that reaches this point, whether the player or the enemy is damaged.
        s.storyVars.damageHasBeenDealt = true;
        if (isPlayerShip) 
            PlayerScreenDamage.OneShot();



        // The full amount is added to ghostHull even when it is more than the remaining hull; the
        // health bar only draws ghost chunks up to hullMax.
        ghostHull += amt;
        ghostHpTimer = GHOST_HP_DURATION;
        hull -= amt;
        if (hull <= 0) hull = 0;

        // A survive stack turns a lethal hit into 1 hull and uses one stack. Going through Add
        // means the decrement pulses survive, and the ai object's OnSurvived runs afterwards.
        if (Get(Status.survive) > 0 && hull == 0)
        {
            Add(Status.survive, -1);
            hull = 1;
            ai?.OnSurvived(s, c);
        }

        // Compares against s.ship to choose between player and enemy damage counters; the counters
        // get amt, not the hull actually lost, so overkill counts in full.
        if (this == s.ship)
        {
            s.storyVars.damageDealtToPlayerThisTurn += amt;
            s.storyVars.hullDamageTakenThisRun += amt;
        }
        else
        {
            s.storyVars.damageDealtToEnemyThisTurn += amt;
            s.storyVars.damageDealtToEnemyThisAction += amt;
        }
        
    }

    /// <summary>
    /// Damage pipeline: artifacts see the raw amount and target part, the part at maybeWorldGridX
    /// modifies it, temp shield then shield absorb it unless piercing, and the rest goes to
    /// DirectHullDamage. For example, 5 damage with 2 temp shield and 2 shield takes 1 hull. A null
    /// grid X means no part modifiers apply.
    /// </summary>
    public DamageDone NormalDamage(State s, Combat c, int incomingDamage, int? maybeWorldGridX, bool piercing = false)
	{
		Part? target = maybeWorldGridX is {} worldX ? GetPartAtWorldX(worldX) : null;

        if (isPlayerShip)
            foreach (Artifact artifact  in s.EnumerateAllArtifacts())
                artifact.OnPlayerTakeNormalDamage(s, c, incomingDamage, target);

        if (target is not null)
		{
            // Part modifiers apply before shields, so armor reduces the hit before any shield
            // absorbs it. A breakable part queues its own break action whatever damage remains.
            incomingDamage = ModifyDamageDueToParts(s, c, incomingDamage, target, piercing);
            if (target is not null && target.stunModifier == PStunMod.breakable)
            {
                c.QueueImmediate(new ABreakPart() { targetPlayer = isPlayerShip, uuid = target.uuid });
            }
        }

        int damageAfterParts = incomingDamage;

		// Any positive post-part damage adds one shake, and more than 4 adds another, so a
		// 5-damage hit gives 2.
		if (incomingDamage > 0)
			shake += 1;
		if (incomingDamage > 4)
			shake += 1;

		// shield
		int absorbedByTempShield = 0;
		int absorbedByShield = 0;
		if (!piercing)
		{
            // Temp shield absorbs first and shield absorbs second; each absorbs min(remaining,
            // amount). Writing back through Set also pulses both statuses, even when nothing was
            // absorbed.
            int tempShield = Get(Status.tempShield);
			absorbedByTempShield = incomingDamage > tempShield ? tempShield : incomingDamage;
			tempShield -= absorbedByTempShield;
            Set(Status.tempShield, tempShield);
			incomingDamage -= absorbedByTempShield;

			int shield = Get(Status.shield);
			absorbedByShield = incomingDamage > shield ? shield : incomingDamage;
			shield -= absorbedByShield;
            Set(Status.shield, shield);
			incomingDamage -= absorbedByShield;

			ghostShield += absorbedByShield;
			ghostTempShield += absorbedByTempShield;
			ghostHpTimer = GHOST_HP_DURATION;
		}

		// Piercing damage skips the shield block entirely, so all of it reaches the hull and no
		// ghost shield is recorded.
		int hullDamage = incomingDamage;

		// apply & sound
		DirectHullDamage(s, c, hullDamage);
		
		if (this == s.ship)
		{
            // Player-ship feedback: rumble is 0.5 when only shields were hit, 1.0 when hull was
            // lost, and a second screen shake is added for more than 4 hull damage.
            double rumbleAmount = 0.50;
			if (absorbedByShield > 0 || absorbedByTempShield > 0)
			{
                rumbleAmount = 0.50;
                shieldOverlayPulse = SHIELD_OVERLAY_PULSE_DURATION;
            }

			if (hullDamage > 0)
			{
                rumbleAmount = 1.0;
			}
            s.AddShake();
            Input.Rumble(rumbleAmount);

            if (hullDamage > 4)
			    s.AddShake();

		}

        // Flags are worked out from shields left after the hit. For example, armor turning 1
        // damage into 0 on an unshielded ship gives hitHull true with hullAmt 0, while a hit that
        // drains the last shield sets poppedShield.
        int shieldsAfter = Get(Status.shield) + Get(Status.tempShield);
        bool hasShieldsAfter = shieldsAfter > 0;
        bool hasNoShields = shieldsAfter == 0;
        bool hitShield = hasShieldsAfter;
        bool hitHull = hullDamage > 0 || (hasNoShields && damageAfterParts == 0);
        bool popShield = hasNoShields && (absorbedByTempShield > 0 || absorbedByShield > 0);


        DamageDone damageDone = new DamageDone()
        {
            hitShield = hitShield,
    	    hitHull = hitHull,
            hullAmt = hullDamage,
            poppedShield = popShield,
        };

        // Passes the hit's local X; when maybeWorldGridX is null the subtraction stays null.
        ai?.AfterWasHit(s, c, this, maybeWorldGridX - this.x);

		return damageDone;
	}

    /// <summary>
    /// Applies the part's damage modifier: armor takes away 1 unless piercing, weak adds 1, brittle
    /// doubles, and invincible makes the result 0 regardless. For example, 3 damage becomes 2 on
    /// armor, 4 on weak and 6 on brittle, and 0 on armor stays 0.
    /// </summary>
    private int ModifyDamageDueToParts(State s, Combat c, int incomingDamage, Part part, bool piercing = false)
    {
        // Armor that blocked damage adds one to the side's blocked counter for each hit, not per
        // point; a piercing hit that ignores armor on an enemy part sets
        // playerJustPiercedEnemyArmor instead.
        if (part.GetDamageModifier() == PDamMod.armor && incomingDamage >= 1 && !piercing)
        {
            if (isPlayerShip)
            {
                s.storyVars.damageBlockedByPlayerArmorThisTurn += 1;
            } else
            {
                s.storyVars.damageBlockedByEnemyArmorThisTurn += 1;
            }
        }
        if (part.GetDamageModifier() == PDamMod.armor && incomingDamage >= 1 && piercing && !isPlayerShip)
        {
            s.storyVars.playerJustPiercedEnemyArmor = true;
        }
        
        incomingDamage = part.GetDamageModifier() switch
        {
            PDamMod.none => incomingDamage,
            PDamMod.armor => (piercing ? incomingDamage : (incomingDamage >= 1 ? incomingDamage - 1 : 0)),
            PDamMod.weak => incomingDamage + 1,
            PDamMod.brittle => incomingDamage * 2,
        };
        if (part.invincible) { incomingDamage = 0; }
        // Any hit on the part reveals it as brittle, which lets RenderPartUI draw the brittle icon
        // and tooltip from then on.
        part.brittleIsHidden = false;
        return incomingDamage;
    }


	//--------------------------------------------------
	//    Rendering
	//--------------------------------------------------

	public Rect GetShipRect()
    {
        // The rectangle covers 16 units per part across from xLerped, and runs vertically from the
        // cannon mount to the engine module positions for this side.
        double cannonMountY = FxPositions.Cannon(0, isPlayerShip).y + 0;
        double engineModuleY = FxPositions.Back(0, isPlayerShip).y;
        return new Rect(xLerped * 16, cannonMountY, 16 * parts.Count, engineModuleY - cannonMountY).round();
    }

    /// <summary>
    /// Start-of-turn upkeep. While timeStop is active, only its own decrement is queued and the
    /// temporary statuses are kept; otherwise temporary statuses are cleared at once and
    /// perfectShield is queued to count down. The recurring grants below run in both cases.
    /// </summary>
    public void OnBeginTurn(State s, Combat c)
    {
        if (Get(Status.timeStop) > 0)
        {
            c.QueueImmediate(new AStatus()
            {
                status = Status.timeStop,
                statusAmount = -1,
                targetPlayer = isPlayerShip
            });
        }
        else
        {
            // These clears happen at once, while the grants further down are queued, so a fresh
            // stunCharge from stunSource is not wiped by this clear.
            if (Get(Status.stunCharge) > 0)
            {
                Set(Status.stunCharge, 0);
            }
            if (Get(Status.tempShield) > 0)
            {
                Set(Status.tempShield, 0);
            }
            if (Get(Status.tempPayback) > 0)
            {
                Set(Status.tempPayback, 0);
            }
            if (Get(Status.autododgeLeft) > 0)
            {
                Set(Status.autododgeLeft, 0);
            }
            if (Get(Status.autododgeRight) > 0)
            {
                Set(Status.autododgeRight, 0);
            }
            if (Get(Status.perfectShield) > 0)
            {
                c.QueueImmediate(new AStatus()
                {
                    targetPlayer = isPlayerShip,
                    status = Status.perfectShield,
                    statusAmount = -1,
                });
            }
        }

        // loseEvadeNextTurn removes all evade and then clears itself; Set caps it at 1, so it
        // works as a flag.
        if (Get(Status.loseEvadeNextTurn) > 0)
        {
            Set(Status.evade, 0);
            Set(Status.loseEvadeNextTurn, 0);
        }

        // Queues one asteroid spawn per rockFactory stack; the bound is read from Get on every
        // pass, and nothing in the loop changes it.
        if (Get(Status.rockFactory) > 0)
        {
            for (var _ = 0; _ < Get(Status.rockFactory); _++)
                c.QueueImmediate(
                    new ASpawn()
                    {
                        thing = new Asteroid()
                        {
                            yAnimation = 0
                        }
                    }
                );
        }

        if (Get(Status.ace) > 0)
        {
            c.QueueImmediate(
                new AStatus
                {
                    status = Status.evade,
                    statusAmount = Get(Status.ace),
                    targetPlayer = isPlayerShip
                }
            );
        }

        if (Get(Status.stunSource) > 0)
        {
            c.QueueImmediate(new AStatus
            {
                status = Status.stunCharge,
                statusAmount = Get(Status.stunSource),
                targetPlayer = isPlayerShip
            });
        }

        if (Get(Status.quarry) > 0)
        {
            c.QueueImmediate(new AStatus
            {
                status = Status.shard,
                statusAmount = Get(Status.quarry),
                targetPlayer = isPlayerShip
            });
        }

        // Cards are added through Queue rather than QueueImmediate, unlike the other grants here;
        // one ChipShot per endlessMagazine stack.
        if (Get(Status.endlessMagazine) > 0)
        {
            var numCardsToGive = Get(Status.endlessMagazine);
            for (var _ = 0; _ < numCardsToGive; _++)
            {
                c.Queue(new AAddCard { card = new ChipShot(), destination = CardDestination.Hand });
            }
        }

        // Removes any armor override that is in effect on parts, so armor given by that override
        // lasts only until the next turn starts.
        if (Get(Status.reflexiveCoating) > 0)
        {
            foreach (var part in parts)
            {
                if (part.damageModifierOverrideWhileActive == PDamMod.armor)
                {
                    part.damageModifierOverrideWhileActive = null;
                }
            }
        }

        // Each shed shield point becomes two temp shield. For example, mitosis 3 with 2 shield
        // sheds 2, queuing +4 tempShield and -2 shield.
        int numToShed = Get(Status.mitosis);

        // can't shed more shields than we have
        if (numToShed > Get(Status.shield)) numToShed = Get(Status.shield);

        if (numToShed > 0)
        {
            c.QueueImmediate(new AStatus
            {
                status = Status.tempShield, 
                statusAmount = numToShed * 2,
                targetPlayer = isPlayerShip
            });
            c.QueueImmediate(new AStatus
            {
                status = Status.shield, 
                statusAmount = numToShed * -1, 
                targetPlayer = isPlayerShip,
                timer = 0
            });
        }
        // Clears leftover damage and heal highlights so the new turn starts with a plain health
        // bar.
        ghostHull = ghostShield = ghostTempShield = 0;
        ghostHpTimer = 0.0;
    }

    // Note: Happens in the enemy and player sides!
    public void OnAfterTurn(State s, Combat c)
    {
        // timeStop freezes these countdowns and clears; corrosion and overheat below still run
        // while it is active. autopilot, hermes and engineStall are cleared at once, the others
        // count down through queued actions, and lockdown uses Queue instead of QueueImmediate.
        if (Get(Status.timeStop) <= 0)
        {
            if (Get(Status.overdrive) > 0)
                c.QueueImmediate(new AStatus()
                {
                    status = Status.overdrive,
                    statusAmount = -1,
                    targetPlayer = isPlayerShip
                });
            if (Get(Status.temporaryCheap) > 0)
                c.QueueImmediate(new AStatus()
                {
                    status = Status.temporaryCheap,
                    statusAmount = -1,
                    targetPlayer = isPlayerShip
                });
            if (Get(Status.libra) > 0)
                c.QueueImmediate(new AStatus()
                {
                    status = Status.libra,
                    statusAmount = -1,
                    targetPlayer = isPlayerShip
                });

            if (Get(Status.autopilot) > 0)
                Set(Status.autopilot, 0);
            if (Get(Status.hermes) > 0)
                Set(Status.hermes, 0);
            if (Get(Status.backwardsMissiles) > 0)
                c.QueueImmediate(new AStatus()
                {
                    status = Status.backwardsMissiles,
                    statusAmount = -1,
                    targetPlayer = isPlayerShip
                });
            if (Get(Status.engineStall) > 0)
                Set(Status.engineStall, 0);
            if (Get(Status.lockdown) > 0)
                c.Queue(new AStatus()
                {
                    status = Status.lockdown,
                    statusAmount = -1,
                    targetPlayer = isPlayerShip
                });
        }

        // Any nonzero corrode queues corrosion damage, unless the ai object is a RailCannon that
        // is scrunched.
        var doCorrodeDamage = Get(Status.corrode) != 0;

        if (doCorrodeDamage)
        {
            var enemy = ai as RailCannon;

            // A scrunched Rail Cannon takes no corrode damage
            doCorrodeDamage = enemy?.scrunched != true;

            if (doCorrodeDamage)
                c.QueueImmediate(new ACorrodeDamage()
                {
                    targetPlayer = isPlayerShip
                });
        }

        // Checks the same threshold as Set, but here the damage action is queued; Set's Overheat
        // only triggers the visual effect.
        var doOverheatHere = Get(Status.heat) >= heatTrigger;

        if (doOverheatHere)
        {
            c.QueueImmediate(new[]
                {
                    new AOverheat()
                    {
                        targetPlayer = isPlayerShip
                    }, 
                }
            );
        }
    }

    /// <summary>
    /// Draws particles and both hull layers in one pass; DrawShipUnder and DrawShipOver split the
    /// same work so other layers can be drawn in between.
    /// </summary>
    public void DrawShip(G g, Vec v, Vec worldPos)
	{
		DoParticles(g, v, worldPos);

		if (GetShowHull())
			DrawBottomLayer(g, v, worldPos);

		if (GetShowHull())
			DrawTopLayer(g, v, worldPos);

		// Highlights are cleared after each draw, so code that wants a part highlighted must set
		// the flags again before every frame.
		ResetHilights();
	}

    /// <summary>
    /// Draws nothing while a FinaleFrienemy has hideEnemy set, so no particles or chassis are drawn
    /// for it either.
    /// </summary>
    public void DrawShipUnder(G g, Vec v, Vec worldPos)
	{
		if (ai is FinaleFrienemy { hideEnemy: true })
		{
			return; // Not visible during lecture sequence
		}

		DoParticles(g, v, worldPos);

		if (GetShowHull())
			DrawBottomLayer(g, v, worldPos);
	}

	public void DrawShipOver(G g, Vec v, Vec worldPos)
	{
		if (ai is FinaleFrienemy { hideEnemy: true })
		{
			return; // Not visible during lecture sequence
		}

		if (GetShowHull())
			DrawTopLayer(g, v, worldPos);

		DrawTopEffects(g, v, worldPos);

		ResetHilights();
	}

    // If false, the default explosion should happen here
	private bool GetShowHull()
	{
        // Ships with the cooler explosion keep their hull drawn while dying, with DrawTopEffects
        // drawing the singularity over it; other ships stop drawing the hull once it reaches 0.
        bool isCooler = ai?.HasCoolerExplosion() ?? false;
		if (isCooler) { return true; }
        if (hull <= 0) { return false; }

        return true;
	}

    private void ResetHilights()
    {
        foreach (var p in parts)
        {
            p.hilight = false;
            p.hilightToggle = false;
        }
    }

    /// <summary>
    /// The horizontal centre of the part row at 16 units per part, nudged one unit left for the
    /// player ship; the y component is always 0.
    /// </summary>
    public Vec GetCombatCenter(G g)
    => (new Vec(GetX(g.state) + (parts.Count * 16) / 2 + (isPlayerShip ? -1 : 0), 0));


    /// <summary>
    /// The player's y adds the escape offset and an intro offset of 300 that AnimHelper eases with
    /// introTimer. The enemy subtracts the escape offset and either uses a -300 warp-in animation
    /// or is held 1200 away until introTimer reaches 0.25.
    /// </summary>
    public Vec GetWorldPos(State s, Combat c)
	{
		if (isPlayerShip)
			return new Vec(GetX(s), FxPositions.PLAYER_Y + EscapeOffsetPixels() + Mutil.AnimHelper(c.introTimer, 300, 0, 1200, 0)).round();
		else
			return new Vec(GetX(s), FxPositions.ENEMY_Y - EscapeOffsetPixels() +
				(ai?.DoWarpInAnimation() == true
					? Mutil.AnimHelper(c.introTimer, -300, 0, 1200, 0.2)
					: (c.introTimer < Ship.STATUS_CHANGE_PULSE_DURATION
						? 1200 : 0))).round();
	}

    /// <summary>
    /// Both effects take over the shared screen shake and flash each frame and draw a singularity
    /// whose radius scales with progress, reaching 480 units at progress 1. The death effect needs
    /// a dead ship with the cooler explosion; the TheCobaltV2 effect runs whenever specialExplosion
    /// has a value.
    /// </summary>
    private void DrawTopEffects(G g, Vec v, Vec worldPos)
	{
		if ((ai?.HasCoolerExplosion() ?? false) && deathProgress != null && hull <= 0)
		{
			Vec center = v + worldPos + new Vec(parts.Count * 16 / 2, 0.0);
			g.state.shake = 1.0 + deathProgress.Value;
			g.state.flash = Color.Lerp(Colors.black, new Color(0.2, 0.5, 1.0, 1.0).gain(5.0), deathProgress.Value);
			Vec offset = new Vec(1, isPlayerShip ? 1 : -1) * new Vec(0, 30);
			if (ai is FinaleFrienemy) { offset = new Vec(0, 0); }
			BGTheCobalt.DrawSingularity(g, g.state.map.age, center + offset, 0.5, 0 + deathProgress.Value * 480.0);
        }

		if (ai is TheCobaltV2 { specialExplosion: not null } cobalt)
		{
			Vec center = v + worldPos + new Vec(parts.Count * 16 / 2, 0.0);
			g.state.shake = 1.0 + cobalt.specialExplosion.Value;
			g.state.flash = Color.Lerp(Colors.black, new Color(2.0, 1.0, 1.0, 1.0), cobalt.specialExplosion.Value);
			BGTheCobalt.DrawSingularity(g, g.state.map.age, center, 0.5, 0 + cobalt.specialExplosion.Value * 480.0);
		}
	}

    /// <summary>
    /// Turns the logic-side counters into particles at draw time. Because each counter is a double
    /// that drops by one per particle, a fractional amount such as 0.32 still spawns one particle
    /// and leaves -0.68, which later additions have to overcome first.
    /// </summary>
    private void DoParticles(G g, Vec v, Vec worldPos)
    {
        Vec c = worldPos + new Vec(parts.Count * 16 / 2, 0);
        // Consumed once here, so an overheat marked several times before a draw plays once; only
        // the player ship also gets a screen flash.
        if (pendingEffects.Contains(MiscEffects.Overheat))
        {
            pendingEffects.Remove(MiscEffects.Overheat);
            EffectSpawner.ShipOverheating(g, GetShipRect());
            if (isPlayerShip)
            {
                g.state.flash += new Color(1.0, 0.3, 0.05, 1.0).gain(0.5);
            }
        }
        while (pendingHealParticles > 0)
        {
            var vel = Mutil.RandVel().normalized() * (0.3f + Mutil.NextRand() * 0.7);
            PFX.screenSpaceAlpha.Add(new Particle()
            {
                pos = v + c + vel * 40,
                vel = vel * 50,
                dragCoef = 5,
                dragVel = new Vec(0, -12),
                size = 2,
                delay = 0.08,
                lifetime = 0.5 + Mutil.NextRand() * 0.5,
                color = Colors.heal,
            });
            pendingHealParticles--;
        }
        while (pendingMaxHullParticles > 0)
        {
            var vel = Mutil.RandVel().normalized() * (0.3f + Mutil.NextRand() * 0.7);
            PFX.screenSpaceAlpha.Add(new Particle()
            {
                pos = v + c + vel * 40,
                vel = vel * 50,
                dragCoef = 5,
                dragVel = new Vec(0, -12),
                size = 2,
                delay = 0.08,
                lifetime = 0.5 + Mutil.NextRand() * 0.5,
                color = new Color("d36aff"),
            });
            pendingMaxHullParticles--;
        }
        // DrawBottomLayer adds g.dt × 20 to this counter each frame for FinaleFrienemy, so on
        // average about 20 particles spawn per unit of g.dt, spread across an ellipse as wide as
        // the ship.
        while (pendingFrienemyParticles > 0)
        {
            // Rain of particles
            var vel = Mutil.RandVel() * new Vec(1.0, 0.3333) * 16 * parts.Count / 2;
            var particle = new Particle()
            {
                pos = c + vel,
                dragCoef = 5,
                dragVel = new Vec(0, -12),
                size = 2 + Mutil.NextRand() * 2,
                lifetime = 0.5 + Mutil.NextRand() * 0.5,
                color = new Color(0xff31e2ff),
            };
            PFX.combatAdd.Add(particle);

            pendingFrienemyParticles--;
        }
    }

    /// <summary>
    /// Draws shadow, glows and chassis under the parts. Shadows need a Combat route whose
    /// background allows them and are skipped for TrainHeist and for a StoneGuy that is not
    /// walking.
    /// </summary>
    public void DrawBottomLayer(G g, Vec v, Vec worldPos)
    {
        Vec c = worldPos + new Vec(parts.Count * 16 / 2, 0);

        // Shadow
        if (g.state.route is Combat combat && combat.bg.ShipsCanCastShadows() && ai is not StoneGuy { isWalking: false } && ai is not TrainHeist)
        {
            Vec shadowPos = c + new Vec(0, 24);
            Draw.Sprite(Spr.effects_ship_shadow, v.x + shadowPos.x, v.y + shadowPos.y, false, false, 0.0, null, new Vec(0.5, 0.5), null, null, Colors.shipShadow);
        }

        // yInc is a vertical offset for the chassis sprite; it points up for the player and down
        // for the enemy. Two matching conditions add their offsets together, for example a
        // CrystalMiniboss on a cobalt chassis gets 60.
        int yInc = 0;
        if (chassisUnder == "chassis_crystal")
        {
            Glow.Draw(v + c, new Vec(200, 128), new Color("2f2ffb"));
        }
        if (chassisUnder == "chassis_pirate_boss")
        {
            Glow.Draw(v + c, new Vec(200, 128), new Color("770022"));
        }
        if (chassisUnder == "chassis_cobalt" || chassisUnder == "chassis_cobalt_under_phase1")
        {
            yInc += 40;
            Glow.Draw(v + c, new Vec(200, 128), new Color("2f2ffb"));
        }
        if (chassisUnder == "chassis_cobalt_alt" || chassisUnder == "chassis_cobalt_cracked")
        {
            yInc += 25;
            Glow.Draw(v + c, new Vec(200, 128), new Color("2f2ffb"));
        }
        if (chassisUnder == "chassis_wizard")
        {
            yInc += 5;
            Glow.Draw(v + c, new Vec(100, 100), new Color("110055"));
        }
        if (chassisUnder == "chassis_shopkeep")
        {
            Glow.Draw(v + c, new Vec(200, 128), new Color("660066"));
        }
        if (ai is CrystalMiniboss)
        {
            yInc += 20;
            Glow.Draw(v + c, new Vec(160, 64), new Color("2f2ffb").gain(0.7));
        }
        if (ai is Z1BossFreeze)
        {
            Glow.Draw(v + c, new Vec(250, 80), new Color("2f2ffb").gain(0.7));
        }
        if (ai is Z2BossMechaPossum)
        {
            Glow.Draw(v + c, new Vec(250, 100), new Color("770022").gain(0.7));
        }
        if (ai is FinaleFrienemy)
        {
            Glow.Draw(v + c, new Vec(200, 200) * (0.8 + 0.1 * Math.Sin(g.state.time * 4)), new Color(0xff2f2ffb).gain(0.7));
            pendingFrienemyParticles += g.dt * 20;

            if (chassisUnder == "chassisInfiniteVoidSpecial")
                Draw.Sprite(DB.parts.GetOrNull(chassisUnder) ?? Spr.cockpit_dragon,
                    v.x + c.x + (isPlayerShip ? -1 : 0), v.y + c.y + (isPlayerShip ? -1 : 1) * yInc, false, false, 0.0,
                    null, new Vec(0.5, 0), new Vec(100, 1) * (isPlayerShip ? 1 : -1), null, null);
        }
        // The chassis sprite is centred on the part row and drawn with scale -1 for the enemy, so
        // enemy chassis art is flipped. A key with no sprite falls back to cockpit_dragon.
        if (chassisUnder != null)
        {
            Draw.Sprite(DB.parts.GetOrNull(chassisUnder) ?? Spr.cockpit_dragon,
                v.x + c.x + (isPlayerShip ? -1 : 0), v.y + c.y + (isPlayerShip ? -1 : 1) * yInc, false, false, 0.0,
                null, new Vec(0.5, 0), new Vec(1, 1) * (isPlayerShip ? 1 : -1), null, null);
        }
        if (chassisOver != null)
        {
            if (chassisOver == "asteroidBossChassis" || chassisOver == "asteroidBossChassisPhase2")
            {
                Glow.Draw(v + c + new Vec(0, -20), new Vec(140, 140), new Color("39004d"));
            }
        }
    }


    /// <summary>
    /// Draws each part sprite with animation, highlight overlays and per-skin glows, then the
    /// FinaleFrienemy entrance beam, the over-chassis and the chassis glows on top.
    /// </summary>
    public void DrawTopLayer(G g, Vec v, Vec worldPos)
    {
        var centerOfGridInWorldCoords = worldPos + new Vec(parts.Count * 16 / 2, 0);

        // Draw parts here
        for (int localX = 0; localX < parts.Count; localX++)
        {
            // A part's xLerped moves toward its index at 10 slots per unit of g.dt, or 60 for
            // RailCannon; a null xLerped starts at the index, so new parts do not slide in.
            var p = parts[localX];

            // Animated shifting left/right
            p.xLerped =
                Mutil.MoveTowards(p.xLerped ?? localX, localX,
                g.dt * (this.ai is RailCannon ? 60.0 : 10.0));


            // Parts sit 32 units above the ship's reference point, 16 units apart; the part's y
            // offset is mirrored for enemies and shifted by one unit.
            var partWorldPos = worldPos + new Vec(p.xLerped ?? localX, 0) * 16 + new Vec(0, -32) + new Vec(0, 
            isPlayerShip ? p.offset.y : (1 + -p.offset.y));
            var partPos = v + partWorldPos;
            // Crystal, dragon and tentacle skins and the octo mouth bob by about one unit on a
            // sine, phased by slot so neighbours move out of step; a charging octo mouth bobs six
            // times faster.
            if (p.skin?.Contains("crystal") == true)
                partPos.y += (int)Math.Round(1.45 * Math.Sin(g.state.time * 8 + localX));
            if (p.skin?.Contains("dragon") == true)
                partPos.y += (int)Math.Round(1.45 * Math.Sin(g.state.time * 8 + localX));
            if (p.skin?.Contains("tentacle") == true)
                partPos.y += (int)Math.Round(1.45 * Math.Sin(g.state.time * 8 + localX));
            if (p.skin == "octoMouth" || p.skin == "octoMouthChargingOff")
                partPos.y += (int)Math.Round(1.45 * Math.Sin(g.state.time * 8 + localX));
            if (p.skin == "octoMouthCharging")
                partPos.y += (int)Math.Round(1.45 * Math.Sin(g.state.time * 48 + localX));

            // Highlight overlays only appear in combat while PlayerCanAct is true; hilightToggle
            // shows move_off for an active part and move_on for an inactive one.
            if (p.hilight)
            {
                Combat combat = g.state.route as Combat;
                if (combat != null)
                {
                    if (combat.PlayerCanAct(g.state))
                    {
                        Draw.Sprite(Spr.parts_hilight, (int)partPos.x - 1, (int)partPos.y - 1, p.flip, !isPlayerShip, 0.0, null, null, null, null, null, BlendMode.Screen, null, null);
                    }
                }
            }
            if (p.hilightToggle)
            {
                Combat combat = g.state.route as Combat;
                if (combat != null)
                {
                    if (combat.PlayerCanAct(g.state))
                    {
                        Draw.Sprite((p.active ? Spr.parts_move_off : Spr.parts_move_on), (int)partPos.x - 1, (int)partPos.y - 1, p.flip, !isPlayerShip, 0.0, null, null, null, null, null, BlendMode.Screen, null, null);
                    }
                }
            }

            // The skin name is used before the type key, and inactive parts use the partsOff
            // table; a missing sprite gives null.
            Spr? sprite = (p.active ? DB.parts : DB.partsOff).GetOrNull(p.skin ?? p.type.Key());

            ai?.DrawUnderPart(g, this, localX, partPos);
            
            var alpha = 1.0;

            if (p.skin == "scaffolding_ancient")
            {
                alpha = Mutil.RemapClamped(-1, 1, 0.6, 1.0, Math.Sin(g.state.time * 3));
            }
            
            // Pulse pushes the sprite by up to 6 units, down for the player and up for the enemy,
            // and the offset returns to rest as Update decays the pulse.
            var bonusPos = partPos + new Vec(-1, -1 + ((isPlayerShip ? 6 : -6) * p.pulse)).round();

            if (sprite == Spr.parts_cannon_drill)
            {
                sprite = drillSprites.GetModulo((int) (g.state.time * 12.0));
            }
            // FinaleFrienemy parts cross-fade between frame (int)bigTimer and the next: in the
            // first half of each cycle the next frame fades in, and in the second half the current
            // one fades out. Each frame is drawn twice, tinted and then screen-blended.
            if (this.ai is FinaleFrienemy frienemy) {
                var bigTimer = g.state.time * 0.5 + localX * 1.2;
                var currentFrameAlpha = Mutil.RemapClamped(0.5, 1, 1, 0, Mutil.Mod(bigTimer, 1));
                var nextFrameAlpha = Mutil.RemapClamped(0, 0.5, 0, 1, Mutil.Mod(bigTimer, 1));
                var tint = new Color(0.2 + Math.Sin(g.state.time + 0.0 + bigTimer * 0.5) * 0.2, 0.5, 0.75 + 0.25 * Math.Sin(g.state.time + Math.PI / 2 + bigTimer * 0.5));
                Draw.Sprite(frienemy.GetPart(p.type, (int)bigTimer),bonusPos.x, bonusPos.y, p.flip, !isPlayerShip, 0.0, null, null, null, null, tint.fadeAlpha(alpha * currentFrameAlpha), null, null, null);
                Draw.Sprite(frienemy.GetPart(p.type, (int)bigTimer),bonusPos.x, bonusPos.y, p.flip, !isPlayerShip, 0.0, null, null, null, null, tint.gain(currentFrameAlpha * 2), BlendMode.Screen, null, null);
                Draw.Sprite(frienemy.GetPart(p.type, (int)bigTimer+1),bonusPos.x, bonusPos.y, p.flip, !isPlayerShip, 0.0, null, null, null, null, tint.fadeAlpha(alpha * nextFrameAlpha), null, null, null);
                Draw.Sprite(frienemy.GetPart(p.type, (int)bigTimer+1),bonusPos.x, bonusPos.y, p.flip, !isPlayerShip, 0.0, null, null, null, null, tint.gain(nextFrameAlpha * 2), BlendMode.Screen, null, null);
            }
            else Draw.Sprite(sprite, bonusPos.x, bonusPos.y, p.flip, !isPlayerShip, 0.0, null, null, null, null, new Color(1.0, 1.0, 1.0, alpha), null, null, null);


            if (p.intent != null)
            {
                if (p.skin?.Contains("octoMouthCharging") == true)
                {
                    for (int i = 1; i >= 1; i--)
                    {
                        var offset = Mutil.RandVel().normalized() * 25 * Mutil.NextRand();
                        PFX.combatAdd.Add(new Particle()
                        {
                            color = new Color(0, 1, 0.3),
                            pos = partWorldPos + new Vec(7.5, 45) + offset,
                            vel = offset * -5,
                            lifetime = 0.5,
                            size = 2 + Mutil.NextRand() * 1,
                        });
                    }
                }
            }
            // The anchor for cockpit glows sits 20 units above the sprite's top-left corner for
            // the player and 44 below for the enemy, 8 units in; some skins shift it further.
            var dot = partPos + new Vec(8, 32 + 12 * (isPlayerShip ? -1 : 1));
            if (p.skin == "cockpit_cicada") Glow.Draw(dot, 50, new Color("551900"));
            if (p.skin == "cockpit_cicada2") Glow.Draw(dot, 50, new Color("085400"));
            if (p.skin == "cockpit_cicada3") Glow.Draw(dot, 50, new Color("68002b"));
            if (p.skin == "cockpit_lawless" || p.skin == "cockpit_lawlessGiant") Glow.Draw(dot, 50, new Color("550000"));
            if (p.skin == "cockpit_knight" || (p.type == PType.cockpit && p.skin == null)) Glow.Draw(dot, 50, new Color("001b39"));
            if (p.skin == "cockpit_bubble" || p.skin == "cockpit_gemini") Glow.Draw(dot, 50, new Color("110055"));
            if (p.skin == "cockpit_fish") Glow.Draw(dot + new Vec(0, 16), 20, new Color("5effe9").gain(0.3));
            if (p.skin == "cannon_possum" || p.skin == "cockpit_possumCenterOpen") Glow.Draw(dot + new Vec(0,4), 40, new Color("770022").gain(0.9 + Math.Sin(g.state.time * 8) * 0.1));
            if (p.skin == "wing_freezeRingA") Glow.Draw(dot + new Vec(0, -12), 40, new Color(0f, 0.5f, 1f, 1f).gain(0.5));
            if (p.skin == "wing_freezeRingB") Glow.Draw(dot + new Vec(0, -12), 80, new Color(0f, 0.5f, 1f, 1f).gain(0.5));
            if (p.skin == "missiles_freeze") Glow.Draw(dot + new Vec(4, -24), 80, new Color(0f, 0.5f, 1f, 1f).gain(0.9 + Math.Sin(g.state.time * 8) * 0.1));
            if (p.skin == "scaffolding_rail") Glow.Draw(dot + new Vec(0, -12), 50, new Color(1f, 0f, 0f, 1f).gain(0.4 + Math.Sin(g.state.time * 3) * 0.05));
            if (p.skin == "cockpit_rail") Glow.Draw(dot + new Vec(0, 2), 30, new Color(0f, 0.5f, 1f, 1f).gain(0.3 + Math.Sin(g.state.time * 3) * 0.05));
            if (p.skin == "cockpit_dualDropper") Glow.Draw(dot + new Vec(0, 0), 30, new Color(0.5f, 0f, 1f, 1f).gain(0.5));
            if (p.skin == "cockpit_cloner") Glow.Draw(dot + new Vec(0, -3), 25, new Color(1f, 0.75f, 0f, 1f).gain(0.5));
            if (p.skin == "cockpit_cloner") Glow.Draw(dot + new Vec(0, -39), 30, new Color(0f, 0.5f, 1f, 1f).gain(0.7));
        }

        var centerPos = centerOfGridInWorldCoords;

        // During the FinaleFrienemy entrance the beam radius stays near 100 and shrinks to 0 while
        // 1 - spawnAnimation goes from 0.8 to 1, that is as spawnAnimation drops from 0.2 to 0.
        if (ai is FinaleFrienemy { spawnAnimation: > 0.0 } entrance)
        {
            double beam_radius = 100 + 2 * Math.Sin(g.state.time * 60);
            double beam_alpha = Mutil.RemapClamped(0.8, 1.0, 1, 0, 1 - entrance.spawnAnimation);

            beam_radius *= beam_alpha;
            BGTheCobalt.DrawSingularity(g, g.state.time, v + centerPos, 1.0, beam_radius);

            g.state.shake = 1.0;
        }

        // Over-chassis sprites are mirrored like the under-chassis and moved by a per-sprite
        // offset; an unknown key gets offset 0.
        if (chassisOver != null)
        {
            int offset = 0;
            if (chassisOver == "chassis_crystal_overgrowth")
                offset += 20;
            if (chassisOver == "chassis_sand_covered")
                offset += 27;
            if (chassisOver == "chassis_slotmachine")
                offset += 31;
            if (chassisOver == "chassis_dragon_over")
                offset += 20;
            if (chassisOver == "chassis_cobalt_over_phase1")
                offset += 40;
            Draw.Sprite( DB.parts.GetOrNull(chassisOver),
                         v.x + centerPos.x, v.y + centerPos.y + (isPlayerShip ? -1 : 1) * offset, false, false, 0.0,
                         null, new Vec(0.5, 0), new Vec(1, 1) * (isPlayerShip ? 1 : -1), null, null, null, null, null);
        }

        if (chassisUnder == "chassis_cobalt_alt" || chassisUnder == "chassis_cobalt_cracked")
        {
            Glow.Draw(v + centerOfGridInWorldCoords + new Vec(0, (isPlayerShip ? 1 : -1) * 30), new Vec(200, 128), new Color("2f2ffb"));
        }
        if (chassisUnder == "chassis_frienemy")
        {
            Glow.Draw(v + centerOfGridInWorldCoords + new Vec(0, (isPlayerShip ? 1 : -1) * 30), new Vec(200, 128), new Color("2f2ffb"));
        }
    }


    /// <summary>
    /// Base position is xLerped × 16 rounded. While shake is positive, Math.Sign gives 1 and the
    /// rounded sine adds -1, 0 or 1 units of jitter; a shake of 0 adds nothing.
    /// </summary>
    public int GetX(State s)
	{
		return (int)(Math.Round(Math.Sin(s.time * 60) * Math.Sign(this.shake)) + (int)Math.Round(this.xLerped * 16));
	}


	//--------------------------------------------------
	//    UI Rendering
	//--------------------------------------------------

	public void RenderShipUI(G g, Vec v, string keyPrefix, bool positionSelf = true, bool isPreview = false, bool partsAreFocusable = true)
	{
		// A hidden or still-spawning FinaleFrienemy shows no part, health or status UI.
		if (ai is FinaleFrienemy frienemy)
		{
			if (frienemy.hideEnemy || frienemy.spawnAnimation > 0.0)
			{
				return;
			}
		}

		// The parts UI is pushed at shipX, while health bar and statuses are pushed at rightEdgeX,
		// which is shipX plus half the row width, the middle of the ship.
		int shipX = (positionSelf ? this.GetX(g.state) : 0);
		double partRowWidth = parts.Count * 16;
		double rightEdgeX = shipX + Math.Round(partRowWidth / 2.0);
		g.Push(null, new Rect(shipX, 0.0, 0.0, 0.0) + v, null, false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, !partsAreFocusable);
		for (int i = 0; i < parts.Count; i++)
		{
			this.RenderPartUI(g, g.state.route as Combat, parts[i], i, keyPrefix, isPreview);
		}
		g.Pop();
		g.Push(null, new Rect((int)(rightEdgeX + 0.0), 0.0, 0.0, 0.0) + v, null, false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, false);
		this.RenderHealthBar(g, isPreview, keyPrefix);
		if (!isPreview)
		{
			this.RenderStatuses(g, keyPrefix);
		}
		g.Pop();
	}

    /// <summary>
    /// Layout for one status box: a number box sized to its text or a bar box sized to barMax
    /// ticks, plus the status definition used for colours and tooltips.
    /// </summary>
    struct StatusPlan
    {
        public int boxWidth;

        public bool asText;

        public bool asBars;
        public int barMax;

        public string txt;
        public int barTickWidth;
        public StatusDef statusDef;
    }

    /// <summary>
    /// Measures one status box. Evade uses bars only when the ship in g.state has an evadeMax,
    /// shard always uses bars capped by that ship's GetMaxShard, and loseEvadeNextTurn becomes a
    /// bar box with no ticks.
    /// </summary>
    private StatusPlan GetStatusSize(G g, Status status, int amount)
    {
        // Default to the short version:
        var plan = new StatusPlan
        {
            asText = true,
            asBars = false,

            barMax = 0,
            txt = DB.IntStringCache(amount),
            statusDef = DB.statuses[status],
            barTickWidth = 2,
            boxWidth = 0
        };

        if (g.state.ship.evadeMax is not null && status == Status.evade)
        {
            plan.asText = false;
            plan.asBars = true;
            plan.barMax = g.state.ship.evadeMax.Value; 
        }

        if (status == Status.shard)
        {
            plan.asText = false;
            plan.asBars = true;
            plan.barMax = g.state.ship.GetMaxShard(); 
        }

        if (status == Status.loseEvadeNextTurn)
        {
            plan.asText = false;
            plan.asBars = true;
            plan.barMax = 0; // No bar
        }
        
        if (plan.asText)
        {
            // Pre-calc text width so we can explicitly order the statuses from right to left
            var size = Draw.Text(plan.txt, 0, 0,
                null, plan.statusDef.isGood ? Colors.textBold : Colors.redd, null, null, null,
                null, true, null, null, null, null, null, true);
            
            // Text boxes are at least 20 wide: text 3 wide gives max(21, 20) - 1 = 20, and text 6
            // wide gives 23 - 1 = 22.
            plan.boxWidth = Math.Max(21, (int) size.w + 17) - 1;

        }

        // Each tick takes its 2-unit width plus a 1-unit gap, so a shard max of 3 gives 17 + 9 =
        // 26 and loseEvadeNextTurn's zero ticks give 17.
        if (plan.asBars)
        {
            // 17 = 2 x 8 px for icon + 1 px for border
            plan.boxWidth = 17 + (plan.barMax * (plan.barTickWidth + 1));
        }


        return plan;
    }
    
    
    /// <summary>
    /// Shield and temp shield are left out because the health bar shows them; the other statuses
    /// are laid out in rows of seven.
    /// </summary>
    private void RenderStatuses(G g, string keyPrefix)
	{
		_statusListCache.Clear();

        foreach (var kvp in statusEffects)
        {
            if(kvp.Key is Status.shield or Status.tempShield)
                continue;
            
            _statusListCache.Add(kvp);
        }

        var statusesInRow = 7;

        for(var iFrom = 0; iFrom < statusEffects.Count; iFrom += statusesInRow)
        {
            RenderStatusRow(g, keyPrefix,
                _statusListCache, iFrom / statusesInRow, iFrom,
                statusesInRow);

        }
	}

    /// <summary>
    /// Two passes over the same slice: the first sums box widths so the row can be centred, the
    /// second draws each box at a running cursor. Rows step 12 units down for the player and up for
    /// the enemy.
    /// </summary>
    void RenderStatusRow(G g, string keyPrefix, List<KeyValuePair<Status, int>> statuses, int rowOffset, int iFrom,
        int count)
    {
        var totalWidth = 0;

        // Measure the row
        for (var i = iFrom; i < (iFrom + count) && i < statuses.Count; i++)
        {
            var kvp = statuses[i];

            var plan = GetStatusSize(g, kvp.Key, kvp.Value);

            totalWidth += plan.boxWidth;
        }

        // Centering
        g.Push(null, new Rect(-(totalWidth / 2), isPlayerShip ? 12 : -12, 0.0, 0.0), null, false, false,
            false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, false);

        var cursor = 0;
        for (var i = iFrom; i < (iFrom + count) && i < statuses.Count; i++)
        {
            var kvp = statuses[i];
            var plan = GetStatusSize(g, kvp.Key, kvp.Value);

            string key = kvp.Key.Key();

            var box = g.Push(new UIKey(UK.status, (int)kvp.Key, keyPrefix), new Rect(cursor, rowOffset * (isPlayerShip ? 12 : -12) - 3, plan.boxWidth, 13));
            
            var boxRect = box.rect;
            var vecBoxRect = boxRect.xy;
            
            cursor += plan.boxWidth;
                    
            g.tutorial.AttachToEnemyStatus(g, this, key, box);
            if (box.IsHover())
            {
                var tooltipPos = vecBoxRect + new Vec(boxRect.w + 1, 8);
                // Special tooltips: a negative maxShield shows the reduction as a positive number,
                // while heat and shard show the player's trigger or max, or 3 on enemy ships,
                // instead of the stored amount.
                if (kvp.Key == Status.maxShield && kvp.Value < 0)
                {
                    g.tooltips.Add(tooltipPos,
                                   new TTGlossary("status.maxShieldLower", $"<c=boldPink>{kvp.Value * -1}</c>"));
                }
                else if (kvp.Key == Status.heat)
                {
                    g.tooltips.Add(tooltipPos, StatusMeta.GetTooltips(kvp.Key, isPlayerShip ? g.state.ship.heatTrigger : 3));
                }
                else if (kvp.Key == Status.shard)
                {
                    g.tooltips.Add(tooltipPos, StatusMeta.GetTooltips(kvp.Key, isPlayerShip ? g.state.ship.GetMaxShard() : 3));
                }
                else
                {
                    g.tooltips.Add(tooltipPos, StatusMeta.GetTooltips(kvp.Key, kvp.Value));
                }

                if (plan.statusDef.affectedByTimestop && Get(Status.timeStop) > 0)
                {
                    g.tooltips.Add(tooltipPos, new TTGlossary(plan.statusDef.isGood ? "statusMisc.timeStopImpactPos" : "statusMisc.timeStopImpactNeg"));
                }
    
            }

            Color borderColor = plan.statusDef.border ??
                                Color.Lerp(Colors.statusBorderColor, plan.statusDef.color, 0.5);

            // The frame is bright while a status-change pulse is alive, or while the player hovers
            // a move or drone move for the statuses that move would affect.
            bool pulsing = statusEffectPulses.ContainsKey(kvp.Key);

            // Hack to make the evade change anim play back to the top
            if (g.state.route is Combat combat)
            {
                if(combat.isHoveringMove > 0 && 
                   (kvp.Key is Status.evade or Status.lockdown or Status.engineStall))
                    pulsing = true;
                if(combat.isHoveringDroneMove > 0 && 
                   (kvp.Key is Status.droneShift))
                    pulsing = true;
            }

            // Status icon borders that don't have a pulsing animation but are still important to notice
            var pulseRate = g.state.time * 1 % 1;
            // time % 1 under 0.5 makes the warning visible for the first half of each cycle; heat
            // warns once it reaches heatTrigger, while autododge and payback warn whenever they
            // are present.
            var flashTheShipPartColor = pulseRate < 0.5;
            var warnColor = Colors.redd;
            var shouldFlash =
                kvp.Key switch
                {
                    Status.heat => kvp.Value >= heatTrigger,
                    Status.autododgeLeft or Status.autododgeRight or Status.payback or Status.tempPayback => true,
                    _ => false
                };

            SpriteUtil.ThreeSlice(pulsing ? Spr.ui_status_frame_bright : Spr.ui_status_frame_dim,
                           (int)vecBoxRect.x, (int)vecBoxRect.y,
                           plan.boxWidth, 13, 20,
                           3, 3, (shouldFlash && flashTheShipPartColor) ? warnColor : borderColor);


            Vec vecTextStart = new Vec(vecBoxRect.x + 3, vecBoxRect.y + 2);
            
            Draw.Sprite(DB.statuses[kvp.Key].icon, vecTextStart.x, vecTextStart.y);

            if (plan.asText && plan.txt != null)
            {
                // Status amount
                Draw.Text(plan.txt, vecBoxRect.x + 13, vecBoxRect.y + 4, null,
                          plan.statusDef.isGood ? Colors.textBold : Colors.redd, null, null, null,
                          null, false, null, Colors.black, null, null, null, true);

            }
            else
            {
                Color barColor = new Color("b2f2ff");

                // One tick per barMax, filled where the index is below the current amount; for
                // example, shard 2 of 3 gives two full ticks and one faded.
                for (int j = 0; j < plan.barMax; j++)
                    Draw.Rect(vecBoxRect.x + 14 + (j * (plan.barTickWidth + 1)), vecBoxRect.y + 4, plan.barTickWidth, 5, (
                        (j < kvp.Value) ? barColor : barColor.fadeAlpha(0.3)));
            }

            // If this was just modified, play the one-shot particles after the status UI has rendered
            if (pendingOneShotStatusAnimations.Contains(kvp.Key))
            {
                // The one-shot is used up only when its status is drawn; corrode and heat get
                // particles at the icon, and other statuses just have their entry removed.
                pendingOneShotStatusAnimations.Remove(kvp.Key);
                switch (kvp.Key)
                {
                    case Status.corrode:
                        ParticleBursts.Corrosion(new Vec(vecBoxRect.x + 2, vecBoxRect.y) + new Vec(4, 4));
                        break;
                    case Status.heat:
                        ParticleBursts.Heat(new Vec(vecBoxRect.x + 2, vecBoxRect.y) + new Vec(4, 4));
                        break;
                    default:
                        break;
                }
            }

            if(shouldFlash && flashTheShipPartColor)
            {
                Draw.Sprite(Spr.icons_heat_warning, vecTextStart.x - 1, vecTextStart.y - 1);
            }

            g.Pop();

        }

        g.Pop();
    }

    /// <summary>
    /// Draws hull chunks, then maxShield chunks, then temp shield chunks (current plus ghost) in
    /// one row. The hull part is taller than the shield parts, which is why two background
    /// rectangles of different heights are layered.
    /// </summary>
    public void RenderHealthBar(G g, bool isPreview, string keyPrefix)
	{
		int shield = this.Get(Status.shield);
		int tempShield = this.Get(Status.tempShield);
		int maxShield = GetMaxShield();

		int numHullBars = hullMax;
		int numShieldBars = maxShield;
		int numBars = numHullBars + numShieldBars;
		int numAllBars = numBars + (tempShield + ghostTempShield);

		// Preview mode leaves out two part widths of room, so the bar is measured against a
		// narrower width.
		int invisibleParts = isPreview ? parts.Count : parts.Count + 2;

		int totalWidth = 16 * invisibleParts;
		// Chunks are 1 to 3 wide plus a 1-unit margin. For example, 5 parts outside preview give
		// 112; with 10 hull and 5 shield that is 112 / 15 = 7, clamped to 4, so chunks are 3 wide.
		int chunkWidth = Mutil.Clamp(totalWidth / numBars, 2, 4) - 1;
		int chunkMargin = 1;
		int chunkHullHeight = 5;
		int chunkShieldHeight = 3;

		// Overall bounding rect with walls
		Vec overallBoundingRectDim = new Vec(
			numBars*chunkWidth + (numBars-1) * chunkMargin + 2,
			chunkShieldHeight + 2);

		Vec allBoundingRectDim = new Vec(
			numAllBars*chunkWidth + (numAllBars-1) * chunkMargin + 2,
			chunkShieldHeight + 2);

        // we use this to center the healthbar at the ship
        Vec hullBoundingRectDim = new Vec(
            numHullBars * chunkWidth + (numHullBars - 1) * chunkMargin + 2,
            chunkHullHeight + 2);
        
        Vec topLeft;
		topLeft = default;

        // Centring uses the hull-plus-shield width and ignores temp shield, so temp chunks stretch
        // to the right. With the 15 bars above, the width is 61, and Math.Round(30.5) rounds to
        // even, giving an offset of -30.
        topLeft.x -= Math.Round(overallBoundingRectDim.x / 2.0);

        var box = g.Push(new UIKey(UK.healthBar, 0, keyPrefix),
            new Rect(
                topLeft.x, topLeft.y,
                allBoundingRectDim.x, chunkHullHeight + 3));

        {

            Vec vecTopLeft = box.rect.xy;


            // Chunk n starts at 1 + n × (chunkWidth + chunkMargin) from the box, and the right
            // margin is drawn half-faded only when asked.
            void DrawChunk(int offsetPos, int height, Color color, bool rightMargin)
            {
                double chunkLeft = vecTopLeft.x + 1 + offsetPos * (chunkWidth + chunkMargin);
                double chunkTop = vecTopLeft.y + 1;
                Draw.Rect(chunkLeft, chunkTop, chunkWidth, height, color);
                if (rightMargin)
                {
                    Draw.Rect(chunkLeft + chunkWidth, chunkTop, chunkMargin, height, color.fadeAlpha(0.5));
                }
            }

            
            // Hover text area
            if (box.IsHover())
            {
                var hullStrNumeric = Loc.T("combat.healthbar.hull", "Hull: {0}/{1}", hull, hullMax);
                var shieldStrNumeric = Loc.T("combat.healthbar.shield", "Shield: {0}/{1}", Get(Status.shield), GetMaxShield());

                var tempShieldStrIfPresent = Get(Status.tempShield) > 0 ? Loc.T("combat.healthbar.tempshield", "Temp shield: {0}", Get(Status.tempShield)) : null;

                var hover = $"<c=hurt>{hullStrNumeric}</c>\n<c=healthBarShield>{shieldStrNumeric}</c>";
                if (tempShieldStrIfPresent != null)
                {
                    hover += "\n<c=healthBarTempShield>" + tempShieldStrIfPresent + "</c>";
                }
                
                g.tooltips.Add(vecTopLeft + new Vec(0, chunkHullHeight + 8), new TTText(hover));
            }
            
            
            // HULL backgrounds
            Draw.Rect(vecTopLeft.x - 2, vecTopLeft.y - 2, allBoundingRectDim.x + 4, allBoundingRectDim.y + 4, Colors.black.fadeAlpha(0.75));
            
            Draw.Rect(vecTopLeft.x - 2, vecTopLeft.y - 2, hullBoundingRectDim.x + 4, hullBoundingRectDim.y + 4, Colors.black.fadeAlpha(0.75));

            Draw.Rect(vecTopLeft.x - 1, vecTopLeft.y - 1, allBoundingRectDim.x + 2, allBoundingRectDim.y + 2, Colors.healthBarBorder);

            Draw.Rect(vecTopLeft.x - 1, vecTopLeft.y - 1, hullBoundingRectDim.x + 2, hullBoundingRectDim.y + 2, Colors.healthBarBorder);

            Draw.Rect(vecTopLeft.x, vecTopLeft.y, allBoundingRectDim.x, allBoundingRectDim.y, Colors.healthBarBbg);
            
            Draw.Rect(vecTopLeft.x, vecTopLeft.y, hullBoundingRectDim.x, hullBoundingRectDim.y, Colors.healthBarBbg);



            // Hull chunks up to hull are full and the rest dim. With ghostHull positive, chunks
            // hull to hull + ghostHull show recent damage; for example, hull 6 and ghostHull 2
            // mark chunks 6 and 7.
            for (var i = 0; i < hullMax; i++)
            {
                Color chunkColor = i < hull
                    ? Colors.healthBarHealth
                    : Colors.healthBarHealth.fadeAlpha(Ship.STATUS_CHANGE_PULSE_DURATION);
                if (ghostHull > 0 && i >= hull && i < (hull + ghostHull))
                {
                    chunkColor = Colors.healthBarGhost;
                }
                // A negative ghostHull marks the last healed chunks below hull; for example,
                // healing 3 to reach hull 8 gives ghostHull -3 and colours chunks 5 to 7.
                if (ghostHull < 0 && i < hull && i >= (hull + ghostHull))
                {
                    chunkColor = Colors.healthBarHeal;
                }

                // Margins are filled only between full chunks, so the full part of the bar reads
                // as one solid block.
                DrawChunk(i, chunkHullHeight, chunkColor, i < hull - 1);

            }

            for (var i = 0; i < maxShield; i++)
            {
                Color chunkColor = i < shield
                    ? Colors.healthBarShield
                    : Colors.healthBarShield.fadeAlpha(Ship.STATUS_CHANGE_PULSE_DURATION);

                if (i >= shield && i < (shield + ghostShield))
                {
                    chunkColor = Colors.healthBarGhost;
                }
                
                DrawChunk(hullMax + i, chunkShieldHeight, chunkColor, 
                    i < maxShield - 1 && i < shield - 1);
            }

            // The loop covers current temp shield plus ghost temp shield, so temp shield absorbed
            // this hit stays visible as ghost chunks past the real ones until the ghost timer
            // clears.
            for (var i = 0; i < (tempShield + ghostTempShield); i++)
            {
                Color chunkColor = i < tempShield
                    ? Colors.healthBarTempShield
                    : Colors.healthBarTempShield.fadeAlpha(Ship.STATUS_CHANGE_PULSE_DURATION);
                
                if (i >= tempShield && i < (tempShield + ghostTempShield))
                {
                    chunkColor = Colors.healthBarGhost;
                }
                
                DrawChunk(hullMax + maxShield + i, chunkShieldHeight, chunkColor,
                    i < tempShield - 1 && i < tempShield - 1);
            }
        
        }
		g.Pop();
	}

    /// <summary>
    /// Draws hover zone, tooltips and icons for one part. Parts still sliding, whose xLerped is not
    /// yet their index, are skipped until they settle.
    /// </summary>
    public void RenderPartUI(G g, Combat combat, Part part, int localX, string keyPrefix, bool isPreview)
	{
		if (part.xLerped != localX)
		{
			return;
		}

		Intent? intent = part.intent;

		// Basic funtionality
		PDamMod partDamageMod = part.GetDamageModifier();

		Vec vecTopLeft = new Vec(localX * 16, 0);
        int heightOffset = isPreview ? 25 : 34;

		if (isPlayerShip)
		{
			vecTopLeft.y -= heightOffset - 6;
		}

        // Outer hover zone, with a smaller refined hover area
		Rect rect = new Rect(vecTopLeft.x - 1,
							 vecTopLeft.y,
							 17,
							 heightOffset);

        // The box covers the full rect while hover uses a rect 8 units shorter, trimmed at the top
        // for enemy parts and at the bottom for player parts.
        var hoverRefinedRect = rect;
        hoverRefinedRect.h -= 8;

        if (!isPlayerShip)
        {
            hoverRefinedRect.y += 8;
        }

		Box box = g.Push(new UIKey(UK.part, localX, keyPrefix), rect, hoverRefinedRect);
		Vec vecTopLeftAdjusted = box.rect.xy;
		
		if (box.IsHover())
        {
			Vec hoverDisplayPos = vecTopLeftAdjusted + new Vec(1 * 16, 0);

			g.tooltips.AddGlossary(hoverDisplayPos, "part." + part.type.Key());

			if (combat != null && intent != null)
			{
				List<Tooltip>? intentTooltips = intent.GetTooltips(g.state, combat, this);
				if (intentTooltips != null)
				{
					g.tooltips.Add(hoverDisplayPos, intentTooltips);
				}
			}

			// Invincible replaces the damage-modifier tooltips and icons; stun and breakable
			// traits are shown either way.
			if (part.invincible)
			{
				g.tooltips.Add(hoverDisplayPos, new TTGlossary("parttrait.invincible", Array.Empty<object>()));
			}
			else
			{
				if (partDamageMod == PDamMod.armor)
				{
					g.tooltips.Add(hoverDisplayPos, new TTGlossary("parttrait.armor", Array.Empty<object>()));
				}
				if (partDamageMod == PDamMod.weak)
				{
					g.tooltips.Add(hoverDisplayPos, new TTGlossary("parttrait.weak", Array.Empty<object>()));
				}
				if (partDamageMod == PDamMod.brittle && !part.brittleIsHidden)
				{
					g.tooltips.Add(hoverDisplayPos, new TTGlossary("parttrait.brittle", Array.Empty<object>()));
				}
			}

			if (part.stunModifier == PStunMod.stunnable)
			{
				g.tooltips.Add(hoverDisplayPos, new TTGlossary("parttrait.stunnable", Array.Empty<object>()));
			}
			if (part.stunModifier == PStunMod.unstunnable)
			{
				g.tooltips.Add(hoverDisplayPos, new TTGlossary("parttrait.unstunnable", Array.Empty<object>()));
			}

            if (part.stunModifier == PStunMod.breakable)
            {
                g.tooltips.Add(hoverDisplayPos, new TTGlossary("parttrait.breakable", Array.Empty<object>()));
            }

        }

		g.tutorial.AttachToPart(g, this, part, box);

		// Actual rendering
		Spr? iconSprite = null;
		if (intent != null)
		{
			iconSprite = intent.GetSprite(g.state);
			intent.GetOtherRenderStuff(g.state, vecTopLeftAdjusted);
		}

		// Top icon
		Vec iconPos = vecTopLeftAdjusted + new Vec(-1, isPlayerShip ? (heightOffset-16) : 8);
		// Intent icons bob between 0 and 1 unit; the trait icon alpha swings between 0.5 and 1.1.
		double extraYOffset = (int)Math.Round(0.5 + 0.5 * Math.Sin(g.state.time * 8));

		if (iconSprite != null)
			Draw.Sprite(iconSprite.Value, iconPos.x + 1, iconPos.y + extraYOffset);

		Color iconColor = new Color(1.0, 1.0, 1.0, 0.8 + Math.Sin(g.state.time * 4) * 0.3);

		if (part.invincible)
		{
			Draw.Sprite(Spr.icons_invincible_part, iconPos.x + 1, iconPos.y, color: iconColor);
		}
		else
		{
			switch (partDamageMod)
			{
				case PDamMod.none:
					break;
				case PDamMod.weak:
					Draw.Sprite(Spr.icons_weak, iconPos.x, iconPos.y, color: iconColor);
					break;
				case PDamMod.armor:
					Draw.Sprite(Spr.icons_armor_part, iconPos.x + 1, iconPos.y, color: iconColor);
					break;

				case PDamMod.brittle:
					if (!part.brittleIsHidden)
						Draw.Sprite(Spr.icons_brittle, iconPos.x + 1, iconPos.y, color: iconColor);
					break;
			}
		}

		if (part.stunModifier == PStunMod.stunnable)
			Draw.Sprite(Spr.icons_stunnable, iconPos.x + 9, iconPos.y, color: iconColor);
		if (part.stunModifier == PStunMod.unstunnable)
			Draw.Sprite(Spr.icons_unstunnable, iconPos.x + 9, iconPos.y, color: iconColor);
		if (part.stunModifier == PStunMod.breakable)
			Draw.Sprite(Spr.icons_breakable, iconPos.x + 9, iconPos.y, color: iconColor);

		g.Pop();
    }


    /// <summary>
    /// Removes every part whose key is in deleteKeys, then raises x by the number removed left of
    /// the centre part, so parts that remain on the left keep their world cells. For example, with
    /// parts A B C D E, centre C, and A and D deleted, x rises by 1 and B stays in place.
    /// </summary>
    public void RemoveParts(string centerKey, HashSet<string> deleteKeys)
    {
        int centerIdx = parts.FindIndex(p => p.key == centerKey);
        if (centerIdx == -1) centerIdx = parts.Count / 2;

        // A missing centre key falls back to the middle index; parts with a null key are never
        // removed.
        int removedPartsToLeftOfCenter = 0;
        int i = 0;
        parts.RemoveAll(p =>
        {
            bool delete = p.key != null && deleteKeys.Contains(p.key);
            if (delete && i < centerIdx) removedPartsToLeftOfCenter++;
            i++;
            return delete;
        });

        // Move the x position of the ship to compensate to keep UI and position coherent.
        xLerped = x += removedPartsToLeftOfCenter;
        // Lowering every xLerped by the same count keeps left-side parts visually still, while
        // parts that moved more than that, such as E going from index 4 to 2, slide across to fill
        // the gap. A null xLerped stays null.
        for (int j = 0; j < parts.Count; j++)
        {
            var part = parts[j];
            part.xLerped = part.xLerped - removedPartsToLeftOfCenter;
        }
    }

    /// <summary>
    /// Returns false with no change when insertAt matches no part; a missing centre key becomes
    /// null, which the index overload turns into the middle index.
    /// </summary>
    public bool InsertParts(State s, string insertAt, string centerKey, bool after, List<Part> insertParts, bool ignoreWalls = false)
    {
        int indexOfInserted = parts.FindIndex(p => p.key == insertAt);
        if (indexOfInserted == -1)
        {
            return false;
        }

        int? indexOfCenterMaybe = parts.FindIndex(p => p.key == centerKey);
        if (indexOfCenterMaybe == -1) indexOfCenterMaybe = null;

        return InsertParts(s, indexOfInserted, indexOfCenterMaybe, after, insertParts, ignoreWalls);
    }


    /// <summary>
    /// after moves the insert point past the anchor. An insert at or left of the centre grows the
    /// ship leftwards and checks the left wall; otherwise it checks the right wall. A wall hit
    /// returns false with nothing changed unless ignoreWalls is set.
    /// </summary>
    public bool InsertParts(State s, int index, int? centerIndex, bool after, List<Part> insertParts, bool ignoreWalls = false)
    {
        if(after) 
            index++;

        if (centerIndex == null) centerIndex = parts.Count / 2;

        bool insertLeft = index <= centerIndex;

        bool hitWall = insertLeft ? IsTouchingLeftWall(s) : IsTouchingRightWall(s);
        if (!ignoreWalls && hitWall)
        {
            return false; // We can call Insert again with ignoreWalls
        }

        // Inserting to the left shifts the ship so the existing parts stay in place.
        if (insertLeft)
        {
            // For example, x = 3 with two parts inserted at index 0 gives x = 1; the old parts
            // move to indices 2 onwards, which keeps them on world cells 3 onwards, and their
            // xLerped rise by 2 so they do not animate.
            xLerped = x -= insertParts.Count;
        }

        if (insertLeft)
        {
            for (var i = 0; i < parts.Count; i++)
            {
                var part = parts[i];
                part.xLerped = part.xLerped + insertParts.Count;
            }
        }

        // Right-side inserts leave x and xLerped unchanged, so parts after the insert point get
        // higher indices and slide right into place.
        parts.InsertRange(index, insertParts);

        return true;
    }


    /// <summary>
    /// Single-part wrappers that wrap the part in a one-element list and forward all flags,
    /// including ignoreWalls.
    /// </summary>
    public bool InsertPart(State s, string insertAt, string centerKey, bool after, Part insertPart, bool ignoreWalls = false)
        => InsertParts(s, insertAt, centerKey, after, new List<Part>() { insertPart }, ignoreWalls);

    public bool InsertPart(State s, int index, int? centerIndex, bool after, Part insertPart, bool ignoreWalls = false)
        => InsertParts(s, index, centerIndex, after, new List<Part>() { insertPart }, ignoreWalls);

    /// <summary>
    /// The left wall counts as touched when x is at or past it; a Combat with no left wall, or any
    /// other route, reports false.
    /// </summary>
    public bool IsTouchingLeftWall(State s)
    {
        if (s.route is Combat { leftWall: {} left } && x <= left)
            return true;

        return false;
    }
    public bool IsTouchingRightWall(State s)
    {
        // x + parts.Count is the cell just past the last part, so a ship exactly filling up to the
        // wall counts as touching it.
        if (s.route is Combat { rightWall: {} right } && x + parts.Count >= right)
            return true;

        return false;
    }
}
